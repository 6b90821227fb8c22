/*
 * Serializable snapshot of one device identified by DeviceName and Module: an on flag, output
 * voltage as an integer, and positive current, negative current and leak as doubles. Every
 * property is a DataMember, so all of them travel in data-contract serialization.
 */
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;

namespace MIDEVO.Framework.Common.CommonData.DeviceData
{
    [Serializable]
    [DataContract]
    public class AITHVData
    {
        [DataMember]
        public string DeviceName { get; set; }
        [DataMember]
        public string Module { get; set; }
        [DataMember]
        public bool IsOn { get; set; }
        [DataMember]
        public int OutputVoltage { get; set; }
        [DataMember]
        public double PositiveOutputCurrent { get; set; }
        [DataMember]
        public double NegativeOutputCurrent { get; set; }
        [DataMember]
        public double Leak { get; set; }
    }
}
