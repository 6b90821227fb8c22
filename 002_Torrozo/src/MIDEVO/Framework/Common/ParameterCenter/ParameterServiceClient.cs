/*
 * Client-side proxy for the parameter service: every method forwards its arguments unchanged to
 * the same-named operation on IParameterService through Invoke from the ServiceClientWrapper base,
 * and returns what that operation returns. The operations come in two families, one addressed by a
 * ModuleName chamber id and one by a path string (the ByPath methods), plus backup, restore and
 * check calls. Each call captures a local result variable in the lambda, and if the lambda does
 * not assign it, the method returns the value the variable started with. The class declares no
 * fields, so its calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Torrozo.Core.WCF;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.CommonData;
using FileNodeItem = MIDEVO.Framework.Common.RecipeCenter.RecipeFileNode;




namespace MIDEVO.Framework.Common.ParameterCenter
{
    public class ParameterServiceClient : ServiceClientWrapper<IParameterService>, IParameterService
    {
        /// <summary>
        /// Passes two fixed names to the base constructor, and every method below relies on the
        /// base set up by this call, so changing either string changes what the wrapper is built
        /// with.
        /// </summary>
        public ParameterServiceClient()
            : base("Client_IParameterService", "ParameterService")
        {

        }

        /// <summary>
        /// The lambda passed to Invoke returns no value, so the result travels out through the
        /// captured local. It starts as null, so null reaches the caller both when the service
        /// returns null and when the assignment never happens.
        /// </summary>
        public string LoadParameter(ModuleName chamId, string recipeName)
        {
            string result = null;
            Invoke(svc => { result = svc.LoadParameter(chamId, recipeName); });
            return result;

        }

        public Tuple<string, string> LoadRunTimeParameterInfo(ModuleName chamId)
        {
            Tuple<string, string> result = null;
            Invoke(svc => { result = svc.LoadRunTimeParameterInfo(chamId); });
            return result;
        }

        public IEnumerable<string> GetParameters(ModuleName chamId, bool includeUsedRecipe)
        {
            IEnumerable<string> result = null;
            Invoke(svc => { result = svc.GetParameters(chamId, includeUsedRecipe); });
            return result;
        }

        public string GetXmlParameterList(ModuleName chamId, bool includeUsedParameter)
        {
            string result = null;
            Invoke(svc => { result = svc.GetXmlParameterList(chamId, includeUsedParameter); });
            return result;
        }

        /// <summary>
        /// Boolean operations start at false, so a false result cannot tell a refusal by the
        /// service apart from a call in which the lambda never assigned.
        /// </summary>
        public bool DeleteParameter(ModuleName chamId, string recipeName)
        {
            bool result = false;
            Invoke(svc => result = svc.DeleteParameter(chamId, recipeName));
            return result;
        }

        public bool DeleteFolder(ModuleName chamId, string folderName)
        {
            bool result = false;
            Invoke(svc => result = svc.DeleteFolder(chamId, folderName));
            return result;
        }

        public bool SaveAsParameter(ModuleName chamId, string recipeName, string recipeContent)
        {
            bool result = false;
            Invoke(svc => result = svc.SaveAsParameter(chamId, recipeName, recipeContent));
            return result;
        }

        public bool SaveParameter(ModuleName chamId, string recipeName, string recipeContent)
        {
            bool result = false;
            Invoke(svc => result = svc.SaveParameter(chamId, recipeName, recipeContent));
            return result;
        }

        public bool CreateFolder(ModuleName chamId, string folderName)
        {
            bool result = false;
            Invoke(svc => result = svc.CreateFolder(chamId, folderName));
            return result;
        }

        public bool RenameParameter(ModuleName chamId, string oldName, string newName)
        {
            bool result = false;
            Invoke(svc => result = svc.RenameParameter(chamId, oldName, newName));
            return result;
        }

        /// <summary>
        /// The paths, isSaveLinkRecipe and recipeNames go to the service untouched, and this method
        /// does no checking of them, so null or empty values are left for the service to handle.
        /// </summary>
        public bool BackupParameter(string fileOriginalPath, string fileDestinationPath, bool isSaveLinkRecipe, List<string> recipeNames)
        {
            bool result = false;
            Invoke(svc => result = svc.BackupParameter(fileOriginalPath, fileDestinationPath, isSaveLinkRecipe, recipeNames));
            return result;
        }
        public bool CheckBackParameterIsLinkParameter(string fileOriginalPath, List<string> recipeNames)
        {
            bool result = false;
            Invoke(svc => result = svc.CheckBackParameterIsLinkParameter(fileOriginalPath, recipeNames));
            return result;
        }

        /// <summary>
        /// Unlike the other list methods, result starts as a new empty list, so the caller gets an
        /// empty list instead of null when no assignment happens, but a null from the service still
        /// replaces it.
        /// </summary>
        public List<string> RestoreParameterFolderList()
        {
            List<string> result = new List<string>();
            Invoke(svc => result = svc.RestoreParameterFolderList());
            return result;
        }

        /// <summary>
        /// fileType is passed through as a plain string, and no set of allowed values is checked
        /// here.
        /// </summary>
        public string GetXmlRestoreParameterList(string fileType,bool includeUsedRecipe)
        {
            string result = null;
            Invoke(svc => { result = svc.GetXmlRestoreParameterList(fileType, includeUsedRecipe); });
            return result;
        }

        public string LoadRestoreParameter(string pathName, string recipeName)
        {
            string result = null;
            Invoke(svc => { result = svc.LoadRestoreParameter(pathName, recipeName); });
            return result;
        }

        /// <summary>
        /// Here the chamber id is a string, not a ModuleName as in the chamber-addressed methods,
        /// so it is forwarded without any conversion.
        /// </summary>
        public bool RestoreParameter(string chamId, bool isSaveLink, List<string> recipeNames)
        {
            bool result = false;
            Invoke(svc => result = svc.RestoreParameter(chamId, isSaveLink, recipeNames));
            return result;
        }

        /// <summary>
        /// Takes the same string chamber id and name list as RestoreParameter but has no isSaveLink
        /// flag to forward.
        /// </summary>
        public bool SigRestoreParameter(string chamId, List<string> recipeNames)
        {
            bool result = false;
            Invoke(svc => result = svc.SigRestoreParameter(chamId, recipeNames));
            return result;
        }

        public bool RenameFolder(ModuleName chamId, string oldName, string newName)
        {
            bool result = false;
            Invoke(svc => result = svc.RenameFolder(chamId, oldName, newName));
            return result;
        }

        /// <summary>
        /// Also takes the chamber id as a string, while GetParameterTemplate below takes a
        /// ModuleName.
        /// </summary>
        public string GetParameterFormatXml(string chamId)
        {
            string result = null;
            Invoke(svc => result = svc.GetParameterFormatXml(chamId));
            return result;
        }

        /// <summary>
        /// Returns the service's dictionary of template column collections as it comes, or null
        /// when no assignment happens.
        /// </summary>
        public Dictionary<string, System.Collections.ObjectModel.ObservableCollection<ParameterTemplateColumnBase>> GetGroupParameterTemplate()
        {
            Dictionary<string, System.Collections.ObjectModel.ObservableCollection<ParameterTemplateColumnBase>> result = null;
            Invoke(svc => result = svc.GetGroupParameterTemplate());
            return result;
        }

        /// <summary>
        /// Starts as string.Empty rather than null, as do GetParameterByBarcode and both of their
        /// ByPath counterparts, so callers of these four see an empty string when the lambda never
        /// assigns.
        /// </summary>
        public string GetParameterTemplate(ModuleName chamId)
        {
            string result = string.Empty;
            Invoke(svc => result = svc.GetParameterTemplate(chamId));
            return result;
        }

        public string GetParameterByBarcode(ModuleName chamId, string barcode)
        {
            string result = string.Empty;
            Invoke(svc => result = svc.GetParameterByBarcode(chamId, barcode));
            return result;
        }

        /// <summary>
        /// Most ByPath methods from here on mirror the chamber-addressed ones, taking a path string
        /// in place of the ModuleName and forwarding it unchanged.
        /// </summary>
        public string LoadParameterByPath(string pathName, string recipeName)
        {
            string result = null;
            Invoke(svc => { result = svc.LoadParameterByPath(pathName, recipeName); });
            return result;
        }
        public Tuple<string, string> LoadRunTimeParameterInfoByPath(string pathName)
        {
            Tuple<string, string> result = null;
            Invoke(svc => { result = svc.LoadRunTimeParameterInfoByPath(pathName); });
            return result;
        }

        public IEnumerable<string> GetParametersByPath(string pathName,bool includeUsedRecipe)
        {
            System.Collections.Generic.IEnumerable<string> result = null;
            Invoke(svc => { result = svc.GetParametersByPath(pathName, includeUsedRecipe); });
            return result;
        }

        public string GetXmlParameterListByPath(string pathName, bool includeUsedRecipe)
        {
            string result = null;
            Invoke(svc => { result = svc.GetXmlParameterListByPath(pathName, includeUsedRecipe); });
            return result;
        }

        /// <summary>
        /// FileNodeItem is the alias declared among the usings for RecipeFileNode. This method
        /// returns file nodes rather than names or XML text, and it has no chamber-addressed
        /// counterpart here.
        /// </summary>
        public List<FileNodeItem> GetFileNodeParameterListByPath(string pathName)
        {
            List<FileNodeItem> result = null;
            Invoke(svc => result = svc.GetFileNodeParameterListByPath(pathName));
            return result;
        }
       

        public bool DeleteParameterByPath(string pathName, string recipeName)
        {
            bool result = false;
            Invoke(svc => result = svc.DeleteParameterByPath(pathName, recipeName));
            return result;
        }

        public bool DeleteFolderByPath(string pathName, string folderName)
        {
            bool result = false;
            Invoke(svc => result = svc.DeleteFolderByPath(pathName, folderName));
            return result;
        }

        public bool SaveAsParameterByPath(string pathName, string recipeName, string recipeContent)
        {
            bool result = false;
            Invoke(svc => result = svc.SaveAsParameterByPath(pathName, recipeName, recipeContent));
            return result;
        }

        /// <summary>
        /// SaveParameterByPath and SaveAsParameterByPath send identical argument lists, and only
        /// the operation called on the service differs.
        /// </summary>
        public bool SaveParameterByPath(string pathName, string recipeName, string recipeContent)
        {
            bool result = false;
            Invoke(svc => result = svc.SaveParameterByPath(pathName, recipeName, recipeContent));
            return result;
        }

        public bool CreateFolderByPath(string pathName, string folderName)
        {
            bool result = false;
            Invoke(svc => result = svc.CreateFolderByPath(pathName, folderName));
            return result;
        }

        public bool RenameParameterByPath(string pathName, string oldName, string newName)
        {
            bool result = false;
            Invoke(svc => result = svc.RenameParameterByPath(pathName, oldName, newName));
            return result;
        }

        public bool RenameFolderByPath(string pathName, string oldName, string newName)
        {
            bool result = false;
            Invoke(svc => result = svc.RenameFolderByPath(pathName, oldName, newName));
            return result;
        }

        public string GetParameterFormatXmlByPath(string pathName)
        {
            string result = null;
            Invoke(svc => result = svc.GetParameterFormatXmlByPath(pathName));
            return result;
        }

        public string GetParameterTemplateByPath(string pathName)
        {
            string result = string.Empty;
            Invoke(svc => result = svc.GetParameterTemplateByPath(pathName));
            return result;
        }

        public string GetParameterByBarcodeByPath(string pathName, string barcode)
        {
            string result = string.Empty;
            Invoke(svc => result = svc.GetParameterByBarcodeByPath(pathName, barcode));
            return result;
        }

        /// <summary>
        /// Returns the service's list of strings for the prefix and recipe name, or null rather
        /// than an empty list when no assignment happens.
        /// </summary>
        public List<string> CheckParameter(string prefix, string recipeName)
        {
            List<string> result = null;
            Invoke(svc => result = svc.CheckParameter(prefix, recipeName));
            return result;
        }

        /// <summary>
        /// Takes the same two arguments as CheckParameter but returns a boolean, which defaults to
        /// false like the other boolean calls.
        /// </summary>
        public bool GetParameterChecked(string prefix, string recipeName)
        {
            bool result = false;
            Invoke(svc => result = svc.GetParameterChecked(prefix, recipeName));
            return result;
        }



    }

  
}
