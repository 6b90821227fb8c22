/*
 * Holds one Z2 recipe: flags, five-stage cut thicknesses, positions and velocities, Si
 * thicknesses, flow and valve settings, and TTV-related values. Each member is a plain
 * auto-property serialized by data contract, and nothing here checks ranges or ties one value to
 * another. Compared with the Z1 class, it adds the Before and Finished TTV flags, Si_P1 to Si_P5
 * thicknesses, Middle_TTV_Set and a sampling number. It has no Const_ or LimSet members. With no
 * Order set, members are written in alphabetical order of their names.
 */
namespace Torrozo.Core.Common.DeviceData2
{
    using Torrozo.Core.Common.DeviceData;
    using MIDEVO.Framework.Common.CommonData;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Only DataMember properties are serialized, each under its own property name, so renaming one
    /// breaks loading of older data. None is required, so a missing entry leaves false, 0.0 or
    /// null.
    /// </summary>
    [DataContract, Serializable]
    public class AITRecipe_Z2Data : NotifiableItem, IDeviceData
    {
        [DataMember]
        public string Module { get; set; }
        [DataMember]
        public bool DoDO_R_Z2_Inner_Nozzle_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z2_Outer_Nozzle_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z2_WheelContant_Use { get; set; }
        /// <summary>
        /// The Before and Finished TTV flags are independent bools, and nothing here stops both
        /// from being true or both false.
        /// </summary>
        [DataMember]
        public bool DoDO_R_Z2_Before_TTV_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z2_Finished_TTV_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z2_ChurkTable_FRWD_Set { get; set; }
        [DataMember]
        public double AoAO_R_Z2_R_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P1_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P2_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P3_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P4_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P5_Cut_Thickness { get; set; }
        /// <summary>
        /// Si_P1 to Si_P5 run parallel to P1 to P5 Cut_Thickness, one pair per stage. This class
        /// neither derives one from the other nor compares them.
        /// </summary>
        [DataMember]
        public double AoAO_R_Z2_Si_P1Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Si_P2Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Si_P3Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Si_P4Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Si_P5Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Air_Cut_Pos { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P1_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P2_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P3_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P4_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P5_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P1_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P2_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P3_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P4_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P5_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P1_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P2_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P3_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P4_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_P5_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Sparkout_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z2_EscapeCut_VEL { get; set; }
        /// <summary>
        /// Stored as a double like every AoAO_ member, so a fractional value is kept unchanged.
        /// </summary>
        [DataMember]
        public double AoAO_R_Z2_SparkOut_CT_Cycles { get; set; }
        [DataMember]
        public double AoAO_R_Z2_EscapeCut_Distance { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Inner_Nozzle_Flow_Set { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Outer_Nozzle_Flow_Set { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Wheel_Flow_Set { get; set; }
        /// <summary>
        /// The class puts no range on this value, so 0, a negative or a fraction is stored as
        /// given.
        /// </summary>
        [DataMember]
        public double AoAO_R_Z2_IPG_Use_Select { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Wafer_IPG_P1Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z2_CT_IPG_P1Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Wafer_IPG_P2Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z2_CT_IPG_P2Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Wafer_IPG_P3Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z2_CT_IPG_P3Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Wafer_IPG_P4Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z2_CT_IPG_P4Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Wafer_IPG_P5Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z2_CT_IPG_P5Cut_Valve { get; set; }
        [DataMember]
        public double AoAO_R_Z2_Middle_TTV_Set { get; set; }
        /// <summary>
        /// This is the only member whose name lacks the _R_Z2_ part. Because N sorts before R, it
        /// is written ahead of every AoAO_R_Z2_ member.
        /// </summary>
        [DataMember]
        public double AoAO_NCG1_TTV_Sampling_Number { get; set; }

        /// <summary>
        /// update
        /// </summary>
        /// <param name="data"></param>
        public void Update(IDeviceData data)
        {
        }
    }
}
