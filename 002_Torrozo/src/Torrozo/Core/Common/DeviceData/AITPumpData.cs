using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// A dry pump as the UI shows it: its state, alarms and sensors. AITDryPump sends
    /// "DeviceModule.DeviceName.On" / ".Off" (AITPumpOperation) without arguments.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITPumpData
    {
        [DataMember]
        public string DeviceModule { get; set; }
        [DataMember]
        public string DeviceName { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public string DeviceSchematicId { get; set; }
        [DataMember]
        public bool IsOn { get; set; }
        [DataMember]
        public bool IsError { get; set; }
        [DataMember]
        public bool IsOverLoad { get; set; }
        [DataMember]
        public bool IsWarning { get; set; }
        [DataMember]
        public bool AtSpeed { get; set; }
        [DataMember]
        public bool OverTemp { get; set; }
        [DataMember]
        public bool IsDryPumpEnable { get; set; }
        [DataMember]
        public bool IsWaterFlowEnable { get; set; }
        [DataMember]
        public bool WaterFlowAlarm { get; set; }
        [DataMember]
        public bool WaterFlowWarning { get; set; }
        [DataMember]
        public bool IsN2PressureEnable { get; set; }
        [DataMember]
        public bool N2PressureAlarm { get; set; }
        [DataMember]
        public bool N2PressureWarning { get; set; }
    }

    /// <summary>
    /// The operations of a pump, by name: "Module.Pump.On", "Module.Pump.Off".
    /// </summary>
    public enum AITPumpOperation
    {
        On,
        Off,
    }
}
