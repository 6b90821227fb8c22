using System.Collections.Generic;

namespace MIDEVO.Framework.Common.Alarms
{
    /// <summary>
    /// The hosted IAlarmDefineService, serving AlarmDefineFileManager's tables.
    /// </summary>
    public class AlarmDefineService : IAlarmDefineService
    {
        public Dictionary<int, Dictionary<int, AlarmDefine>> GetAlarmTables()
        {
            return AlarmDefineFileManager.Instance.AlarmTables;
        }
    }
}
