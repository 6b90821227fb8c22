/*
 * Serializable pendulum valve state for a device in a module: pressure and position readings with
 * their set points, an open flag, and PValue and IValue. Every numeric value is a float, and every
 * property is a DataMember.
 */
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;

namespace MIDEVO.Framework.Common.CommonData.DeviceData
{
    [Serializable]
    [DataContract]
    public class AITPendulumValveData
    {
        [DataMember]
        public string Module { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public float Pressure { get; set; }

        [DataMember]
        public float Position { get; set; }

        [DataMember]
        public bool IsOpen { get; set; }

        [DataMember]
        public float PValue { get; set; }

        [DataMember]
        public float IValue { get; set; }

        [DataMember]
        public float PressureSetPoint { get; set; }

        [DataMember]
        public float PositionSetPoint { get; set; }
    }
}
