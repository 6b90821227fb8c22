using System;
using System.Runtime.Serialization;

namespace MIDEVO.Framework.Common.Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// A concentration analyser's readings: concentration, pressure and temperature.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AIConcentrationData
    {
        [DataMember]
        public double Concentration { get; set; }

        [DataMember]
        public double Pressure { get; set; }

        [DataMember]
        public double Temp { get; set; }
    }
}
