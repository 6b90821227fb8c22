/*
 * Builds alarm definition tables from one configuration string and starts the WCF service for
 * alarm definitions. Initialize resets AlarmTables, fills it from the SC item, then opens the
 * channel, which happens only on the first call. The string holds '|'-separated 'tableID:settings'
 * pieces, each setting being a ';'-separated 'alarmID,isUse,ALGgroup,...' entry. A table ID seen
 * for the first time gets the definitions returned by a new AlarmDefineFileContext with every
 * alarm enabled, and the listed entries then override IsUse and AlarmGroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using Torrozo.Core.WCF;

namespace MIDEVO.Framework.Common.Alarms
{
    public class AlarmDefineFileManager : Singleton<AlarmDefineFileManager>
    {
        /// <summary>
        /// Guards CreateWCFChanel so WcfServiceManager is initialized for AlarmDefineService at
        /// most once.
        /// </summary>
        private bool _isCreateWCFChanel = false;

        /// <summary>
        /// Keyed by table ID, then by alarm ID; null until Initialize runs.
        /// </summary>
        public Dictionary<int, Dictionary<int, AlarmDefine>> AlarmTables { get; private set; }

        public int CurrentAlarmTable { get; set; } = 0;

        private Dictionary<int, AlarmDefine> _allAlarmDefineDic;

        /// <summary>
        /// WCF通道的创建
        /// </summary>
        public void CreateWCFChanel()
        {
            if (!_isCreateWCFChanel)
            {
                WcfServiceManager.Instance.Initialize(typeof(AlarmDefineService));
                _isCreateWCFChanel = true;
            }
        }

        public void Initialize()
        {
            AlarmTables = new Dictionary<int, Dictionary<int, AlarmDefine>>();
            InitAlarmTable();
            CreateWCFChanel();
        }

        private void InitAlarmTable()
        {
            if (SC.ContainsItem("PM1.RecipeEditParameter.AlarmTables.AlarmTable"))
            {
                string param = SC.GetStringValue("PM1.RecipeEditParameter.AlarmTables.AlarmTable");
                if (!string.IsNullOrEmpty(param))
                {
                    List<string> tableNames = param.Split('|').ToList();
                    foreach (var tableName in tableNames)
                    {
                        var paraNameParts = tableName.Split(':');
                        if (paraNameParts.Length > 1)
                        {
                            int tableID;
                            // A non-numeric ID leaves tableID at 0, so such entries merge into
                            // table 0.
                            int.TryParse(paraNameParts[0], out tableID);
                            if (!AlarmTables.ContainsKey(tableID))
                            {
                                AlarmDefineFileContext alarmContext = new AlarmDefineFileContext();

                                var table = alarmContext.GetAlarmDefine();

                                foreach (var id in table.Keys)
                                {
                                    table[id].IsUse = true;
                                }

                                AlarmTables.Add(tableID, table);
                            }

                            // Settings are applied even when the table already existed, so a
                            // repeated table ID overrides the earlier entries.
                            var tableParams = paraNameParts[1].Split(';').ToList();

                            if (tableParams.Count > 0)
                                foreach (var alarm in tableParams)
                                {
                                    var alarmSetting = alarm.Split(',');
                                    // Entries need at least four comma-separated fields, though
                                    // only the first three are read.
                                    if (alarmSetting.Length > 3)
                                    {
                                        int alarmID;
                                        int.TryParse(alarmSetting[0], out alarmID);
                                        bool IsUse;
                                        bool.TryParse(alarmSetting[1], out IsUse);
                                        int alarmGroup;
                                        // Example: "12,false,ALG3,x" sets alarm 12 to IsUse false
                                        // and AlarmGroup 3; an unparsable flag becomes false.
                                        int.TryParse(alarmSetting[2].Replace("ALG", ""), out alarmGroup);

                                        // Alarm IDs not in the loaded definitions are ignored.
                                        if (AlarmTables[tableID].ContainsKey(alarmID))
                                        {
                                            AlarmTables[tableID][alarmID].IsUse = IsUse;
                                            AlarmTables[tableID][alarmID].AlarmGroup = alarmGroup;
                                        }
                                    }
                                }
                        }
                    }
                }
            }
        }
    }
}
