using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// A gas flow controller as the UI shows it: flow, ramp target and time, scale and alarm table.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITMfcData
    {
        [DataMember]
        public string UniqueName { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Module { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public string DeviceSchematicId { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public double FeedBack { get; set; }

        [DataMember]
        public double SetPoint { get; set; }

        /// <summary>
        /// Ramp time in seconds.
        /// </summary>
        [DataMember]
        public double Ramping { get; set; }

        [DataMember]
        public string AlarmWatchTable { get; set; }

        [DataMember]
        public double Scale { get; set; }

        [DataMember]
        public string Unit { get; set; }
    }
}
