/*
 * Serializable feedback for two magnets, with three float readings each under the suffixes U, V
 * and W, plus an on flag and an intensity value. Unlike the neighbouring device records, it
 * carries no module or device name.
 */
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;

namespace MIDEVO.Framework.Common.CommonData.DeviceData
{
    [Serializable]
    [DataContract]
    public class AITMagnetData
    {
        [DataMember]
        public float Magnet1UFeedBack { get; set; }

        [DataMember]
        public float Magnet1VFeedBack { get; set; }

        [DataMember]
        public float Magnet1WFeedBack { get; set; }

        [DataMember]
        public float Magnet2UFeedBack { get; set; }

        [DataMember]
        public float Magnet2VFeedBack { get; set; }

        [DataMember]
        public float Magnet2WFeedBack { get; set; }

        [DataMember]
        public bool IsMagnetOn { get; set; }

        [DataMember]
        public float MagnetIntensity { get; set; }
    }
}
