/*
 * Describes one auxiliary analog channel: its setpoint, feedback and four limit offsets, with
 * warning and alarm flags worked out from them on each read. The other members (alarm events,
 * config items, triggers and IO accessors) are not [DataMember] and are never serialized. They
 * exist only on the instance that holds them.
 */
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    [Serializable]
    [DataContract]
    public class AITAuxData : MIDEVO.Framework.Common.CommonData.NotifiableItem, IDeviceData
    {
        [DataMember]
        public string Module { get; set; }

        [DataMember]
        public string IOName { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public float SetPoint { get; set; }

        [DataMember]
        public float Feedback { get; set; }

        [DataMember]
        public int TableID { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public float WarningLowLimit { get; set; }

        [DataMember]
        public float WarningHighLimit { get; set; }

        [DataMember]
        public float AlarmLowLimit { get; set; }

        [DataMember]
        public float AlarmHighLimit { get; set; }

        /// <summary>
        /// Limits are offsets from SetPoint, not absolute values, and the check is off when the
        /// limit or SetPoint is 0 or less. With SetPoint 100 and AlarmLowLimit 10, the alarm is
        /// raised when Feedback is below 90.
        /// </summary>
        public bool IsAlarmLowLimit => Feedback < (SetPoint - AlarmLowLimit) && AlarmLowLimit > 0 && SetPoint > 0;

        public bool IsAlarmHighLimit => Feedback > (SetPoint + AlarmHighLimit) && AlarmHighLimit > 0 && SetPoint > 0;

        /// <summary>
        /// A warning is suppressed while the matching alarm is active, so only one band is
        /// reported. With SetPoint 100, WarningLowLimit 5 and AlarmLowLimit 10, Feedback 93 gives a
        /// warning, while 88 gives only the alarm.
        /// </summary>
        public bool IsWarningLowLimit =>
            Feedback < (SetPoint - WarningLowLimit) && !IsAlarmLowLimit && WarningLowLimit > 0 && SetPoint > 0;

        public bool IsWarningHighLimit =>
            Feedback > (SetPoint + WarningHighLimit) && !IsAlarmHighLimit && WarningHighLimit > 0 && SetPoint > 0;

        public AlarmEventItem WarningLowLimitEvent { get; set; }
        public AlarmEventItem WarningHighLimitEvent { get; set; }
        public AlarmEventItem AlarmLowLimitEvent { get; set; }
        public AlarmEventItem AlarmHighLimitEvent { get; set; }
        public SCConfigItem AlarmLowLimitConfig { get; set; }
        public SCConfigItem AlarmHighLimitConfig { get; set; }
        public SCConfigItem WarningLowLimitConfig { get; set; }
        public SCConfigItem WarningHighLimitConfig { get; set; }
        public SCConfigItem SetPointConfig { get; set; }
        public SCConfigItem UnitConfig { get; set; }
        public SCConfigItem DisplayNameConfig { get; set; }

        public R_TRIG WarningLowLimitTrig { get; set; }
        public R_TRIG WarningHighLimitTrig { get; set; }
        public R_TRIG AlarmLowLimitTrig { get; set; }
        public R_TRIG AlarmHighLimitTrig { get; set; }

        public AOAccessor AO { get; set; }
        public AIAccessor AISV { get; set; }
        public AOAccessor AOAlarmLower { get; set; }
        public AOAccessor AOAlarmHigher { get; set; }

        public bool IsWait { get; set; }
        public float WaitHigh { get; set; }
        public float WaitLow { get; set; }
        /// <summary>
        /// The initializer runs only under new; a DataContract deserialization with this member
        /// missing leaves it false.
        /// </summary>
        [DataMember] public bool IsInstalled { get; set; } = true;

        public AITAuxData()
        {
            // Starts as an empty string rather than null, unlike the other string members.
            DisplayName = "";
        }

        public void Update(IDeviceData data)
        {
        }
    }
}
