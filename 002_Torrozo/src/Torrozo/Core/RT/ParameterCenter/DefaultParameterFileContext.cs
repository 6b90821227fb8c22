using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Torrozo.Common.Util;
using Torrozo.Core.RT.Event;

namespace Torrozo.Core.RT.ParameterCenter
{
    /// <summary>
    /// Chamber definitions from Config\Parameter\&lt;chamber type&gt;.xml, the chamber type being
    /// the first part of the chamber id ("PM1" for "PM1" and "PM1\Process"); parameter files under
    /// the parameter folder; messages posted through EV.
    /// </summary>
    public class DefaultParameterFileContext : IParameterFileContext
    {
        public string GetParameterDefiniton(string chamberId)
        {
            return File.ReadAllText(PathManager.GetCfgDir() + "Parameter\\" + chamberId.Split('\\')[0] + ".xml");
        }

        /// <summary>
        /// The definition's TableParameterData, the content a new parameter file starts from.
        /// </summary>
        public string GetParameterTemplate(string chamberId)
        {
            var doc = new XmlDocument();
            doc.LoadXml(GetParameterDefiniton(chamberId));
            return doc.SelectSingleNode("/Torrozo/TableParameterData").OuterXml;
        }

        /// <summary>
        /// Names relative to the chamber folder, without ".rcp"; files under a HistoryParameter
        /// folder only when includingUsedRecipe is set.
        /// </summary>
        public IEnumerable<string> GetParameters(string chamberId, bool includingUsedRecipe)
        {
            string dirPath = PathManager.GetParameterDir() + chamberId + "\\";
            var dir = new DirectoryInfo(dirPath);
            if (!dir.Exists)
                return new List<string>();
            return dir.GetFiles("*.rcp", SearchOption.AllDirectories)
                .Select(file => file.FullName.Substring(dirPath.Length))
                .Where(name => includingUsedRecipe || !name.Split('\\', '/').Contains("HistoryParameter"))
                .Select(name => name.Substring(0, name.Length - ".rcp".Length))
                .ToList();
        }

        public void PostInfoEvent(string message)
        {
            EV.PostInfoLog(ParameterFileManager.SourceModule, message);
        }

        public void PostWarningEvent(string message)
        {
            EV.PostWarningLog(ParameterFileManager.SourceModule, message);
        }

        public void PostAlarmEvent(string message)
        {
            EV.PostAlarmLog(ParameterFileManager.SourceModule, message);
        }

        public void PostInfoDialogMessage(string message)
        {
            EV.PostInfoLog(ParameterFileManager.SourceModule, message);
        }

        public void PostWarningDialogMessage(string message)
        {
            EV.PostWarningLog(ParameterFileManager.SourceModule, message);
        }

        public void PostDialogEvent(string message)
        {
            EV.PostWarningLog(ParameterFileManager.SourceModule, message);
        }
    }
}
