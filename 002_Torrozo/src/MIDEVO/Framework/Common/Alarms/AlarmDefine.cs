using System.Collections.Generic;
using System.Xml;
using Torrozo.Common.Util;

namespace MIDEVO.Framework.Common.Alarms
{
    /// <summary>
    /// One alarm the tool defines, and how an alarm table uses it.
    /// </summary>
    public class AlarmDefine
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public bool IsUse { get; set; }
        public int AlarmGroup { get; set; }
    }

    /// <summary>
    /// The alarm definitions of Config\AlarmDefine.xml: &lt;Alarm Id=".." Description=".."/&gt;
    /// items under the root.
    /// </summary>
    public class AlarmDefineFileContext
    {
        /// <summary>
        /// A new set of definitions by Id on each call, so each table can mark its own.
        /// </summary>
        public Dictionary<int, AlarmDefine> GetAlarmDefine()
        {
            var doc = new XmlDocument();
            doc.Load(PathManager.GetCfgDir() + "AlarmDefine.xml");
            var alarms = new Dictionary<int, AlarmDefine>();
            foreach (XmlElement node in doc.DocumentElement.SelectNodes("Alarm"))
            {
                int id = int.Parse(node.GetAttribute("Id"));
                alarms[id] = new AlarmDefine { Id = id, Description = node.GetAttribute("Description") };
            }
            return alarms;
        }
    }
}
