/*
 * Implements the framework's IParameterService by forwarding each call to the shared
 * ParameterFileManager and returning its result unchanged. A ModuleName is turned into a chamber
 * id by its ToString, and each ByPath variant passes its path string in that same place. So
 * LoadParameter with a chamId whose ToString is "PM1" and LoadParameterByPath("PM1", r) reach the
 * manager with the same arguments. Some calls fix trailing flags, and the two run-time info calls
 * return null without touching the manager. The class holds no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.ParameterCenter;
using MIDEVO.Framework.Common.RecipeCenter;

namespace Torrozo.Core.RT.ParameterCenter
{
    /// <summary>
    /// The hosted IParameterService: every call goes to ParameterFileManager, a ModuleName as the
    /// chamber id of that name.
    /// </summary>
    public class ParameterService : IParameterService
    {
        /// <summary>
        /// The property is read on every call rather than cached, so each call uses whatever
        /// ParameterFileManager.Instance holds at that moment.
        /// </summary>
        private static ParameterFileManager Manager
        {
            get { return ParameterFileManager.Instance; }
        }

        public string LoadParameter(ModuleName chamId, string recipeName)
        {
            // Every load call here passes the same trailing false, including LoadParameterByPath
            // and LoadRestoreParameter.
            return Manager.LoadParameter(chamId.ToString(), recipeName, false);
        }

        /// <summary>
        /// The RT keeps no run-time parameter, so there is none to return.
        /// </summary>
        public Tuple<string, string> LoadRunTimeParameterInfo(ModuleName chamId)
        {
            // Callers get null, not an empty tuple, and must check for it before reading Item1 or
            // Item2.
            return null;
        }

        public IEnumerable<string> GetParameters(ModuleName chamId, bool includeUsedRecipe)
        {
            return Manager.GetParameters(chamId.ToString(), includeUsedRecipe);
        }

        public string GetXmlParameterList(ModuleName chamId, bool includeUsedParameter)
        {
            return Manager.GetXmlParameterList(chamId.ToString(), includeUsedParameter);
        }

        public bool DeleteParameter(ModuleName chamId, string recipeName)
        {
            return Manager.DeleteParameter(chamId.ToString(), recipeName);
        }

        public bool DeleteFolder(ModuleName chamId, string folderName)
        {
            return Manager.DeleteFolder(chamId.ToString(), folderName);
        }

        public bool SaveAsParameter(ModuleName chamId, string recipeName, string recipeContent)
        {
            return Manager.SaveAsParameter(chamId.ToString(), recipeName, recipeContent);
        }

        public bool SaveParameter(ModuleName chamId, string recipeName, string recipeContent)
        {
            // Both save calls fix the manager's last two arguments to false and true, so
            // SaveParameter and SaveParameterByPath behave alike for the same chamber string.
            // SaveAsParameter takes neither flag.
            return Manager.SaveParameter(chamId.ToString(), recipeName, recipeContent, false, true);
        }

        public bool CreateFolder(ModuleName chamId, string folderName)
        {
            return Manager.CreateFolder(chamId.ToString(), folderName);
        }

        public bool RenameParameter(ModuleName chamId, string oldName, string newName)
        {
            return Manager.RenameParameter(chamId.ToString(), oldName, newName);
        }

        public bool BackupParameter(string fileOriginalPath, string fileDestinationPath, bool isSaveLinkRecipe, List<string> recipeNames)
        {
            // The backup and restore calls take paths and chamber ids as plain strings and pass
            // them on untouched, with no ModuleName conversion.
            return Manager.BackupParameter(fileOriginalPath, fileDestinationPath, isSaveLinkRecipe, recipeNames);
        }

        public bool CheckBackParameterIsLinkParameter(string fileOriginalPath, List<string> recipeNames)
        {
            return Manager.CheckBackParameterIsLinkParameter(fileOriginalPath, recipeNames);
        }

        public List<string> RestoreParameterFolderList()
        {
            return Manager.RestoreParameterFolderList();
        }

        public string GetXmlRestoreParameterList(string fileType, bool includeUsedRecipe)
        {
            return Manager.GetXmlRestoreParameterList(fileType, includeUsedRecipe);
        }

        public string LoadRestoreParameter(string pathName, string recipeName)
        {
            return Manager.LoadRestoreParameter(pathName, recipeName, false);
        }

        public bool RestoreParameter(string chamId, bool isSaveLink, List<string> recipeNames)
        {
            // Here chamId is already a string, unlike most chamber calls of this class, so no
            // ToString happens.
            return Manager.RestoreParameter(chamId, isSaveLink, recipeNames);
        }

        public bool SigRestoreParameter(string chamId, List<string> recipeNames)
        {
            return Manager.SigRestoreParameter(chamId, recipeNames);
        }

        public bool RenameFolder(ModuleName chamId, string oldName, string newName)
        {
            return Manager.RenameFolder(chamId.ToString(), oldName, newName);
        }

        public string GetParameterFormatXml(string chamId)
        {
            // chamId is a string here, so this call and GetParameterFormatXmlByPath make exactly
            // the same manager call.
            return Manager.GetParameterFormatXml(chamId);
        }

        public Dictionary<string, ObservableCollection<ParameterTemplateColumnBase>> GetGroupParameterTemplate()
        {
            return Manager.GetGroupParameterTemplate();
        }

        public string GetParameterTemplate(ModuleName chamId)
        {
            return Manager.GetParameterTemplate(chamId.ToString());
        }

        public string GetParameterByBarcode(ModuleName chamId, string barcode)
        {
            return Manager.GetParameterByBarcode(chamId.ToString(), barcode);
        }

        public string LoadParameterByPath(string pathName, string recipeName)
        {
            // This is the same manager call as LoadParameter, with the path string in place of the
            // chamber id.
            return Manager.LoadParameter(pathName, recipeName, false);
        }

        public Tuple<string, string> LoadRunTimeParameterInfoByPath(string pathName)
        {
            // Returns null, the same as LoadRunTimeParameterInfo, whatever path is given.
            return null;
        }

        public IEnumerable<string> GetParametersByPath(string pathName, bool includeUsedRecipe)
        {
            return Manager.GetParameters(pathName, includeUsedRecipe);
        }

        public string GetXmlParameterListByPath(string pathName, bool includeUsedRecipe)
        {
            return Manager.GetXmlParameterList(pathName, includeUsedRecipe);
        }

        public List<RecipeFileNode> GetFileNodeParameterListByPath(string pathName)
        {
            // This call has only a path form; there is no ModuleName counterpart in this class.
            return Manager.GetFileNodeParameterListByPath(pathName);
        }

        public bool DeleteParameterByPath(string pathName, string recipeName)
        {
            return Manager.DeleteParameter(pathName, recipeName);
        }

        public bool DeleteFolderByPath(string pathName, string folderName)
        {
            return Manager.DeleteFolder(pathName, folderName);
        }

        public bool SaveAsParameterByPath(string pathName, string recipeName, string recipeContent)
        {
            return Manager.SaveAsParameter(pathName, recipeName, recipeContent);
        }

        public bool SaveParameterByPath(string pathName, string recipeName, string recipeContent)
        {
            return Manager.SaveParameter(pathName, recipeName, recipeContent, false, true);
        }

        public bool CreateFolderByPath(string pathName, string folderName)
        {
            return Manager.CreateFolder(pathName, folderName);
        }

        public bool RenameParameterByPath(string pathName, string oldName, string newName)
        {
            return Manager.RenameParameter(pathName, oldName, newName);
        }

        public bool RenameFolderByPath(string pathName, string oldName, string newName)
        {
            return Manager.RenameFolder(pathName, oldName, newName);
        }

        public string GetParameterFormatXmlByPath(string pathName)
        {
            return Manager.GetParameterFormatXml(pathName);
        }

        public string GetParameterTemplateByPath(string pathName)
        {
            return Manager.GetParameterTemplate(pathName);
        }

        public string GetParameterByBarcodeByPath(string pathName, string barcode)
        {
            return Manager.GetParameterByBarcode(pathName, barcode);
        }

        /// <summary>
        /// The reasons the check found; empty when the file passed.
        /// </summary>
        public List<string> CheckParameter(string prefix, string recipeName)
        {
            // The manager's own return value is dropped, and only the reasons list it fills comes
            // back, so a caller judges the check by whether that list has entries.
            Manager.CheckParameter(prefix, recipeName, out List<string> reasons);
            return reasons;
        }

        public bool GetParameterChecked(string prefix, string recipeName)
        {
            // Unlike CheckParameter, this returns the manager's bool directly and gives no
            // reasons.
            return Manager.GetParameterChecked(prefix, recipeName);
        }
    }
}
