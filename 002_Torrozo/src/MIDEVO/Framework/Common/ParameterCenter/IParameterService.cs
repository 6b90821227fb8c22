/*
 * Declares the WCF contract through which clients reach the RT's parameter files. Most file
 * operations appear twice: once keyed by a ModuleName chamber, and once by a path string under a
 * ByPath name, since the operations of a contract need distinct names. Backup and restore
 * operations work on paths and name lists, and the last two operations take a prefix.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.RecipeCenter;

namespace MIDEVO.Framework.Common.ParameterCenter
{
    /// <summary>
    /// The RT's parameter files: by chamber (ModuleName) or by chamber path ("chamber\type"), and
    /// the backup tree they are restored from.
    /// </summary>
    [ServiceContract]
    public interface IParameterService
    {
        /// <summary>
        /// The data contract serializer sends a ModuleName as its member name, so client and RT
        /// must share the same ModuleName members or the call fails to deserialize.
        /// </summary>
        [OperationContract]
        string LoadParameter(ModuleName chamId, string recipeName);

        /// <summary>
        /// A Tuple serializes as Item1 and Item2, so its two strings carry no names on the wire.
        /// </summary>
        [OperationContract]
        Tuple<string, string> LoadRunTimeParameterInfo(ModuleName chamId);

        /// <summary>
        /// Declared as IEnumerable&lt;string&gt;, but the client receives a materialized
        /// collection, not a live or deferred sequence from the RT.
        /// </summary>
        [OperationContract]
        IEnumerable<string> GetParameters(ModuleName chamId, bool includeUsedRecipe);

        /// <summary>
        /// The list comes back as one string, not as a collection; the caller parses it.
        /// </summary>
        [OperationContract]
        string GetXmlParameterList(ModuleName chamId, bool includeUsedParameter);

        [OperationContract]
        bool DeleteParameter(ModuleName chamId, string recipeName);

        [OperationContract]
        bool DeleteFolder(ModuleName chamId, string folderName);

        [OperationContract]
        bool SaveAsParameter(ModuleName chamId, string recipeName, string recipeContent);

        [OperationContract]
        bool SaveParameter(ModuleName chamId, string recipeName, string recipeContent);

        [OperationContract]
        bool CreateFolder(ModuleName chamId, string folderName);

        [OperationContract]
        bool RenameParameter(ModuleName chamId, string oldName, string newName);

        /// <summary>
        /// List&lt;string&gt; crosses the wire as a plain sequence and is rebuilt as a list; a null
        /// list arrives as null.
        /// </summary>
        [OperationContract]
        bool BackupParameter(string fileOriginalPath, string fileDestinationPath, bool isSaveLinkRecipe, List<string> recipeNames);

        [OperationContract]
        bool CheckBackParameterIsLinkParameter(string fileOriginalPath, List<string> recipeNames);

        [OperationContract]
        List<string> RestoreParameterFolderList();

        [OperationContract]
        string GetXmlRestoreParameterList(string fileType, bool includeUsedRecipe);

        [OperationContract]
        string LoadRestoreParameter(string pathName, string recipeName);

        /// <summary>
        /// The chamber is a string here, unlike the ModuleName operations, so a name outside
        /// ModuleName is not rejected by the serializer.
        /// </summary>
        [OperationContract]
        bool RestoreParameter(string chamId, bool isSaveLink, List<string> recipeNames);

        [OperationContract]
        bool SigRestoreParameter(string chamId, List<string> recipeNames);

        [OperationContract]
        bool RenameFolder(ModuleName chamId, string oldName, string newName);

        [OperationContract]
        string GetParameterFormatXml(string chamId);

        /// <summary>
        /// ParameterTemplateColumnBase and Option carry no DataContract attribute, so the
        /// serializer sends every public read-write property; renaming one changes the wire shape
        /// for both sides.
        /// </summary>
        [OperationContract]
        Dictionary<string, ObservableCollection<ParameterTemplateColumnBase>> GetGroupParameterTemplate();

        [OperationContract]
        string GetParameterTemplate(ModuleName chamId);

        [OperationContract]
        string GetParameterByBarcode(ModuleName chamId, string barcode);

        /// <summary>
        /// Most ByPath operations from here down match one above argument for argument, except that
        /// the first argument is a path string instead of a ModuleName.
        /// </summary>
        [OperationContract]
        string LoadParameterByPath(string pathName, string recipeName);

        [OperationContract]
        Tuple<string, string> LoadRunTimeParameterInfoByPath(string pathName);

        [OperationContract]
        IEnumerable<string> GetParametersByPath(string pathName, bool includeUsedRecipe);

        [OperationContract]
        string GetXmlParameterListByPath(string pathName, bool includeUsedRecipe);

        /// <summary>
        /// Has no ModuleName counterpart; RecipeFileNode's serialized shape binds client and RT.
        /// </summary>
        [OperationContract]
        List<RecipeFileNode> GetFileNodeParameterListByPath(string pathName);

        [OperationContract]
        bool DeleteParameterByPath(string pathName, string recipeName);

        [OperationContract]
        bool DeleteFolderByPath(string pathName, string folderName);

        [OperationContract]
        bool SaveAsParameterByPath(string pathName, string recipeName, string recipeContent);

        [OperationContract]
        bool SaveParameterByPath(string pathName, string recipeName, string recipeContent);

        [OperationContract]
        bool CreateFolderByPath(string pathName, string folderName);

        [OperationContract]
        bool RenameParameterByPath(string pathName, string oldName, string newName);

        [OperationContract]
        bool RenameFolderByPath(string pathName, string oldName, string newName);

        [OperationContract]
        string GetParameterFormatXmlByPath(string pathName);

        [OperationContract]
        string GetParameterTemplateByPath(string pathName);

        [OperationContract]
        string GetParameterByBarcodeByPath(string pathName, string barcode);

        /// <summary>
        /// These two take a prefix and a name instead of a chamber or a path; one returns a list of
        /// strings, the other a single bool.
        /// </summary>
        [OperationContract]
        List<string> CheckParameter(string prefix, string recipeName);

        [OperationContract]
        bool GetParameterChecked(string prefix, string recipeName);
    }
}
