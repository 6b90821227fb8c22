/*
 * Describes one node of a recipe file tree, a folder or a file with its path, authorship and time
 * text and UI state flags, serialised as a data contract. Children live in Files and each node can
 * point back to its Parent. Setting IsBackupSelected on a folder pushes the value down to the
 * files beneath it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Torrozo.Core.Util;
using System.Runtime.Serialization;

namespace MIDEVO.Framework.Common.RecipeCenter
{
    [Serializable()]
    [DataContract]
    public class RecipeFileNode
    {
        /// <summary>
        /// A new node starts as a folder with an empty child list.
        /// </summary>
        public RecipeFileNode()
        {
            Files = new List<RecipeFileNode>();
            IsFile = false;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string FullPath { get; set; }

        [DataMember]
        public RecipeFileNode Parent { get; set; }

        [DataMember]
        public List<RecipeFileNode> Files { get; set; }

        [DataMember]
        public bool IsFile { get; set; }

        [DataMember]
        public string PrefixPath { get; set; }

        [DataMember]
        public string Creator { get; set; }

        [DataMember]
        public string Revisor { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string CreatTime { get; set; }

        [DataMember]
        public string ReviseTime { get; set; }

        [DataMember]
        public string Permission { get; set; }

        [DataMember]
        public string Level { get; set; }

        [DataMember]
        public bool IsSelected { get; set; }

        [DataMember]
        public bool IsExpanded { get; set; }

        [DataMember]
        public Visibility IsVisiable { get; set; }

        [DataMember]
        public bool IsChecked { get; set; }

        private bool _IsBackupSelected;

        /// <summary>
        /// 是否被设置为需要备份
        /// </summary>
        [DataMember]
        public bool IsBackupSelected
        {
            get
            {
                return _IsBackupSelected;
            }
            set
            {
                // For a folder the value is also applied to descendants through SetAllChild; for a
                // file only the stored value changes.
                _IsBackupSelected = value;
                //遍历文件夹
                if (!this.IsFile)
                {
                    foreach(var node in this.Files)
                    {
                        SetAllChild(node, value);
                    }
                }
            }
        }

        /// <summary>
        /// Recurses through subfolders and assigns the value only to file nodes, so subfolders keep
        /// their own flag: with folder A holding folder B holding file c, setting A to true sets c
        /// while B keeps its previous value.
        /// </summary>
        private void SetAllChild(RecipeFileNode fileNode, bool value)
        {
            //遍历文件夹
            if (!fileNode.IsFile)
            {
                foreach (var child in fileNode.Files)
                {
                    SetAllChild(child, value);
                }
            }
            else
            {
                // Going through the property setter is harmless here because a file node has no
                // children to recurse into.
                fileNode.IsBackupSelected = value;
            }
        }
        [DataMember]
        public bool IsEnable { get; set; }
    }
}
