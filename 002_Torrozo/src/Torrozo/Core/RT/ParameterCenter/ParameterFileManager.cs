/*
 * Loads, saves, validates, lists, renames and deletes XML parameter files stored as .rcp files in
 * one folder per chamber id, and restores them, along with the files they reference, from a
 * parallel backup folder. GenerateParameterFilePath and GenerateBackupParameterFilePath build
 * parameter file paths from a chamber id such as "Parameter\COT" and a relative name.
 * EnsurePathInBase keeps the result inside that chamber folder, which is created on first use. The
 * event and dialog helpers need the context that Initialize stores; without it the schema and
 * template getters return empty strings. CheckParameter validates a file against its chamber's
 * schema and writes the outcome into its CheckResult attribute, which GetParameterChecked and the
 * file-node listing read back later. During one RestoreParameter run, the static
 * CreateRestoreDirectory map makes files from the same backup folder land in the same renamed
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Torrozo.Common.Util;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using Torrozo.Core.Utilities;
using Torrozo.Core.WCF;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.Common.ParameterCenter;
using MIDEVO.Framework.Common.Properties;
using MIDEVO.Framework.Common.RecipeCenter;
using FileNodeItem = MIDEVO.Framework.Common.RecipeCenter.RecipeFileNode;

namespace Torrozo.Core.RT.ParameterCenter
{
    /// <summary>
    /// Derives from Singleton&lt;ParameterFileManager&gt;. The validation fields below are instance
    /// state: each ValidateParameter call resets them, fills them through ValidationEventHandler
    /// and reads them back. CheckParameter depends on that sequence running without another
    /// validation in between on the same instance.
    /// </summary>
    public class ParameterFileManager : Singleton<ParameterFileManager>
    {
        /// <summary>
        /// Fallback chamber prefix. The constructor uses it when the configured edit chamber type
        /// is not set.
        /// </summary>
        public const string SourceModule = "Parameter";
        /// <summary>
        /// Chamber prefix for paths built from links. GetParameterChecked and RestoreParameter join
        /// it with "\" and a folder name such as "System", "Pump", "Oven" or a step's module to
        /// reach linked files in the live folder.
        /// </summary>
        private string _chamberId ;

        /// <summary>
        /// Set to true just before Validate runs. ValidationEventHandler clears it on any schema
        /// error, and the catch in ValidateParameter clears it on any exception.
        /// </summary>
        private bool _recipeIsValid;
        /// <summary>
        /// A new list is created for each validation run, and ValidateParameter hands out that same
        /// list object as its reason.
        /// </summary>
        private List<string> _validationErrors = new List<string>();
        private List<string> _validationWarnings = new List<string>();

        /// <summary>
        /// Null until Initialize runs, which never leaves it null because a null argument is
        /// replaced by DefaultParameterFileContext. Before that, the event helpers and
        /// GetParameters throw NullReferenceException, while GetParameterSchema and
        /// GetParameterTemplate return empty strings.
        /// </summary>
        private IParameterFileContext _rcpContext = null;

        private Dictionary<int, Dictionary<string, string>> _parameterItems;

        /// <summary>
        /// Only GetParameterBody replaces this document, and GetParameterFormatXml is its one
        /// caller that gets past the null-context test. GetGroupParameterTemplate reads whatever is
        /// held here. If it is still the initial empty document, that method returns null.
        /// </summary>
        public XmlDocument ParameterDom = new XmlDocument();

        /// <summary>
        /// Modules whose files live in the shared Oven folder. Callers test a module name with
        /// string.Contains against this whole comma-joined text, so the test is a substring match:
        /// "LHP" matches, and so does any fragment of the text.
        /// </summary>
        private static string ovenModuleName = "CPL,HHP,LHP,CHP,TCP";

        private string[] ovenModuleNames = ovenModuleName.Split(',');

        /// <summary>
        /// The edit chamber type is read from system configuration once, here. Later changes to
        /// that setting do not reach _chamberId on an existing instance.
        /// </summary>
        public ParameterFileManager()
        {
            _chamberId = SC.GetStringValue("System.EditParameter.EditChamberType");
            if (_chamberId == null) _chamberId = SourceModule;
        }

        public void Initialize(IParameterFileContext context)
        {
            // Same as calling the two-argument overload with enableService true, so
            // ParameterService is registered as well.
            Initialize(context, true);
        }

        public void Initialize(IParameterFileContext rcpContext, bool enableService)
        {
            // A null context becomes DefaultParameterFileContext. After this line, every member
            // can call _rcpContext without a null test.
            _rcpContext = rcpContext ?? new DefaultParameterFileContext();

            CultureSupported.UpdateCoreCultureResource("en-US");

            if (enableService)
            {
                // ParameterService is registered with WcfServiceManager only when enableService is
                // true. Pass false to use this manager locally without hosting the service.
                WcfServiceManager.Instance.Initialize(new Type[]
                    {
                        typeof (ParameterService)
                    });
            }

            // Creates the root parameter folder (GetParameterDir plus a trailing backslash) if it
            // is absent. Chamber subfolders are created later, on demand, by getParameterDirPath.
            var parameterPath = string.Format("{0}{1}\\", PathManager.GetParameterDir(), "");
            var dir = new DirectoryInfo(parameterPath);
            if (!dir.Exists)
            {
                dir.Create();
            }

        }

        /// <summary>
        /// Receives messages both from XmlSchema.Read and from XmlDocument.Validate. Errors are
        /// collected and mark the file invalid. Warnings are collected only and never change the
        /// result of ValidateParameter or CheckParameter.
        /// </summary>
        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            switch (e.Severity)
            {
                case XmlSeverityType.Error:
                    _validationErrors.Add(e.Message);
                    _recipeIsValid = false;
                    break;

                case XmlSeverityType.Warning:
                    _validationWarnings.Add(e.Message);
                    break;
            }
        }

        /// <summary>
        /// Validates XML text against the schema that the context's definition holds for chamberId.
        /// Returns true only when the text parses, the schema reads, and Validate reports no error.
        /// The reason list is non-empty whenever the result is false.
        /// </summary>
        public bool ValidateParameter(string chamberId, string parameterName, string parameterContent, out List<string> reason)
        {
            try
            {
                var doc = new XmlDocument();
                // First parse: malformed text throws here and goes straight to the catch, before
                // any schema work is done.
                doc.LoadXml(parameterContent);

                // Create the ParameterSchema
                var stream = new MemoryStream(Encoding.ASCII.GetBytes(GetParameterSchema(chamberId)));
                // The schema text from GetParameterSchema is turned into ASCII bytes and read as a
                // stream. With no context, that text is empty, XmlSchema.Read throws, and the
                // caller gets the generic schema-failure reason added below.
                var xmlreader = XmlReader.Create(stream);

                var schema = XmlSchema.Read(xmlreader, ValidationEventHandler);

                doc.Schemas.Add(schema);
                doc.LoadXml(parameterContent);
                var eventHandler = new ValidationEventHandler(ValidationEventHandler);
                // The flag becomes true only after parsing and schema reading have succeeded. The
                // fresh lists below then receive this run's validation messages, and
                // ValidationEventHandler clears the flag on an error.
                _recipeIsValid = true;

                _validationErrors = new List<string>();
                _validationWarnings = new List<string>();

                // Because a handler is passed, Validate reports each schema problem through
                // ValidationEventHandler instead of throwing. Every problem in the document is
                // therefore collected, not just the first.
                doc.Validate(eventHandler);
            }
            catch (Exception err)
            {
                // Exceptions, whether from bad XML or a bad schema, are only logged here. The
                // result becomes false, and the reason is supplied by the check below.
                LOG.Write(err.Message);
                _recipeIsValid = false;
            }

            // A false result with no recorded error, for example after LoadXml threw, gets one
            // generic schema-failure message. A caller therefore never receives false together
            // with an empty reason list.
            if ((!_recipeIsValid) && (_validationErrors.Count == 0))
            {
                _validationErrors.Add(Resources.RecipeFileManager_ValidateRecipe_XMLSchemaValidateFailed);
            }

            reason = _validationErrors;
            return _recipeIsValid;
        }

        /// <summary>
        /// Reports whether a parameter file and every file it links to carry a non-empty
        /// CheckResult. It walks the Steps of the module named by the second part of chamberId and
        /// recurses into each linked process file. It then recurses into the Config SystemParameter
        /// file, and finally reads its own CheckResult. Any missing file, exception or failed link
        /// gives false.
        /// </summary>
        public bool GetParameterChecked(string chamberId, string parameterName)
        {
            // chamberId must contain a backslash. The split runs before the try, so a value like
            // "COT" on its own throws IndexOutOfRangeException to the caller instead of returning
            // false.
            var chamber = chamberId.Split('\\')[0];
            var type = chamberId.Split('\\')[1];
            // LoadParameter returns an empty string for a missing, unreadable or out-of-folder
            // file. The test below turns that into an exception and then false through the catch.
            string strContent = LoadParameter(chamberId, parameterName, false);
            var doc = new XmlDocument();
            try
            {
                if (string.IsNullOrEmpty(strContent)) throw new Exception("invalid Parameter file.");
                doc.LoadXml(strContent);
                // Selects the Steps under the Module named by the type part. For example,
                // "Parameter\WaferFlow" selects Module[@Name='WaferFlow']/Step; a file with no
                // matching Module has no steps to walk.
                var nodes = doc.SelectNodes("Torrozo/TableParameterData/Module[@Name='" + type + "']/Step");
                // A file without a Config element does not fail here. It fails later, when
                // SystemParameter is read, and the catch turns that into false.
                var config = doc.SelectNodes("Torrozo/TableParameterData/Config")[0];

                foreach (var node in nodes)
                {
                    var element = node as XmlElement;
                    var moduleName = element.Attributes["ModuleName"]?.Value;
                    if (string.IsNullOrEmpty(moduleName)) continue;

                    if (!string.IsNullOrEmpty(moduleName))
                    {
                        // The folder name is the word after the first space in the first
                        // comma-separated part: "1 COT,2 COT" gives "COT". If that part has no
                        // space, moduleName keeps the whole attribute value unchanged.
                        var nameParts = moduleName.Split(',')[0].Split(' ');
                        if (nameParts.Length > 1)
                            moduleName = nameParts[1];
                    }
                    else
                        continue;
                    // Oven-family module names are redirected to the Oven folder before the linked
                    // files are looked up.
                    if (ovenModuleName.Contains(moduleName))
                        moduleName = "Oven";
                    var recipeName = element.Attributes["ParameterName"]?.Value;
                    if (string.IsNullOrEmpty(recipeName)) continue;
                    // ParameterName may list several comma-separated entries, each optionally
                    // written as "prefix:name". "A,1:B" checks files A and B; for "a:b:c" the
                    // second part, b, is used.
                    string[] processNames = recipeName.Split(',');
                    foreach (string processName in processNames)
                    {
                        string subprocessName = string.Empty;
                        string[] subprocesses = processName.Split(':');
                        if (subprocesses.Length > 1)
                        {
                            subprocessName = subprocesses[1];
                        }
                        else
                        {
                            subprocessName = subprocesses[0];
                        }
                        // Recursion: the linked file is checked with these same rules, with
                        // moduleName as its type. Its own links are followed in turn, and the
                        // first failure anywhere ends the whole walk with false.
                        if (!GetParameterChecked(_chamberId + "\\" + moduleName, subprocessName))
                        {
                            return false;
                        }
                    }
                }
                // Config SystemParameter names one file in the System folder. It is checked the
                // same way, but only after every step link has passed.
                var system = config.Attributes["SystemParameter"]?.Value;
                if (!string.IsNullOrEmpty(system))
                {
                    if (!GetParameterChecked(_chamberId + "\\System", system))
                    {
                        return false;
                    }
                }
                var xn = doc.SelectSingleNode("Torrozo/TableParameterData") as XmlElement;
                // A missing CheckResult attribute throws here and is caught as false. Any
                // non-empty value counts as checked, "Error" included, because only emptiness is
                // tested.
                var checkResult = xn.Attributes["CheckResult"].Value;
                if (string.IsNullOrEmpty(checkResult)) return false;
                return true;
            }
            catch (Exception e)
            {
                LOG.Write(e);
                return false;
            }
        }
        /// <summary>
        /// chamberId must be "chamber\type", and the split is outside the try. A file that cannot
        /// be loaded or parsed returns false with the message as its reason and is not rewritten.
        /// Otherwise the reasons are its errors against the chamber's schema.
        /// </summary>
        public bool CheckParameter(string chamberId, string parameterName, out List<string> reasons)
        {
            reasons = new List<string>();
            var chamber = chamberId.Split('\\')[0];
            var type = chamberId.Split('\\')[1];
            string strContent = LoadParameter(chamberId, parameterName, false);

            var doc = new XmlDocument();

            XmlNodeList nodes;
            XmlNode config;
            try
            {
                if (string.IsNullOrEmpty(strContent)) throw new Exception("invalid Parameter file.");
                doc.LoadXml(strContent);
                nodes = doc.SelectNodes("Torrozo/TableParameterData/Module[@Name='" + type + "']/Step");
                config = doc.SelectNodes("Torrozo/TableParameterData/Config")[0];
            }
            catch (Exception e)
            {
                reasons.Add(e.Message);
                LOG.Write(e);
                return false;
            }
            // The out parameter is replaced by ValidateParameter's error list, dropping the empty
            // list created above. Schema warnings are not in that list, so warnings alone still
            // give Correct.
            ValidateParameter(chamberId, parameterName, strContent, out reasons);
            var xn = doc.SelectSingleNode("Torrozo/TableParameterData") as XmlElement;
            // The document still holds the text exactly as loaded. Only the CheckResult attribute
            // differs in the rewritten file, and the saved text is re-indented by SaveParameter.
            bool result = reasons.Count == 0;
            if (result)
            {
                xn.SetAttribute("CheckResult", "Correct");
            }
            else
            {
                xn.SetAttribute("CheckResult", "Error");
            }

            // The file is rewritten in the live folder with notifyUI false, so success posts a
            // general info event rather than a dialog. The returned result reflects validation
            // only, not whether this save succeeded.
            SaveParameter(chamberId, parameterName, doc.OuterXml, false, false);

            return result;
        }

        /// <summary>
        /// Backup-folder counterpart of CheckParameter, but without schema validation. reasons
        /// receives an entry only when the file cannot be loaded, so any file that parses is
        /// stamped Correct and rewritten in the backup folder.
        /// </summary>
        public bool CheckRestoreParameter(string chamberId, string parameterName, out List<string> reasons)
        {
            reasons = new List<string>();
            // Requires the same "chamber\type" form. A chamberId without a backslash throws before
            // the try rather than returning false.
            var chamber = chamberId.Split('\\')[0];
            var type = chamberId.Split('\\')[1];
            string strContent = LoadRestoreParameter(chamberId, parameterName, false);

            var doc = new XmlDocument();

            XmlNodeList nodes;
            XmlNode config;
            try
            {
                if (string.IsNullOrEmpty(strContent)) throw new Exception("invalid recipe file.");
                doc.LoadXml(strContent);
                nodes = doc.SelectNodes("Torrozo/TableParameterData/Module[@Name='" + type + "']/Step");
                config = doc.SelectNodes("Torrozo/TableParameterData/Config")[0];
            }
            catch (Exception e)
            {
                reasons.Add(e.Message);
                LOG.Write(e);
                return false;
            }
            var xn = doc.SelectSingleNode("Torrozo/TableParameterData") as XmlElement;
            bool result = reasons.Count == 0;
            if (result)
            {
                xn.SetAttribute("CheckResult", "Correct");
            }
            else
            {
                xn.SetAttribute("CheckResult", "Error");
            }

            SaveRestoreParameter(chamberId, parameterName, doc.OuterXml, false, false);

            return result;
        }

        /// <summary>
        /// Reads the whole file as text. A missing file, a bad name or a name resolving outside the
        /// chamber folder is logged and yields an empty string instead of an exception, so callers
        /// test for empty content.
        /// </summary>
        public string LoadParameter(string chamberId, string parameterName, bool needValidation)
        {
            string content = string.Empty;
            try
            {
                using (StreamReader sr = new StreamReader(GenerateParameterFilePath(chamberId, parameterName)))
                {
                    content = sr.ReadToEnd();
                    sr.Close();
                }

           }
            catch (Exception err)
            {
                LOG.Write(err, "load recipe file failed, " + parameterName);
            content = string.Empty;
            }
            return content;
        }

        /// <summary>
        /// Listing is delegated entirely to the context. Before Initialize this throws, because
        /// _rcpContext is still null.
        /// </summary>
        public IEnumerable<string> GetParameters(string chamberId, bool includingUsedRecipe)
        {
            return _rcpContext.GetParameters(chamberId, includingUsedRecipe);
        }

        /// <summary>
        /// Returns the chamber folder as nested XML: Folder elements with a Name relative to the
        /// chamber folder, each holding its subfolders first and then File elements. The document's
        /// only child is the root Folder element.
        /// </summary>
        public string GetXmlParameterList(string chamberId, bool includingUsedParameter)
        {
            var doc = new XmlDocument();

            // getParameterDirPath creates the chamber folder when it is missing, so a new chamber
            // lists as an empty root Folder. A chamberId that leads outside the parameter root
            // throws ArgumentException to the caller.
            var parameterpath = getParameterDirPath(chamberId);

            var dir = new DirectoryInfo(parameterpath);
            doc.AppendChild(GenerateParameterList(chamberId, dir, doc, includingUsedParameter));

            return doc.OuterXml;
        }

        /// <summary>
        /// Stores a copy at HistoryParameter\&lt;yyyyMM&gt;\&lt;name&gt; under the chamber folder,
        /// with one subfolder per month of local time. A second save of the same name in the same
        /// month overwrites the first. Nothing is saved when the name is empty or needSaveAs is
        /// false.
        /// </summary>
        public void SaveParameterHistory(string chamberId, string parameterName, string parameterContent, bool needSaveAs = true)
        {
            try
            {
                if (!string.IsNullOrEmpty(parameterName) & needSaveAs)
                {
                    string saveName = string.Format("HistoryParameter\\{0}\\{1}", DateTime.Now.ToString("yyyyMM"), parameterName);
                    // SaveParameter catches its own errors and reports them through its return
                    // value, which is not checked here. The log line below is therefore written
                    // whether or not the save succeeded.
                    SaveParameter(chamberId, saveName, parameterContent, true, false);
                    LOG.Write(string.Format("{0}通知TM保存工艺程序{1}", chamberId, parameterName));
                }
            }
            catch (Exception err)
            {
                LOG.Write(err, string.Format("保存{0}工艺程序{1}发生错误", chamberId, parameterName));
            }
        }

        /// <summary>
        /// Recursive. Each call builds one Folder element for currentDir, appends one Folder per
        /// subfolder, and then one File per *.rcp file in this folder. Names are cut from full
        /// paths by the chamber folder's path length, which is recomputed at every level but is the
        /// same each time.
        /// </summary>
        private XmlElement GenerateParameterList(string chamberId, DirectoryInfo currentDir, XmlDocument doc, bool includingUsedParameter)
        {
            var getParameterDirPath = this.getParameterDirPath(chamberId);
            var dirLength = getParameterDirPath.Length;

            var parameterFodler = doc.CreateElement("Folder");
            parameterFodler.SetAttribute("Name", currentDir.FullName.Substring(dirLength));

            var subDir = currentDir.GetDirectories();
            foreach (var dirinfo in subDir)
            {
                // HistoryParameter folders at any depth are left out, together with everything
                // below them, unless includingUsedParameter is true.
                if (!includingUsedParameter && dirinfo.Name == "HistoryParameter")
                {
                    continue;
                }

                parameterFodler.AppendChild(GenerateParameterList(chamberId, dirinfo, doc, includingUsedParameter));
            }

            var files = currentDir.GetFiles("*.rcp");
            foreach (var file in files)
            {
                var fileElement = doc.CreateElement("File");
                // File names keep their subfolder path and lose everything from the last dot. For
                // example, "Sub\A.v2.rcp" becomes "Sub\A.v2".
                string name = file.FullName.Substring(dirLength).TrimStart('\\');
                name = name.Substring(0, name.LastIndexOf("."));
                fileElement.SetAttribute("Name", name);
                parameterFodler.AppendChild(fileElement);
            }

            return parameterFodler;
        }
        /// <summary>
        /// Builds the same Folder/File tree as GenerateParameterList, but over the chamber's backup
        /// folder. GetXmlRestoreParameterList returns its result.
        /// </summary>
        private XmlElement GeneratelRestoreParameterList(string chamberId, DirectoryInfo currentDir, XmlDocument doc, bool includingUsedRecipe)
        {
            // Names are cut by the length of the backup chamber path. getParameterBackupDirPath
            // also creates that folder when it is missing.
            var dirLength = getParameterBackupDirPath(chamberId).Length;

            var recipeFodler = doc.CreateElement("Folder");
            string name = currentDir.FullName.Substring(dirLength);
            recipeFodler.SetAttribute("Name", name);

            var subDir = currentDir.GetDirectories();
            foreach (var dirinfo in subDir)
            {
                if (!includingUsedRecipe && dirinfo.Name == "HistoryParameter")
                {
                    continue;
                }

                recipeFodler.AppendChild(GeneratelRestoreParameterList(chamberId, dirinfo, doc, includingUsedRecipe));
            }

            var files = currentDir.GetFiles("*.rcp");
            foreach (var file in files)
            {
                var fileElement = doc.CreateElement("File");
                string fname = file.FullName.Substring(dirLength).TrimStart('\\');
                fname = fname.Substring(0, fname.LastIndexOf("."));
                fileElement.SetAttribute("Name", fname);
                recipeFodler.AppendChild(fileElement);
            }

            return recipeFodler;
        }

        /// <summary>
        /// Deletes one file and posts an info event. File.Delete does not throw for an absent file
        /// in an existing folder, so that case also reports success. Path errors, including names
        /// outside the chamber folder, post a warning and return false.
        /// </summary>
        public bool DeleteParameter(string chamberId, string parameterName)
        {
            try
            {
                File.Delete(GenerateParameterFilePath(chamberId, parameterName));
                EventInfo(string.Format(Resources.RecipeFileManager_DeleteRecipe_RecipeFile0DeleteSucceeded, parameterName));
            }
            catch (Exception err)
            {
                LOG.Write(err, "删除recipe file 出错");
                EventWarning(string.Format(Resources.RecipeFileManager_DeleteRecipe_RecipeFile0DeleteFailed, parameterName));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Renames a file within one chamber folder and refuses when the target already exists; the
        /// warning for that case is formatted with oldName. A missing source, or a target in an
        /// absent subfolder, fails in File.Move and returns false.
        /// </summary>
        public bool RenameParameter(string chamId, string oldName, string newName)
        {
            try
            {
                if (File.Exists(GenerateParameterFilePath(chamId, newName)))
                {
                    EventWarning(string.Format(Resources.RecipeFileManager_RenameRecipe_RecipeFile0FileExisted, oldName));
                    return false;
                }

                File.Move(GenerateParameterFilePath(chamId, oldName), GenerateParameterFilePath(chamId, newName));
                EventInfo(string.Format(Resources.RecipeFileManager_RenameRecipe_RecipeFile0Renamed, oldName, newName));
            }
            catch (Exception err)
            {
                LOG.Write(err, "重命名recipe file 出错");
                EventWarning(string.Format(Resources.RecipeFileManager_RenameRecipe_RecipeFile0RenameFailed, oldName, newName));
                return false;
            }

            return true;
        }
        /// <summary>
        /// Takes a full file path rather than a name under a chamber folder. It empties CheckResult
        /// on TableParameterData and rewrites the file indented in UTF-8. An emptied value makes
        /// GetParameterChecked return false for that file. A file lacking the attribute throws
        /// NullReferenceException to the caller.
        /// </summary>
        private void UpdateCheckResult(string parameterName)
        {
            XmlDocument doc = new XmlDocument();
            using (StreamReader sr = new StreamReader(parameterName))
            {
                string content = sr.ReadToEnd();
                sr.Close();
                doc.LoadXml(content);
            }

            var nodes = doc.SelectNodes("Torrozo/TableParameterData");
            var node = nodes[0];
            node.Attributes["CheckResult"].Value = string.Empty;
            XmlTextWriter writer = new XmlTextWriter(parameterName, System.Text.Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            doc.Save(writer);
            writer.Close();
        }

        public bool BackupParameter(string fileOriginalPath, string fileDestinationPath, bool isSaveLinkParameter, List<string> parameterNames)
        {
            try
            {
            }
            catch (Exception err)
            {
                LOG.Write(err, "Backup Recipe file error");
            }
            return true;
        }

        /// <summary>
        /// Returns true as soon as any named file references another parameter file, judged by
        /// type. WaferFlow counts step recipes or a SystemRecipe, COT and DEV count Config
        /// COTPumpRecipe, and Dummy and Wash count PumpRecipe keys in their sequences. ADH, Oven
        /// and any other type never count. Empty or missing files are skipped, and an exception
        /// ends the scan with false.
        /// </summary>
        public bool CheckBackParameterIsLinkParameter(string fileOriginalPath, List<string> parameterNames)
        {
            var chamber = fileOriginalPath.Split('\\')[0];
            var type = fileOriginalPath.Split('\\')[1];
            foreach (var parameterName in parameterNames)
            {
                // fileOriginalPath serves as the chamber id, so the names are read from the live
                // folder, not from the backup folder.
                var strContent = LoadParameter(fileOriginalPath, parameterName, false);
                var doc = new XmlDocument();
                try
                {
                    if (string.IsNullOrEmpty(strContent))
                    {
                        continue;
                    }

                    doc.LoadXml(strContent);
                    var nodes = doc.SelectNodes("Torrozo/TableParameterData/Module[@Name='" + type + "']/Step");
                    var config = doc.SelectNodes("Torrozo/TableParameterData/Config")[0];
                    switch (type)
                    {
                        case "WaferFlow":
                            //工艺程序
                            foreach (XmlNode node in nodes)
                            {
                                var element = node as XmlElement;
                                var moduleName = element.Attributes["ModuleName"]?.Value;
                                if (string.IsNullOrEmpty(moduleName)) continue;

                                // RecipeName is read without a null test. A step that has a
                                // ModuleName but no RecipeName throws, and the catch then returns
                                // false for the whole list without looking at the remaining names.
                                var recipeName = element.Attributes["RecipeName"].Value;
                                if (string.IsNullOrEmpty(recipeName)) continue;
                                // The first step with both a module and a recipe name is enough.
                                // Whether the referenced files exist is not checked.
                                return true;
                            }
                            //系统流程
                            var systemFlow = config.Attributes["SystemRecipe"]?.Value;
                            if (!string.IsNullOrEmpty(systemFlow))
                            {
                                return true;
                            }

                            break;
                        case "COT":
                        case "DEV":
                            //检查工艺管路
                            var cotPumpDIPRecipe = config.Attributes["COTPumpRecipe"]?.Value;
                            if (!string.IsNullOrEmpty(cotPumpDIPRecipe))
                            {
                                return true;
                            }

                            break;
                        case "Dummy":
                            //检查工艺管路
                            foreach (XmlNode node in nodes)
                            {
                                var element = node as XmlElement;
                                // RegularSequence and PreSequence each hold ';'-separated actions.
                                // An action counts as a link when GetKeyValue finds a non-empty
                                // PumpRecipe value in it; empty actions from a trailing ';' are
                                // skipped.
                                var regularSequence = element.Attributes["RegularSequence"]?.Value;
                                var preSequence = element.Attributes["PreSequence"]?.Value;
                                if (!string.IsNullOrEmpty(regularSequence))
                                {
                                    string[] allsequence = regularSequence.Split(';');
                                    foreach (var sequenceAction in allsequence)
                                    {
                                        if (string.IsNullOrEmpty(sequenceAction)) continue;
                                        var dipRecipeName = GetKeyValue(sequenceAction, "PumpRecipe");
                                        if (!string.IsNullOrEmpty(dipRecipeName)) return true;
                                    }
                                }
                                if (!string.IsNullOrEmpty(preSequence))
                                {
                                    string[] allsequence = preSequence.Split(';');
                                    foreach (var sequenceAction in allsequence)
                                    {
                                        if (string.IsNullOrEmpty(sequenceAction)) continue;
                                        var dipRecipeName = GetKeyValue(sequenceAction, "PumpRecipe");
                                        if (!string.IsNullOrEmpty(dipRecipeName)) return true;
                                    }
                                }

                            }
                            break;
                        case "Wash":
                            //检查工艺管路
                            foreach (XmlNode node in nodes)
                            {
                                var element = node as XmlElement;
                                // Wash steps keep their actions in a single Sequence attribute,
                                // scanned with the same PumpRecipe rule as Dummy.
                                var sequence = element.Attributes["Sequence"]?.Value;
                                if (string.IsNullOrEmpty(sequence)) continue;

                                string[] allsequence = sequence.Split(';');
                                foreach (var sequenceAction in allsequence)
                                {
                                    //检查是否有动作要调工艺管文件
                                    if (string.IsNullOrEmpty(sequenceAction)) continue;
                                    var cotdappingRecipe = GetKeyValue(sequenceAction, "PumpRecipe");
                                    if (!string.IsNullOrEmpty(cotdappingRecipe))
                                    {
                                        return true;
                                    }
                                }
                            }
                            break;
                        case "ADH":
                            break;
                        case "Oven":
                            break;
                    }
                }
                catch (Exception e)
                {
                    LOG.Write(e);

                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Extracts one "name=value" field from a comma-separated action string. For
        /// "Mode=Dip,PumpRecipe=P1,Time=3" and "PumpRecipe" it returns "P1", and for
        /// "PumpRecipe=P1" at the end of the string it returns "P1". A missing key gives an empty
        /// string. The key is located by substring search, and a comma in the first position of the
        /// value does not end it.
        /// </summary>
        private static string GetKeyValue(string args, string name)
        {
            var tempStrname = name + "=";
            var keyIndex = args.IndexOf(tempStrname);
            if (keyIndex < 0)
                return string.Empty;
            var value = args.Substring(keyIndex + tempStrname.Length);
            //将，位置计算出来截取
            var tempsubindex = value.IndexOf(',');
            if (tempsubindex > 0)
                return value.Substring(0, tempsubindex);
            return value;
        }

        /// <summary>
        /// Backup-folder version of GetXmlParameterList. The backup chamber folder is created if it
        /// is absent, so an unknown chamber lists as an empty root Folder.
        /// </summary>
        public string GetXmlRestoreParameterList(string chamberId, bool includingUsedParameter)
        {
            var doc = new XmlDocument();

            var recipepath = getParameterBackupDirPath(chamberId);

            var dir = new DirectoryInfo(recipepath);

            doc.AppendChild(GeneratelRestoreParameterList(chamberId, dir, doc, includingUsedParameter));

            return doc.OuterXml;
        }

        /// <summary>
        /// Returns the names of the immediate subfolders of the backup root. Nothing is caught
        /// here, so a missing backup root throws DirectoryNotFoundException to the caller.
        /// </summary>
        public List<string> RestoreParameterFolderList()
        {
            var list = new List<string>();
            string parameterpath = PathManager.GetParameterBackupDir();
            var dir = new DirectoryInfo(parameterpath);
            var subDir = dir.GetDirectories();
            foreach (var dirinfo in subDir)
            {
                list.Add(dirinfo.Name);
            }
            return list;
        }
        /// <summary>
        /// Backup-folder counterpart of LoadParameter, with the same rule: any failure is logged
        /// and yields an empty string.
        /// </summary>
        public string LoadRestoreParameter(string chamberId, string parameterName, bool needValidation)
        {
            string content = string.Empty;
            try
            {
                using (StreamReader sr = new StreamReader(GenerateBackupParameterFilePath(chamberId, parameterName)))
                {
                    content = sr.ReadToEnd();
                    sr.Close();
                }
            }
            catch (Exception err)
            {
                LOG.Write(err, "load recipe file failed, " + parameterName);
                content = string.Empty;
            }
            return content;
        }

        /// <summary>
        /// Copies each named file from the chamber's backup folder to the same name in its live
        /// folder, overwriting any existing file. The first failure, such as a missing backup file,
        /// stops the loop and is logged. The method returns true in every case.
        /// </summary>
        public bool SigRestoreParameter(string chamId, List<string> parameterNames)
        {
            try
            {
                string desfile;
                string backupPath = getParameterBackupDirPath(chamId);
                foreach (var parameterName in parameterNames)
                {
                    desfile = GenerateParameterFilePath(chamId, parameterName);
                    var file = GenerateBackupParameterFilePath(chamId, parameterName);
                    // Only names with a subfolder part need their target folder created. The
                    // chamber folder itself already exists, because GenerateParameterFilePath
                    // creates it.
                    if (parameterName.Contains("\\"))
                    {
                        var destdir = new DirectoryInfo(Path.GetDirectoryName(desfile));
                        if (!destdir.Exists)
                            destdir.Create();
                    }
                    File.Copy(file, desfile, true);
                }
            }
            catch (Exception err)
            {
                LOG.Write(err, "Backup Recipe file error");
            }
            return true;
        }
        /// <summary>
        /// Maps each chamber id to the renamed top-level folders, such as "Lot(1)", that
        /// RestoreDestFileCheck has created in the current RestoreParameter run. It is static and
        /// so shared by all instances, and RestoreParameter clears it at the start of each run.
        /// </summary>
        private static Dictionary<string, List<string>> CreateRestoreDirectory = new Dictionary<string, List<string>>();

        /// <summary>
        /// Chooses a destination path in the live folder of chamId by adding a "(n)" suffix. When
        /// the name has a subfolder, it also creates and records the folder it picks. The returned
        /// path includes ".rcp".
        /// </summary>
        private string RestoreDestFileCheck(string chamId, string parameterName)
        {
            string newparameterName = parameterName;
            // A name with a subfolder gets a renamed top folder. "Lot\A" tries "Lot(1)\A", then
            // "Lot(2)\A" and so on while the folder exists. A trailing "(n)" is replaced, so
            // "Lot(3)\A" also starts at "Lot(1)".
            if (parameterName.Contains("\\"))
            {
                int i = 1;
                while (true)
                {
                    var firstindexString = parameterName.IndexOf("\\");
                    var firstSrtring = parameterName.Substring(0, firstindexString);
                    string compareString = "";
                    // secondSrtring is everything after the first backslash. A deeper path such as
                    // "Lot\B\A" therefore keeps "B\A" under the renamed folder.
                    var secondSrtring = parameterName.Substring(firstindexString + 1, parameterName.Length - firstSrtring.Length - 1);

                    if (firstSrtring.Contains("(") && firstSrtring.Contains(")") && firstSrtring.IndexOf("(") < firstSrtring.IndexOf(")") && firstSrtring.IndexOf(")") == firstSrtring.Length - 1)
                    {
                        var strname = firstSrtring.Remove(firstSrtring.IndexOf("("));
                        newparameterName = string.Format("{0}({1})\\{2}", strname, i, secondSrtring);

                        compareString = string.Format("{0}({1})", strname, i);
                    }
                    else
                    {
                        newparameterName = string.Format("{0}({1})\\{2}", firstSrtring, i, secondSrtring);
                        compareString = string.Format("{0}({1})", firstSrtring, i);
                    }
                    var desfile = GenerateParameterFilePath(chamId, newparameterName);
                    var destdir = new DirectoryInfo(Path.GetDirectoryName(desfile));
                    // A folder created earlier in this run is reused, so restoring "Lot\A" and
                    // then "Lot\B" puts both in "Lot(1)". Without this check, the second file
                    // would find the folder just made and move on to "Lot(2)".
                    if (CreateRestoreDirectory.ContainsKey(chamId))
                    {
                        if (CreateRestoreDirectory[chamId].Contains(compareString))
                        {
                            break;
                        }
                    }
                    // An existing folder that this run did not create is passed over by raising
                    // the counter. If "Lot(1)" already exists, the first restored file goes to
                    // "Lot(2)", and later files from "Lot" reuse it.
                    if (destdir.Exists)
                    {
                        i++;
                    }
                    else
                    {
                        if (!CreateRestoreDirectory.ContainsKey(chamId))
                        {
                            List<string> templist = new List<string>();
                            templist.Add(compareString);
                            CreateRestoreDirectory.Add(chamId, templist);
                        }
                        else
                        {
                            CreateRestoreDirectory[chamId].Add(compareString);
                        }
                        // The chosen name is recorded before the folder is created, so later files
                        // from the same backup folder take the reuse branch above.
                        destdir.Create();
                        break;
                    }
                }
            }
            else
            {
                int i = 1;
                while (true)
                {
                    // Top-level names are renamed but never tested against existing files, because
                    // both branches break on the first pass. "A" and "A(2)" both become "A(1)",
                    // and the copy in RestoreParameter overwrites an existing "A(1)".
                    if (parameterName.Contains("(") && parameterName.Contains(")") && parameterName.IndexOf("(") < parameterName.IndexOf(")") && parameterName.IndexOf(")") == parameterName.Length - 1)
                    {
                        var strname = parameterName.Remove(parameterName.IndexOf("("));

                        newparameterName = string.Format("{0}({1})", strname, i);
                        break;
                    }
                    else
                    {
                        newparameterName = string.Format("{0}({1})", parameterName, i);
                        break;
                    }
                }
            }
            // Combines the new name with the live folder of chamId; GenerateParameterFilePath adds
            // ".rcp" and creates the chamber folder if it is missing.
            return GenerateParameterFilePath(chamId, newparameterName);
        }

        /// <summary>
        /// Restores each named backup file into the live folder under a new "(n)" name from
        /// RestoreDestFileCheck. With isSaveLink, it also restores the files that backup
        /// references, each renamed the same way. Link sources come from the backup folders of
        /// chamId's first part, and link destinations go under _chamberId. An error in one name's
        /// link handling is logged and skips to the next name; any other error ends the run. It
        /// always returns true.
        /// </summary>
        public bool RestoreParameter(string chamId, bool isSaveLink, List<string> parameterNames)
        {
            try
            {
                //恢复后的路径
                string desfile;

                string sourcePath = getParameterBackupDirPath(chamId);
                // Starts a new run, so folder reuse in RestoreDestFileCheck applies only to files
                // restored by this call.
                CreateRestoreDirectory.Clear();
                foreach (var parameterName in parameterNames)
                {
                    // The destination chamber id is chamId with 14 characters removed from index
                    // 5, while the source path below uses chamId unchanged. A chamId shorter than
                    // 19 characters throws here, and the outer catch ends the whole run.
                    var newchamId = chamId.Remove(5, 14);

                    desfile = RestoreDestFileCheck(newchamId, parameterName);

                    var file = GenerateBackupParameterFilePath(chamId, parameterName);
                    // A missing backup file is skipped silently, but link handling still runs for
                    // that name. LoadRestoreParameter then returns empty, so that name is passed
                    // over.
                    if (File.Exists(file))
                    {
                        var destdir = new DirectoryInfo(Path.GetDirectoryName(desfile));
                        if (!destdir.Exists)
                            destdir.Create();
                        File.Copy(file, desfile, true);
                    }
                    if (isSaveLink)
                    {
                        // Links are read from the backup copy, not from the file just restored, so
                        // the renamed copy's content is never consulted.
                        var strContent = LoadRestoreParameter(chamId, parameterName, false);
                        var doc = new XmlDocument();
                        try
                        {
                            // chamId needs a "\" at this point. A split failure here is inside the
                            // inner try, so only this name's links are skipped.
                            var chamber = chamId.Split('\\')[0];
                            var type = chamId.Split('\\')[1];
                            if (string.IsNullOrEmpty(strContent))
                            {
                                continue;
                            }

                            doc.LoadXml(strContent);
                            var nodes = doc.SelectNodes("Torrozo/TableParameterData/Module[@Name='" + type + "']/Step");
                            var config = doc.SelectNodes("Torrozo/TableParameterData/Config")[0];
                            switch (type)
                            {
                                case "WaferFlow":
                                    {
                                        //系统流程
                                        var systemFlow = config.Attributes["SystemRecipe"]?.Value;
                                        // For WaferFlow, the Config SystemRecipe is restored from
                                        // the backup System folder before any step recipes.
                                        if (!string.IsNullOrEmpty(systemFlow))
                                        {
                                            var file1 = GenerateBackupParameterFilePath(chamId.Split('\\')[0] + "\\System", systemFlow);

                                            var systemDestFile = RestoreDestFileCheck(_chamberId + "\\System", systemFlow);
                                            if (File.Exists(file1))
                                            {
                                                var destdir = new DirectoryInfo(Path.GetDirectoryName(systemDestFile));
                                                if (!destdir.Exists)
                                                    destdir.Create();
                                                File.Copy(file1, systemDestFile, true);
                                            }
                                        }

                                        //工艺程序
                                        foreach (XmlNode node in nodes)
                                        {
                                            var element = node as XmlElement;
                                            var moduleName = element.Attributes["ModuleName"]?.Value;
                                            if (string.IsNullOrEmpty(moduleName)) continue;

                                            if (!string.IsNullOrEmpty(moduleName))
                                            {
                                                var nameParts = moduleName.Split(',')[0].Split(' ');
                                                if (nameParts.Length > 1)
                                                    moduleName = nameParts[1];
                                            }
                                            else
                                                continue;
                                            // RecipeName is read without a null test. A step with
                                            // a ModuleName but no RecipeName throws, and the catch
                                            // skips the remaining links of this name, including
                                            // later steps.
                                            var recipeName = element.Attributes["RecipeName"].Value;
                                            if (string.IsNullOrEmpty(recipeName)) continue;
                                            string[] processNames = recipeName.Split(',');
                                            foreach (string processName in processNames)
                                            {
                                                var ProcessName = string.Empty;
                                                var subprocesses = processName.Split(':');
                                                if (subprocesses.Length > 1)
                                                {
                                                    ProcessName = subprocesses[1];
                                                }
                                                else
                                                {
                                                    ProcessName = subprocesses[0];
                                                }

                                                // Oven-family modules are mapped to the Oven folder
                                                // before the source and destination paths are built.
                                                // Once mapped, moduleName stays "Oven" for the
                                                // remaining entries of this step.
                                                if (ovenModuleName.Contains(moduleName))
                                                {
                                                    moduleName = "Oven";
                                                }
                                                var file1 = GenerateBackupParameterFilePath(chamId.Split('\\')[0] + "\\" + moduleName, ProcessName);
                                                var processDestFile = RestoreDestFileCheck(_chamberId + "\\" + moduleName, ProcessName);
                                                if (File.Exists(file1))
                                                {
                                                    var destdir = new DirectoryInfo(Path.GetDirectoryName(processDestFile));
                                                    if (!destdir.Exists)
                                                        destdir.Create();
                                                    File.Copy(file1, processDestFile, true);

                                                }
                                                // For a COT step, the COT parameter is read from the
                                                // live folder under ProcessName, its original name,
                                                // to find its Config COTPumpRecipe. That pump recipe
                                                // is then restored from the backup Pump folder. If
                                                // the live file is empty or missing, continue moves
                                                // on to the next process name.
                                                if (moduleName == "COT")
                                                {
                                                    var recipeBackUpName = GenerateBackupParameterFilePath(_chamberId + "\\" + moduleName, ProcessName);
                                                    XmlDocument cotDoc = new XmlDocument();
                                                    var cotrecipeContent = LoadParameter(_chamberId + "\\" + moduleName, ProcessName, false);
                                                    if (string.IsNullOrEmpty(cotrecipeContent)) continue;
                                                    cotDoc.LoadXml(cotrecipeContent);
                                                    var cotconfig = cotDoc.SelectNodes("Torrozo/TableParameterData/Config")[0];
                                                    //检查工艺管路
                                                    var cotPumpRecipe = cotconfig.Attributes["COTPumpRecipe"]?.Value;
                                                    if (!string.IsNullOrEmpty(cotPumpRecipe))
                                                    {
                                                        var cotSourceFile = GenerateBackupParameterFilePath(chamId.Split('\\')[0] + "\\Pump", cotPumpRecipe);
                                                        var cotDestFile = RestoreDestFileCheck(_chamberId + "\\Pump", cotPumpRecipe);
                                                        if (File.Exists(cotSourceFile))
                                                        {
                                                            var destdir = new DirectoryInfo(Path.GetDirectoryName(cotDestFile));
                                                            if (!destdir.Exists)
                                                                destdir.Create();
                                                            File.Copy(cotSourceFile, cotDestFile, true);
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                    break;
                                case "COT":
                                case "DEV":
                                    {
                                        //检查工艺管路
                                        var pumpRecipe = config.Attributes["COTPumpRecipe"]?.Value;
                                        // COT and DEV files link a single pump recipe through
                                        // Config COTPumpRecipe. It is restored from the backup
                                        // Pump folder of the source chamber.
                                        if (!string.IsNullOrEmpty(pumpRecipe))
                                        {
                                            var file2 = GenerateBackupParameterFilePath(chamId.Split('\\')[0] + "\\Pump", pumpRecipe);
                                            var pumpDestFile = RestoreDestFileCheck(_chamberId + "\\Pump", pumpRecipe);
                                            if (File.Exists(file2))
                                            {
                                                var destdir = new DirectoryInfo(Path.GetDirectoryName(pumpDestFile));
                                                if (!destdir.Exists)
                                                    destdir.Create();
                                                File.Copy(file2, pumpDestFile, true);
                                            }
                                        }
                                    }
                                    break;
                                case "Dummy":
                                    {
                                        //检查工艺管路
                                        foreach (XmlNode node in nodes)
                                        {
                                            var element = node as XmlElement;
                                            // Dummy steps link pump recipes through PumpRecipe
                                            // keys inside their RegularSequence and PreSequence
                                            // actions. Every key found restores one Pump file, so
                                            // one step may restore several.
                                            var regularSequence = element.Attributes["RegularSequence"]?.Value;
                                            var preSequence = element.Attributes["PreSequence"]?.Value;
                                            if (!string.IsNullOrEmpty(regularSequence))
                                            {
                                                string[] allsequence = regularSequence.Split(';');
                                                foreach (var sequenceAction in allsequence)
                                                {
                                                    //检查是否有动作要调工艺管文件
                                                    if (string.IsNullOrEmpty(sequenceAction)) continue;
                                                    var cotdappingRecipe = GetKeyValue(sequenceAction, "PumpRecipe");
                                                    if (!string.IsNullOrEmpty(cotdappingRecipe))
                                                    {
                                                        //校验工艺管路

                                                        var cotSourceFile = GenerateBackupParameterFilePath(chamId.Split('\\')[0] + "\\Pump", cotdappingRecipe);
                                                        var cotDestFile = RestoreDestFileCheck(_chamberId + "\\Pump", cotdappingRecipe);
                                                        if (File.Exists(cotSourceFile))
                                                        {
                                                            var destdir = new DirectoryInfo(Path.GetDirectoryName(cotDestFile));
                                                            if (!destdir.Exists)
                                                                destdir.Create();
                                                            File.Copy(cotSourceFile, cotDestFile, true);
                                                        }
                                                    }
                                                }
                                            }
                                            if (!string.IsNullOrEmpty(preSequence))
                                            {
                                                string[] allsequence = preSequence.Split(';');
                                                foreach (var sequenceAction in allsequence)
                                                {
                                                    //检查是否有动作要调工艺管文件
                                                    if (string.IsNullOrEmpty(sequenceAction)) continue;
                                                    var developrecipe = GetKeyValue(sequenceAction, "PumpRecipe");
                                                    if (!string.IsNullOrEmpty(developrecipe))
                                                    {
                                                        //校验工艺管路

                                                        var devSourceFile = GenerateBackupParameterFilePath(chamId.Split('\\')[0] + "\\Pump", developrecipe);
                                                        var devTargetFile = RestoreDestFileCheck(_chamberId + "\\Pump", developrecipe);
                                                        if (File.Exists(devSourceFile))
                                                        {
                                                            var destdir = new DirectoryInfo(Path.GetDirectoryName(devTargetFile));
                                                            if (!destdir.Exists)
                                                                destdir.Create();
                                                            File.Copy(devSourceFile, devTargetFile, true);
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                    break;
                                case "Wash":
                                    {
                                        //检查工艺管路
                                        foreach (XmlNode node in nodes)
                                        {
                                            var element = node as XmlElement;
                                            // Wash steps keep their actions in a single Sequence
                                            // attribute, with the same PumpRecipe keys as Dummy.
                                            var sequence = element.Attributes["Sequence"]?.Value;
                                            if (string.IsNullOrEmpty(sequence)) continue;

                                            string[] allsequence = sequence.Split(';');
                                            foreach (var sequenceAction in allsequence)
                                            {
                                                //检查是否有动作要调工艺管文件
                                                if (string.IsNullOrEmpty(sequenceAction)) continue;
                                                var cotdappingRecipe = GetKeyValue(sequenceAction, "PumpRecipe");
                                                if (!string.IsNullOrEmpty(cotdappingRecipe))
                                                {
                                                    //校验工艺管路

                                                    var cotSourceFile = GenerateBackupParameterFilePath(chamId.Split('\\')[0] + "\\Pump", cotdappingRecipe);
                                                    var cotDestFile = RestoreDestFileCheck(_chamberId + "\\Pump", cotdappingRecipe);
                                                    if (File.Exists(cotSourceFile))
                                                    {
                                                        var destdir = new DirectoryInfo(Path.GetDirectoryName(cotDestFile));
                                                        if (!destdir.Exists)
                                                            destdir.Create();
                                                        File.Copy(cotSourceFile, cotDestFile, true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    break;
                                case "ADH":
                                    break;
                                case "Oven":
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            LOG.Write(e);

                            // Moves on to the next parameter name. Files already copied for this
                            // name, including the main file and any earlier links, stay in place.
                            continue;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                LOG.Write(err, "Backup Parameter file error");
            }
            return true;
        }

        /// <summary>
        /// This and the helpers below forward a message to the context. Before Initialize,
        /// _rcpContext is null and each of them throws NullReferenceException.
        /// </summary>
        private void EventInfo(string message)
        {
            _rcpContext.PostInfoEvent(message);
        }

        private void EventWarning(string message)
        {
            _rcpContext.PostWarningEvent(message);
        }

        private void EventAlarm(string message)
        {
            _rcpContext.PostAlarmEvent(message);
        }

        private void InfoDialog(string message)
        {
            _rcpContext.PostInfoDialogMessage(message);
        }

        private void WarningDialog(string message)
        {
            _rcpContext.PostWarningDialogMessage(message);
        }

        /// <summary>
        /// Appends each reason on its own line: "Failed" with ["e1","e2"] posts
        /// "Failed\r\ne1\r\ne2". An empty reason list posts the message alone.
        /// </summary>
        private void EventDialog(string message, List<string> reason)
        {
            string errMessage = message;
            foreach (string r in reason)
            {
                errMessage = errMessage + "\r\n" + r;
            }

            _rcpContext.PostDialogEvent(errMessage);
        }

        public string GenerateParameterFilePath(string chamId, string parameterName)
        {
            var dirPath = getParameterDirPath(chamId);
            return EnsurePathInBase(dirPath, dirPath + parameterName + ".rcp");
        }

        /// <summary>
        /// Same layout under the backup root. It is used for every backup read, copy and save in
        /// this class.
        /// </summary>
        private string GenerateBackupParameterFilePath(string chamId, string parameterName)
        {
            var dirPath = getParameterBackupDirPath(chamId);
            return EnsurePathInBase(dirPath, dirPath + parameterName + ".rcp");
        }

        /// <summary>
        /// Both sides are made absolute and end in exactly one separator before the prefix test, so
        /// ".." segments are resolved first. A sibling such as "C:\P2\x" does not pass for base
        /// "C:\P", because "C:\P2\x\" does not start with "C:\P\". The base itself passes, case is
        /// ignored, an empty base means the current directory, and the unnormalized path is
        /// returned.
        /// </summary>
        private static string EnsurePathInBase(string baseDir, string path)
        {
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Path is outside the parameter folder: " + path);
            return path;
        }

        /// <summary>
        /// Returns the chamber folder with a trailing backslash and creates it when it is absent.
        /// The chamber id may span several levels, such as "Parameter\COT", but must stay under the
        /// parameter root or ArgumentException is thrown.
        /// </summary>
        private string getParameterDirPath(string chamId)
        {
            var recipePath = EnsurePathInBase(PathManager.GetParameterDir(), string.Format("{0}{1}\\", PathManager.GetParameterDir(), chamId));

            var dir = new DirectoryInfo(recipePath);
            if (!dir.Exists) dir.Create();

            return recipePath;
        }
        /// <summary>
        /// Backup-root counterpart of getParameterDirPath, with the same creation and containment
        /// rules.
        /// </summary>
        private string getParameterBackupDirPath(string chamId)
        {
            var recipePath = EnsurePathInBase(PathManager.GetParameterBackupDir(), string.Format("{0}{1}\\", PathManager.GetParameterBackupDir(), chamId));

            var dir = new DirectoryInfo(recipePath);
            if (!dir.Exists) dir.Create();

            return recipePath;
        }

        /// <summary>
        /// Deletes a folder under the chamber folder together with all its contents. An empty
        /// folderName resolves to the chamber folder itself, which passes the base check and is
        /// deleted with everything in it.
        /// </summary>
        public bool DeleteFolder(string chamId, string folderName)
        {
            try
            {
                var dirPath = getParameterDirPath(chamId);
                Directory.Delete(EnsurePathInBase(dirPath, dirPath + folderName), true);
                EventInfo(string.Format(Resources.RecipeFileManager_DeleteFolder_RecipeFolder0DeleteSucceeded, folderName));
            }
            catch (Exception err)
            {
                LOG.Write(err, "删除recipe folder 出错");
                EventAlarm(string.Format("recipe folder  {0} delete failed", folderName));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Refuses to overwrite: an existing file posts an alarm and returns false. Otherwise it
        /// saves with notifyUI true, so the user sees a dialog. The path is built outside any try,
        /// so a name outside the chamber folder throws to the caller.
        /// </summary>
        public bool SaveAsParameter(string chamId, string recipeName, string recipeContent)
        {
            string fileName = GenerateParameterFilePath(chamId, recipeName);
            if (File.Exists(fileName))
            {
                EventAlarm(string.Format(Resources.RecipeFileManager_SaveAsRecipe_RecipeFile0savefailed, recipeName));
                return false;
            }

            return SaveParameter(chamId, recipeName, recipeContent, true, true);
        }

        /// <summary>
        /// Parses the content first, so invalid XML never reaches disk; the file is then rewritten
        /// whole, indented, in UTF-8. The target folder, including any subfolders in the name, is
        /// created first. notifyUI chooses a dialog over a general info event on success, and
        /// failures show a warning dialog only when notifyUI is true. The result is false on any
        /// failure.
        /// </summary>
        public bool SaveParameter(string chamId, string parameterName, string parameterContent, bool clearBarcode, bool notifyUI)
        {
            bool ret = true;
            try
            {
                //saving xml text
                string fileName = GenerateParameterFilePath(chamId, parameterName);
                FileInfo fi = new FileInfo(fileName);
                if (!fi.Directory.Exists)
                    fi.Directory.Create();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(parameterContent);

                // XmlTextWriter truncates an existing file. Because it is opened only after the
                // parse above succeeded, malformed content leaves the old file untouched.
                XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                doc.Save(writer);
                writer.Close();

                if (notifyUI)
                {
                    InfoDialog(string.Format(Resources.RecipeFileManager_SaveRecipe_RecipeFile0SaveCompleted, parameterName));
                }
                else
                {
                    EV.PostMessage("System", EventEnum.GeneralInfo, string.Format(Resources.RecipeFileManager_SaveRecipe_RecipeFile0SaveCompleted, parameterName));
                }
            }
            catch (Exception err)
            {
                LOG.Write(err, "保存recipe file 出错");
                if (notifyUI)
                {
                    WarningDialog(string.Format(Resources.RecipeFileManager_SaveRecipe_RecipeFile0SaveFailed, parameterName));
                }

                ret = false;
            }

            return ret;
        }
        /// <summary>
        /// Same as SaveParameter, except that the file goes to the chamber's backup folder.
        /// CheckRestoreParameter uses it to write back its CheckResult.
        /// </summary>
        public bool SaveRestoreParameter(string chamId, string parameterName, string parameterContent, bool clearBarcode, bool notifyUI)
        {
            bool ret = true;
            try
            {
                //saving xml text
                string fileName = GenerateBackupParameterFilePath(chamId, parameterName);
                FileInfo fi = new FileInfo(fileName);
                if (!fi.Directory.Exists)
                    fi.Directory.Create();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(parameterContent);

                XmlTextWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                doc.Save(writer);
                writer.Close();

                if (notifyUI)
                {
                    InfoDialog(string.Format(Resources.RecipeFileManager_SaveRecipe_RecipeFile0SaveCompleted, parameterName));
                }
                else
                {
                    EV.PostMessage("System", EventEnum.GeneralInfo, string.Format(Resources.RecipeFileManager_SaveRecipe_RecipeFile0SaveCompleted, parameterName));
                }
            }
            catch (Exception err)
            {
                LOG.Write(err, "保存recipe file 出错");
                if (notifyUI)
                {
                    WarningDialog(string.Format(Resources.RecipeFileManager_SaveRecipe_RecipeFile0SaveFailed, parameterName));
                }

                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Directory.CreateDirectory also succeeds when the folder already exists and creates any
        /// missing parents. Nested names like "A\B" therefore work, and an existing name still
        /// reports Created.
        /// </summary>
        public bool CreateFolder(string chamId, string folderName)
        {
            try
            {
                var dirPath = getParameterDirPath(chamId);
                Directory.CreateDirectory(EnsurePathInBase(dirPath, dirPath + folderName));
                EventInfo(string.Format(Resources.RecipeFileManager_CreateFolder_RecipeFolder0Created, folderName));
            }
            catch (Exception err)
            {
                LOG.Write(err, "create recipe folder failed");
                EventAlarm(string.Format(Resources.RecipeFileManager_CreateFolder_RecipeFolder0CreateFailed, folderName));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both paths must stay inside the chamber folder. Directory.Move throws, and the method
        /// returns false, when the target exists or the source is missing.
        /// </summary>
        public bool RenameFolder(string chamId, string oldName, string newName)
        {
            try
            {
                string dirPath = getParameterDirPath(chamId);
                string curPath = EnsurePathInBase(dirPath, dirPath + oldName);
                string nextPath = EnsurePathInBase(dirPath, dirPath + newName);
                Directory.Move(curPath, nextPath);
                EventInfo(string.Format(Resources.RecipeFileManager_RenameFolder_RecipeFolder0renamed, oldName, newName));
            }
            catch (Exception err)
            {
                LOG.Write(err, "Rename recipe folder failed");
                EventAlarm(string.Format(Resources.RecipeFileManager_RenameFolder_RecipeFolder0RenameFailed, oldName, newName));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the context's definition XML for the chamber into ParameterDom, replacing the
        /// previous document, and returns the OuterXml of the node at nodePath. A missing node
        /// throws NullReferenceException to the caller.
        /// </summary>
        private string GetParameterBody(string chamberId, string nodePath)
        {
            if (_rcpContext == null)
                return string.Empty;

            string defTem = _rcpContext.GetParameterDefiniton(chamberId);
            ParameterDom = new XmlDocument();
            ParameterDom.LoadXml(defTem);
            XmlNode xmlFormat = ParameterDom.SelectSingleNode(nodePath);
            return xmlFormat.OuterXml;
        }

        /// <summary>
        /// ChamberType, Version and TableNumber are set from the TableParameterFormat attributes by
        /// GetGroupParameterTemplate. TableNumber is 0 when that attribute is absent.
        /// </summary>
        public string ChamberType { get; set; }

        public string Version { get; set; }

        public int TableNumber { get; set; }

        /// <summary>
        /// Turns the format held in ParameterDom into column templates, with one dictionary entry
        /// per table of each Catalog Group. Returns null when the header attributes cannot be read,
        /// for example before GetParameterFormatXml has loaded ParameterDom.
        /// </summary>
        public Dictionary<string, ObservableCollection<ParameterTemplateColumnBase>> GetGroupParameterTemplate()
        {
            try
            {
                var nodes = ParameterDom.SelectSingleNode("Torrozo/TableParameterFormat");
                ChamberType = nodes.Attributes["ChamberType"].Value;
                Version = nodes.Attributes["Version"].Value;
                TableNumber = nodes.Attributes["TableNumber"] != null ? Convert.ToInt32(nodes.Attributes["TableNumber"].Value) : 0;
            }
            catch (Exception err)
            {
                LOG.Write(err);
                return null;
            }
            var paraTemplate = new Dictionary<string, ObservableCollection<ParameterTemplateColumnBase>>();

            ParameterTemplateColumnBase columnObj = null;

            var xmlNodeSteps = ParameterDom.SelectNodes("Torrozo/TableParameterFormat/Catalog/Group");

            foreach (XmlNode nodeGroup in xmlNodeSteps)
            {
                XmlNodeList nodeList = nodeGroup.SelectNodes("Step");
                // This local TableNumber hides the property set above. It is the group's table
                // count and defaults to 1.
                int TableNumber = 1;
                string NameList = null;
                if (nodeGroup.Attributes["TableNumber"] != null)
                {
                    TableNumber = Convert.ToInt32(nodeGroup.Attributes["TableNumber"].Value);
                }
                if (nodeGroup.Attributes["NameList"] != null)
                {
                    // Removes that exact run of four tabs and three spaces, plus all CR and LF
                    // characters, from NameList. Any other whitespace stays part of the names.
                    NameList = nodeGroup.Attributes["NameList"].Value.Replace("\t\t\t\t   ", "").Replace("\n", "").Replace("\r", "");
                }
                // With several names, the table count grows to the number of names: TableNumber 2
                // and NameList "A,B,C" give 3 tables. A single name without a comma never raises
                // the count.
                if (NameList != null && NameList.Contains(","))
                    TableNumber = TableNumber > NameList.Split(new char[] { ',' }).Length ? TableNumber : NameList.Split(',').Length;
                string[] tableNames = new string[TableNumber];
                for (int i = 0; i < tableNames.Length; i++)
                {
                    tableNames[i] = "";
                }
                // Names fill the tables in order, and extra tables keep an empty name: TableNumber
                // 2 with NameList "A" gives the names "A" and "".
                if (!string.IsNullOrEmpty(NameList))
                {
                    string[] allNames = NameList.Split(new char[] { ',' });
                    for (int i = 0; i < allNames.Length; i++)
                    {
                        tableNames[i] = allNames[i];
                    }
                }
                // Each table gets its own new column objects built from the same Step nodes, so
                // changing one table's columns does not affect another's.
                for (int i = 1; i <= TableNumber; i++)
                {
                    ObservableCollection<ParameterTemplateColumnBase> recps = new ObservableCollection<ParameterTemplateColumnBase>();
                    foreach (XmlNode xn in nodeList)
                    {
                        // A TableNo step becomes a fixed "Table" column whatever its InputType.
                        if (xn.Attributes["ControlName"].Value == "TableNo")
                        {
                            columnObj = new ParameterTemplateColumnBase() { DisplayName = "Table", ControlName = "TableNo" };
                            recps.Add(columnObj);
                            continue;
                        }
                        // An InputType not listed below adds no column. A missing required
                        // attribute or an unparsable value throws out of this method, because only
                        // the header read is inside the try.
                        switch (xn.Attributes["InputType"].Value)
                        {
                            case "TextInput":
                                columnObj = new ParameterTemplateColumnBase()
                                {
                                    ValueType = "TextInput",
                                    ModuleName = xn.Attributes["ModuleName"].Value,
                                    ControlName = xn.Attributes["ControlName"].Value,
                                    DisplayName = xn.Attributes["DisplayName"].Value,
                                    IsEnable = !bool.Parse(xn.Attributes["ReadOnly"] != null ? xn.Attributes["ReadOnly"].Value : "false"),
                                    EnableConfig = xn.Attributes["EnableConfig"] != null && Convert.ToBoolean(xn.Attributes["EnableConfig"].Value),
                                    Default = xn.Attributes["DefaultValue"] != null ? xn.Attributes["DefaultValue"].Value : "",
                                    EnableTolerance = xn.Attributes["EnableTolerance"] != null && Convert.ToBoolean(xn.Attributes["EnableTolerance"].Value)
                                };
                                recps.Add(columnObj);
                                break;
                            case "NumInput":
                                columnObj = new ParameterTemplateColumnBase()
                                {
                                    ValueType = "NumInput",
                                    ModuleName = xn.Attributes["ModuleName"].Value,
                                    ControlName = xn.Attributes["ControlName"].Value,
                                    DisplayName = xn.Attributes["DisplayName"].Value,
                                    InputMode = xn.Attributes["InputMode"].Value,
                                    Minimun = double.Parse(xn.Attributes["Min"].Value),
                                    Maximun = double.Parse(xn.Attributes["Max"].Value),
                                    Value = xn.Attributes["DefaultValue"] != null ? Convert.ToInt32(xn.Attributes["DefaultValue"].Value) : 0,
                                    IsEnable = !bool.Parse(xn.Attributes["ReadOnly"] != null ? xn.Attributes["ReadOnly"].Value : "false"),
                                    EnableConfig = xn.Attributes["EnableConfig"] != null && Convert.ToBoolean(xn.Attributes["EnableConfig"].Value),
                                    EnableTolerance = xn.Attributes["EnableTolerance"] != null && Convert.ToBoolean(xn.Attributes["EnableTolerance"].Value)
                                };
                                recps.Add(columnObj);
                                break;
                            case "DoubleInput":
                                columnObj = new ParameterTemplateColumnBase()
                                {
                                    ValueType = "DoubleInput",
                                    ModuleName = xn.Attributes["ModuleName"].Value,
                                    ControlName = xn.Attributes["ControlName"].Value,
                                    DisplayName = xn.Attributes["DisplayName"].Value,
                                    InputMode = xn.Attributes["InputMode"].Value,
                                    Minimun = double.Parse(xn.Attributes["Min"].Value),
                                    Maximun = double.Parse(xn.Attributes["Max"].Value),
                                    Value = xn.Attributes["DefaultValue"] != null ? Convert.ToDouble(xn.Attributes["DefaultValue"].Value) : 0d,
                                    IsEnable = !bool.Parse(xn.Attributes["ReadOnly"] != null ? xn.Attributes["ReadOnly"].Value : "false"),
                                    EnableConfig = xn.Attributes["EnableConfig"] != null && Convert.ToBoolean(xn.Attributes["EnableConfig"].Value),
                                    EnableTolerance = xn.Attributes["EnableTolerance"] != null && Convert.ToBoolean(xn.Attributes["EnableTolerance"].Value)
                                };
                                recps.Add(columnObj);
                                break;
                            case "EditableSelection":
                                columnObj = new ParameterTemplateColumnBase()
                                {
                                    ValueType = "EditableSelection",
                                    ModuleName = xn.Attributes["ModuleName"].Value,
                                    Default = xn.Attributes["Default"] != null ? xn.Attributes["Default"].Value : "",
                                    ControlName = xn.Attributes["ControlName"].Value,
                                    DisplayName = xn.Attributes["DisplayName"].Value,
                                    IsEnable = !bool.Parse(xn.Attributes["ReadOnly"] != null ? xn.Attributes["ReadOnly"].Value : "false"),
                                    EnableConfig = xn.Attributes["EnableConfig"] != null && Convert.ToBoolean(xn.Attributes["EnableConfig"].Value),
                                    EnableTolerance = xn.Attributes["EnableTolerance"] != null && Convert.ToBoolean(xn.Attributes["EnableTolerance"].Value)
                                };
                                XmlNodeList itemNodeEditable = xn.SelectNodes("Item");

                                foreach (XmlNode nodeOption in itemNodeEditable)
                                {
                                    Option op = new Option();
                                    op.ControlName = nodeOption.Attributes["ControlName"].Value;
                                    op.DisplayName = nodeOption.Attributes["DisplayName"].Value;
                                    columnObj.Options.Add(op);
                                }

                                recps.Add(columnObj);
                                break;
                            case "ReadOnlySelection":
                            // ReadOnlySelection and LoopSelection both become LoopSelection
                            // columns. Their ReadOnly attribute sets IsReadOnly rather than
                            // IsEnable.
                            case "LoopSelection":
                                columnObj = new ParameterTemplateColumnBase()
                                {
                                    ValueType = "LoopSelection",
                                    IsReadOnly = bool.Parse(xn.Attributes["ReadOnly"] != null ? xn.Attributes["ReadOnly"].Value : "false"),
                                    ModuleName = xn.Attributes["ModuleName"].Value,
                                    ControlName = xn.Attributes["ControlName"].Value,
                                    DisplayName = xn.Attributes["DisplayName"].Value,
                                    EnableConfig = xn.Attributes["EnableConfig"] != null && Convert.ToBoolean(xn.Attributes["EnableConfig"].Value),
                                    EnableTolerance = xn.Attributes["EnableTolerance"] != null && Convert.ToBoolean(xn.Attributes["EnableTolerance"].Value)
                                };
                                XmlNodeList itemNode = xn.SelectNodes("Item");

                                foreach (XmlNode nodeOption in itemNode)
                                {
                                    Option op = new Option();
                                    op.ControlName = nodeOption.Attributes["ControlName"].Value;
                                    op.DisplayName = nodeOption.Attributes["DisplayName"].Value;
                                    columnObj.Options.Add(op);
                                }

                                recps.Add(columnObj);
                                break;
                            case "PopSetting":
                                // PopSetting is also shown as a LoopSelection, but with no options
                                // and no read-only flag.
                                columnObj = new ParameterTemplateColumnBase()
                                {
                                    ValueType = "LoopSelection",
                                    ModuleName = xn.Attributes["ModuleName"].Value,
                                    ControlName = xn.Attributes["ControlName"].Value,
                                    DisplayName = xn.Attributes["DisplayName"].Value,
                                    EnableConfig = xn.Attributes["EnableConfig"] != null && Convert.ToBoolean(xn.Attributes["EnableConfig"].Value),
                                    EnableTolerance = xn.Attributes["EnableTolerance"] != null && Convert.ToBoolean(xn.Attributes["EnableTolerance"].Value)
                                };
                                recps.Add(columnObj);

                                break;
                        }
                    }
                    // Keys: a single unnamed table uses DisplayName alone, and a single named
                    // table gives "DisplayName\t1\tname". Otherwise each table gets
                    // "DisplayName\ti\tname", such as "G\t2\tB". Dictionary.Add throws when two
                    // groups produce the same key.
                    if (TableNumber == 1 && string.IsNullOrEmpty(NameList))
                    {
                        paraTemplate.Add(nodeGroup.Attributes["DisplayName"].Value, recps);
                    }
                    else if (TableNumber == 1 && !string.IsNullOrEmpty(NameList))
                    {
                        paraTemplate.Add(nodeGroup.Attributes["DisplayName"].Value + "\t1" + "\t" + tableNames[0], recps);
                    }
                    else
                    {
                        paraTemplate.Add(string.Format("{0}\t{1}\t{2}", nodeGroup.Attributes["DisplayName"].Value, i, tableNames[i - 1]), recps);
                    }
                }
            }

            return paraTemplate;
        }

        /// <summary>
        /// Also replaces ParameterDom, which GetGroupParameterTemplate reads. Call this first for
        /// the chamber whose template is wanted.
        /// </summary>
        public string GetParameterFormatXml(string chamberId)
        {
            return GetParameterBody(chamberId, "/Torrozo/TableParameterFormat");
        }

        /// <summary>
        /// With a context, the template comes straight from it and ParameterDom is left unchanged.
        /// Without one, GetParameterBody returns an empty string.
        /// </summary>
        public string GetParameterTemplate(string chamberId)
        {
            if (_rcpContext != null)
                return _rcpContext.GetParameterTemplate(chamberId);

            return GetParameterBody(chamberId, "/Torrozo/TableParameterData");
        }

        /// <summary>
        /// Returns the contents inside TableParameterSchema, not the wrapper element, and
        /// ValidateParameter reads them as an XmlSchema. Returns an empty string before Initialize.
        /// </summary>
        public string GetParameterSchema(string chamberId)
        {
            if (_rcpContext == null)
                return string.Empty;

            string defTem = _rcpContext.GetParameterDefiniton(chamberId);
            var xmldom = new XmlDocument();
            xmldom.LoadXml(defTem);
            XmlNode xmlFormat = xmldom.SelectSingleNode("/Torrozo/TableParameterSchema");
            return xmlFormat.InnerXml;
        }
        /// <summary>
        /// Returns the relative name without extension, such as "Sub\A", of the first file in
        /// enumeration order whose Barcode matches, or an empty string. HistoryParameter copies are
        /// skipped. One unreadable file ends the whole search with an empty result, even if a later
        /// file would match.
        /// </summary>
        public string GetParameterByBarcode(string chamberId, string barcode)
        {
            try
            {
                // Searches the chamber's parameter folder through all subfolders.
                var parameterpath = getParameterDirPath(chamberId);
                var dir = new DirectoryInfo(parameterpath);
                var files = dir.GetFiles("*.rcp", SearchOption.AllDirectories);
                XmlDocument xmlDocument = new XmlDocument();
                foreach (var file in files)
                {
                    string name = file.FullName.Substring(parameterpath.Length);
                    if (name.Contains("HistoryParameter\\")) continue;
                    xmlDocument.Load(file.FullName);
                    // The barcode is placed inside a quoted XPath literal, so a barcode holding an
                    // apostrophe makes the expression invalid; the catch logs it and the result is
                    // empty. The match is on the Barcode of Torrozo/TableParameterData.
                    if (xmlDocument.SelectSingleNode(string.Format("/Torrozo/TableParameterData[@Barcode='{0}']", barcode))!=null)
                    {
                        return name.Substring(0, name.LastIndexOf('.'));
                    }
                }
                return string.Empty;
            }
            catch (Exception err)
            {
                LOG.Write(err);
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns a one-element list whose root folder node holds every .rcp file of the chamber
        /// folder and its subfolders in one flat Files list. Subfolders get no nodes of their own,
        /// and HistoryParameter copies are included.
        /// </summary>
        public List<FileNodeItem> GetFileNodeParameterListByPath(string chamberId)
        {
            var parameterpath = getParameterDirPath(chamberId);

            var dir = new DirectoryInfo(parameterpath);
            var fileNodeItem = new FileNodeItem();
            fileNodeItem.IsFile = false;
            GenerateFileNodeParameterList(chamberId, dir, fileNodeItem);
            List<FileNodeItem> fileList = new List<FileNodeItem>();
            fileList.Add(fileNodeItem);
            return fileList;
        }
        private FileNodeItem GenerateFileNodeParameterList(string chamberId, DirectoryInfo currentDir, FileNodeItem fileNodeItem)
        {
            var getParameterDirPath = this.getParameterDirPath(chamberId);
            var dirLength = getParameterDirPath.Length;
            var subDir = currentDir.GetDirectories();
            foreach (var dirinfo in subDir)
            {
                // The same root node is passed down, so files from subfolders are added to it
                // directly, before this folder's own files.
                GenerateFileNodeParameterList(chamberId, dirinfo, fileNodeItem);
            }
            var files = currentDir.GetFiles("*.rcp");
            foreach (var file in files)
            {
                string fullName = file.FullName.Substring(dirLength).TrimStart('\\');
                FileNodeItem tempFileNode = new FileNodeItem();
                // Name is the bare file name without ".rcp"; FullPath keeps the subfolder part.
                tempFileNode.Name = file.Name.Replace(".rcp", "");
                tempFileNode.FullPath = fullName.Substring(0, fullName.Length - ".rcp".Length);
                tempFileNode.PrefixPath = chamberId;
                tempFileNode.IsFile = true;
                // Each file is read and parsed here. An empty or malformed file makes LoadXml
                // throw, and no method on this listing path catches it.
                ReadFileSetFileNode(chamberId, tempFileNode.FullPath, tempFileNode);
                fileNodeItem.Files.Add(tempFileNode);
            }
            return fileNodeItem;
        }
        /// <summary>
        /// Copies the header attributes of TableParameterData onto the node; GetAttribute gives an
        /// empty string for a missing attribute. IsChecked is true only for CheckResult "Correct",
        /// whereas GetParameterChecked accepts any non-empty value.
        /// </summary>
        private void ReadFileSetFileNode(string chamberId, string fileName,FileNodeItem fileNodeItem)
        {
            var strContent = LoadParameter(chamberId, fileName, false);
            var doc = new XmlDocument();
            doc.LoadXml(strContent);
            var xn = doc.SelectSingleNode("Torrozo/TableParameterData") as XmlElement;

            fileNodeItem.Creator= xn.GetAttribute("CreatedBy"); 
            fileNodeItem.Description = xn.GetAttribute("Description");//描述
            fileNodeItem.CreatTime = xn.GetAttribute("CreationTime");//创建时间
            fileNodeItem.ReviseTime = xn.GetAttribute("LastRevisionTime");
            fileNodeItem.Revisor= xn.GetAttribute("LastRevisedBy");//最后修订人
            fileNodeItem.Permission= xn.GetAttribute("Permission");

            fileNodeItem.Level = xn.GetAttribute("Level");
            fileNodeItem.IsChecked = xn.GetAttribute("CheckResult")=="Correct";
        }
    }
}
