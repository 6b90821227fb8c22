/*
 * Holds one Z1 recipe as a plain data object: a Module string, on/off flags, and numeric settings
 * for five cut stages, flows and valves. Each member is a bare auto-property marked for
 * data-contract serialization. The class therefore does no validation, conversion or linking
 * between values, and each value is stored and returned exactly as set. No member gives an Order,
 * so the data-contract serializer writes them alphabetically by name: every AoAO_ member first,
 * then the DoDO_ members, then Module.
 */
namespace Torrozo.Core.Common.DeviceData2
{
    using Torrozo.Core.Common.DeviceData;
    using MIDEVO.Framework.Common.CommonData;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Only members tagged DataMember take part in data-contract serialization. No Name is given,
    /// so each property name is its stored key, and renaming a property stops data saved under the
    /// old name from loading into it. No member is marked required, so an entry missing from the
    /// input leaves that member at its default: false, 0.0 or null.
    /// </summary>
    [DataContract, Serializable]
    public class AITRecipe_Z1Data : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Null until assigned, and nothing in this class reads it.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        [DataMember]
        public bool DoDO_R_Z1_Inner_Nozzle_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z1_Outer_Nozzle_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z1_WheelContant_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z1_ChurkTable_FRWD_SET { get; set; }

        [DataMember]
        public double AoAO_R_Z1_R_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Const_Remmain_Thickness { get; set; }
        /// <summary>
        /// P1 to P5 are five parallel stages. Each stage number appears once in each of the
        /// Cut_Thickness, Cut_POS, Cut_VEL and ChurkTable_VEL groups, so a stage's values are
        /// spread across four groups rather than kept together.
        /// </summary>
        [DataMember]
        public double AoAO_R_Z1_P1_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P2_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P3_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P4_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P5_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Air_Cut_Pos { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Const_Removal_Pos { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P1_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P2_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P3_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P4_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P5_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Const_Removal_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P1_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P2_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P3_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P4_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P5_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Const_Remove_ChurkTable_VE { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P1_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P2_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P3_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P4_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_P5_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Sparkout_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z1_EscapeCut_VEL { get; set; }
        /// <summary>
        /// Stored as a double like every AoAO_ member, so a value such as 2.5 is kept as 2.5 with
        /// no rounding to a whole number.
        /// </summary>
        [DataMember]
        public double AoAO_R_Z1_SparkOut_CT_Cycles { get; set; }
        [DataMember]
        public double AoAO_R_Z1_EscapeCut_Distance { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Inner_Nozzle_Flow_Set { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Outer_Nozzle_Flow_Set { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Wheel_Flow_Set { get; set; }
        /// <summary>
        /// Each LimSet member sits beside the Flow_Set of the same name (Inner, Outer, Wheel), but
        /// this class does not compare a set value with its LimSet.
        /// </summary>
        [DataMember]
        public double AoAO_R_Z1_Inner_Nozzle_Flow_LimSet { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Outer_Nozzle_Flow_LimSet { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Wheel_Flow_LimSet { get; set; }
        [DataMember]
        public double AoAO_R_Z1_IPG_Use_Select { get; set; }
        /// <summary>
        /// The Wafer and CT valve members alternate for P1 through P5, giving ten values in five
        /// pairs.
        /// </summary>
        [DataMember]
        public double AoAO_R_Z1_Wafer_IPG_P1Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z1_CT_IPG_P1Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Wafer_IPG_P2Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z1_CT_IPG_P2Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Wafer_IPG_P3Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z1_CT_IPG_P3Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Wafer_IPG_P4Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z1_CT_IPG_P4Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z1_Wafer_IPG_P5Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z1_CT_IPG_P5Cut_Valve { get; set; }

        /// <summary>
        /// update
        /// </summary>
        /// <param name="data"></param>
        public void Update(IDeviceData data)
        {
        }
    }
}
