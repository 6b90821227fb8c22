/*
 * Keeps one XML result file per module under the application's LeakCheckResult directory, with
 * each loaded document held in memory and keyed by module name. Initialize must run once per
 * module before the other methods, since they index the dictionary directly, and a second
 * Initialize for the same module throws on the duplicate key. AddLeakCheck appends a LeakCheck
 * element with a fresh GUID Id and saves the whole document. GetHistoryLeakCheck turns those
 * elements back into LeakCheckResultItem objects, and Delete removes one by Id and saves. Errors
 * in these three methods are swallowed, so callers see no exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace VenusCommon
{
    public class LeakCheckResultManager : Torrozo.Core.Util.Singleton<LeakCheckResultManager>
    {
        /// <summary>
        /// Written as the starting content when a module has no file yet; the root name must match
        /// the /LeakCheckResult XPath that the other methods query.
        /// </summary>
        string _template = @"<?xml version=""1.0"" encoding=""utf-16""?> <LeakCheckResult xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""></LeakCheckResult>";
        private Dictionary<string, XmlDocument> _dicXmlFile = new Dictionary<string, XmlDocument>();
        /// <summary>
        /// For example, module "PMA" resolves to AppDir\LeakCheckResult\PMA\LeakCheckResult.xml
        /// once the module folder and file name are joined.
        /// </summary>
        string _filePath = Torrozo.Common.Util.PathManager.GetAppDir() + "\\LeakCheckResult\\";
        string _fileName = "\\LeakCheckResult.xml";
        public void Initialize(string Module)
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                if (!Directory.Exists(_filePath + Module))
                {
                    Directory.CreateDirectory(_filePath + Module);
                }

                if (!File.Exists(_filePath + Module + _fileName))
                {
                    doc.LoadXml(_template);
                    doc.Save(_filePath + Module + _fileName);
                }
                else
                {
                    doc.Load(_filePath + Module + _fileName);
                }
                // Add throws if the module was already registered, although by this point its file
                // has already been created or loaded.
                _dicXmlFile.Add(Module, doc);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void AddLeakCheck(string Module, DateTime date, int leakCheckTime, int beginPressure, int endPressure, double leakRate, string status,string mode)
        {
            try
            {

                XmlElement eleLeakCheck = _dicXmlFile[Module].CreateNode(XmlNodeType.Element, "LeakCheck", _dicXmlFile[Module].NamespaceURI) as XmlElement;

                eleLeakCheck.SetAttribute("Id", Guid.NewGuid().ToString());
                // The date is written with milliseconds so GetHistoryLeakCheck can parse it back
                // with Convert.ToDateTime, and the leak rate is rounded to five decimals, so
                // 0.0123456 is stored as 0.01235.
                eleLeakCheck.SetAttribute("Date", date.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                eleLeakCheck.SetAttribute("LeakCheckStatus", status);
                eleLeakCheck.SetAttribute("LeakRate", leakRate.ToString("F5"));
                eleLeakCheck.SetAttribute("StartPressure", beginPressure.ToString());
                eleLeakCheck.SetAttribute("StopPressure", endPressure.ToString());
                eleLeakCheck.SetAttribute("LeakCheckMode", mode);
                eleLeakCheck.SetAttribute("LeakCheckTime", leakCheckTime.ToString());

                XmlElement eleRoot = _dicXmlFile[Module].SelectSingleNode("/LeakCheckResult") as XmlElement;
                eleRoot.AppendChild(eleLeakCheck);
                // Each add rewrites the whole file, so after every successful call the disk copy
                // matches the in-memory document.
                _dicXmlFile[Module].Save(_filePath + Module + _fileName);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// An unknown module yields an empty list. A value that fails to convert stops the loop, so
        /// the items before it are returned and the rest are dropped.
        /// </summary>
        public List<LeakCheckResultItem> GetHistoryLeakCheck(string Module)
        {
            List<LeakCheckResultItem> list = new List<LeakCheckResultItem>();

            try
            {
                XmlNodeList nodes = _dicXmlFile[Module].SelectNodes("/LeakCheckResult/LeakCheck");
                if (nodes != null)
                {
                    foreach (XmlElement node in nodes)
                    {
                        list.Add(new LeakCheckResultItem()
                        {
                            Id = node.GetAttribute("Id"),
                            Date = Convert.ToDateTime(node.GetAttribute("Date")),
                            LeakCheckStatus = node.GetAttribute("LeakCheckStatus"),
                            LeakRate = Convert.ToDouble(node.GetAttribute("LeakRate")),

                            StartPressure = Convert.ToInt32(node.GetAttribute("StartPressure")),
                            StopPressure = Convert.ToInt32(node.GetAttribute("StopPressure")),
                            LeakCheckMode = node.GetAttribute("LeakCheckMode"),
                            LeakCheckTime = Convert.ToInt32(node.GetAttribute("LeakCheckTime"))
                        });
                    }
                }
            }
            catch (Exception ex)
            {

            }

            return list;
        }

        public void Delete(string Module, string id)
        {
            try
            {
                XmlElement eleLeakCheck = null;
                // Only the first element with a matching Id is taken.
                foreach (XmlElement node in _dicXmlFile[Module].SelectNodes("/LeakCheckResult/LeakCheck"))
                {
                    if (node.GetAttribute("Id") == id)
                    {
                        eleLeakCheck = node;
                        break;
                    }
                }
                // If no Id matched, eleLeakCheck is still null here; the exception is caught, so
                // nothing is removed and the file is not saved.
                eleLeakCheck.ParentNode.RemoveChild(eleLeakCheck);
                _dicXmlFile[Module].Save(_filePath + Module + _fileName);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
