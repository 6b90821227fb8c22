using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// A flow meter (water or gas) as the UI shows it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITWaterFlowMeterData
    {
        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public string DeviceSchematicId { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public double FeedBack { get; set; }

        [DataMember]
        public string AlarmWatchTable { get; set; }

        [DataMember]
        public string Unit { get; set; }
    }
}
