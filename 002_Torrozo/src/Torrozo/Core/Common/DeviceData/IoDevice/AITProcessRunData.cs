/*
 * Carries one process run across the data contract: its identity, module, recipe and wafer, its
 * start and end, its totals for each gas, and the heater energy.
 */
using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData.IoDevice
{
    /// <summary>
    /// The gas and energy totals of one process run, as the UI lists them.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITProcessRunData
    {
        /// <summary>
        /// Only members marked DataMember are serialized by the data contract, so a new field needs
        /// the attribute to reach the other side.
        /// </summary>
        [DataMember]
        public Guid Uid { get; set; }
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public string Module { get; set; }
        [DataMember]
        public string RecipeName { get; set; }
        [DataMember]
        public string WaferId { get; set; }
        [DataMember]
        public DateTime ProcessBegin { get; set; }
        /// <summary>
        /// Nullable, unlike ProcessBegin, so a record can be sent without an end time.
        /// </summary>
        [DataMember]
        public DateTime? ProcessEnd { get; set; }
        [DataMember]
        public double H2 { get; set; }
        [DataMember]
        public double Ar { get; set; }
        [DataMember]
        public double PN2 { get; set; }
        [DataMember]
        public double HCL { get; set; }
        [DataMember]
        public double SiH4 { get; set; }
        [DataMember]
        public double C2H4 { get; set; }
        [DataMember]
        public double TCS { get; set; }
        [DataMember]
        public double TMA { get; set; }
        [DataMember]
        public double HeaterPowerConsumption { get; set; }
    }
}
