/*
 * Holds one Z3 recipe: flags, five-stage cut thicknesses, positions and velocities, Si thicknesses
 * including an original value, flow settings, NCG values and TTV-related values. Each member is a
 * bare auto-property marked for data-contract serialization, so values are stored and returned as
 * set, with no checks or derived results. In place of the valve pairs in Z1 and Z2, Z3 has an
 * NCG_Select and five P1_NCG values.
 */
namespace Torrozo.Core.Common.DeviceData2
{
    using Torrozo.Core.Common.DeviceData;
    using MIDEVO.Framework.Common.CommonData;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Serialization uses the property names as keys in alphabetical order, so renaming or adding a
    /// member changes the stored form. An absent entry leaves the default, since no member is
    /// required.
    /// </summary>
    [DataContract, Serializable]
    public class AITRecipe_Z3Data : NotifiableItem, IDeviceData
    {
        [DataMember]
        public string Module { get; set; }

        [DataMember]
        public bool DoDO_R_Z3_Inner_Nozzle_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z3_Outer_Nozzle_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z3_WheelContant_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z3_Before_TTV_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z3_Finished_TTV_Use { get; set; }
        [DataMember]
        public bool DoDO_R_Z3_ChurkTable_FRWD_Set { get; set; }
        [DataMember]
        public double AoAO_R_Z3_R_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P1_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P2_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P3_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P4_Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P5_Cut_Thickness { get; set; }
        /// <summary>
        /// Only Z3 has an original Si thickness alongside Si_P1 to Si_P5, and no arithmetic between
        /// them happens in this class.
        /// </summary>
        [DataMember]
        public double AoAO_R_Z3_Si_Original_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Si_P1Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Si_P2Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Si_P3Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Si_P4Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Si_P5Cut_Thickness { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Air_Cut_Pos { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P1_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P2_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P3_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P4_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P5_Cut_POS { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P1_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P2_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P3_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P4_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P5_Cut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P1_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P2_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P3_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P4_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P5_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Sparkout_ChurkTable_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_EscapeCut_VEL { get; set; }
        [DataMember]
        public double AoAO_R_Z3_SparkOut_CT_Cycles { get; set; }
        [DataMember]
        public double AoAO_R_Z3_EscapeCut_Distance { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Inner_Nozzle_Flow_Set { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Outer_Nozzle_Flow_Set { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Wheel_Flow_Set { get; set; }
        /// <summary>
        /// Stored as a double with no range check, so any number is accepted.
        /// </summary>
        [DataMember]
        public double AoAO_R_Z3_NCG_Select { get; set; }
        /// <summary>
        /// All five NCG members sit under P1 rather than one per stage like the groups above. Each
        /// is stored independently.
        /// </summary>
        [DataMember]
        public double AoAO_R_Z3_P1_NCG1 { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P1_NCG2 { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P1_NCG3 { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P1_NCG4 { get; set; }
        [DataMember]
        public double AoAO_R_Z3_P1_NCG5 { get; set; }
        [DataMember]
        public double AoAO_R_Z3_Middle_TTV_Set { get; set; }
        /// <summary>
        /// This is the only member without the _R_Z3_ part in its name. It is written ahead of all
        /// AoAO_R_Z3_ members because N sorts before R.
        /// </summary>
        [DataMember]
        public double AoAO_NCG3_TTV_Sampling_Number { get; set; }

        /// <summary>
        /// update
        /// </summary>
        /// <param name="data"></param>
        public void Update(IDeviceData data)
        {
        }
    }
}
