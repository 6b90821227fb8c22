using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// A valve as the UI shows it. UniqueName is "Module.Name" (e.g. "PM1.Valve3"), the prefix of
    /// the valve's operations: ValveControl sends UniqueName + ".GVTurnValve" with a bool, true
    /// to open.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITValveData
    {
        [DataMember]
        public string UniqueName { get; set; }
        [DataMember]
        public string DeviceName { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
    }
}
