/*
 * Loads a display-name replacement table from an XML configuration file into two string
 * dictionaries and publishes them through DATA. Initialize() reads the fixed config path through
 * Initialize(string) and BuildItems, then registers getters so subscribers read the live
 * dictionary instances. HistoryGroup entries fill DisplayDict and DetailGroup entries fill
 * ProcessDetailDisplayDict, each keyed by the DisplayName attribute with the Name attribute as
 * value. Loads only add or overwrite entries and never remove any, so a second load merges into
 * the earlier contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.Util;
using Torrozo.Common.Util;

namespace Torrozo.Core.RT.Event
{
    /// <summary>
    /// Display替换管理类
    /// </summary>
    public class DisplayManager : Singleton<DisplayManager>
    {
        /// <summary>
        /// 控件显示名称字段替换词典
        /// </summary>
        public Dictionary<string, string> DisplayDict { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Filled from Displays/DetailGroup entries, the same way DisplayDict is filled from
        /// HistoryGroup entries.
        /// </summary>
        public Dictionary<string, string> ProcessDetailDisplayDict { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// 显示替换配置文件
        /// </summary>
        private String _displayReplaceFile = PathManager.GetCfgDir() + "DisplayReplace.xml";

        /// <summary>
        /// Guards only the rebuild in Initialize(string); readers through DATA do not take it.
        /// </summary>
        object _displayDicLocker = new object();

        /// <summary>
        /// 默认构造
        /// </summary>
        public DisplayManager()
        {
        }
       /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            // 初始化字典
            Initialize(_displayReplaceFile);
            // The lambdas return the current dictionary objects, so later merges show up without
            // subscribing again.
            DATA.Subscribe("System.Display", () => DisplayDict, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe("System.ProcessDetailDisplay", () => ProcessDetailDisplayDict, SubscriptionAttribute.FLAG.SaveDB);
        }

        /// <summary>
        /// 初始化显示替换列表
        /// </summary>
        /// <param name="ListXmlFile">XML文件</param>
        public void Initialize(string ListXmlFile)
        {
            // BuildItems catches and logs its own errors, so a missing or malformed file leaves
            // the dictionaries partly filled rather than reaching this catch.
            try
            {
                // A null or empty path skips loading silently and leaves the dictionaries
                // unchanged.
                if (!string.IsNullOrEmpty(ListXmlFile))
                {
                    lock (_displayDicLocker)
                    {
                        this.BuildItems(ListXmlFile);
                    }
                }
            }
            catch (Exception exp)
            {
                 // Rethrows with the file path prepended, so the caller sees which configuration
                 // file failed.
                 throw new ApplicationException("DisplayReplace，" + ListXmlFile + ",\r\n" +
                    exp.Message);
            }
        }

        /// <summary>
        /// 创建替换词典
        /// </summary>
        /// <param name="xmlFile">XML配置文件</param>       
        private void BuildItems(string xmlFile)
        {
            Dictionary<string, string> switchDict = new Dictionary<string, string>();
            try
            {
                // A missing file is not an error: both dictionaries keep whatever they already
                // held.
                if (File.Exists(xmlFile))
                {
                    ///读取XML文件 
                    XmlDocument xm = new XmlDocument();
                    // The XPath queries below are relative to the document, so the root element
                    // must be Displays.
                    xm.Load(xmlFile);

                    //添加历史事件中相关的label
                    XmlNodeList groups = xm.SelectNodes("Displays/HistoryGroup");
                    foreach (XmlElement group in groups)
                    {
                        XmlNodeList Items = group.SelectNodes("Display");
                        foreach (XmlElement item in Items)
                        {
                            // Example: Display DisplayName="A" Name="B" gives DisplayDict["A"] =
                            // "B"; a later entry with the same DisplayName overwrites it.
                            string name = item.GetAttribute("DisplayName");
                            if (DisplayDict.ContainsKey(name))
                            {
                                DisplayDict[name] = item.GetAttribute("Name");
                            }
                            else
                            {
                                DisplayDict.Add(name, item.GetAttribute("Name"));
                            }
                        }
                    }

                    //添加Chamber过程数据中相关的label
                    groups = xm.SelectNodes("Displays/DetailGroup");
                    // Same merge rule as above, applied to the process-detail dictionary.
                    foreach (XmlElement group in groups)
                    {
                        XmlNodeList Items = group.SelectNodes("Display");
                        foreach (XmlElement item in Items)
                        {
                            string name = item.GetAttribute("DisplayName");
                            if (ProcessDetailDisplayDict.ContainsKey(name))
                            {
                                ProcessDetailDisplayDict[name] = item.GetAttribute("Name");
                            }
                            else
                            {
                                ProcessDetailDisplayDict.Add(name, item.GetAttribute("Name"));
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Entries read before the failure stay in the dictionaries.
                LOG.Write(err);
            }
        }
    }   
}
