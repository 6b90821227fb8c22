/*
 * Serializable snapshot of a match device in a module: work mode and the C1 and C2 values, each as
 * a set point and reading pair. VPP and DCBias are carried as strings rather than numbers. It
 * derives from NotifiableItem, yet these auto-properties raise no change notification themselves.
 */
using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    [Serializable]
    [DataContract]
    public class AITMatchData : MIDEVO.Framework.Common.CommonData.NotifiableItem
    {
        [DataMember]
        public string Module { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public string WorkModeSetPoint { get; set; }

        [DataMember]
        public string WorkMode { get; set; }

        [DataMember]
        public float C1SetPoint { get; set; }

        [DataMember]
        public float C1 { get; set; }

        [DataMember]
        public float C2SetPoint { get; set; }

        [DataMember]
        public float C2 { get; set; }

        [DataMember]
        public string VPP { get; set; }

        [DataMember]
        public string DCBias { get; set; }


    }
}
