/*
 * Holds one snapshot of named values for the ST unit, its R and NZ axes, its valves and its CUP
 * and Nozzle moves, as public properties that a serializer can move as a unit. Like AITRDData, it
 * is marked [Serializable] and [DataContract] with every property a [DataMember], so both
 * serialization routes carry the same values. Names starting Di or Do are bool, and names starting
 * Ai or Ao are double. The Ao block also holds _Teach positions and velocities and a SWP count.
 * All properties are plain auto-properties, so nothing in the class checks ranges or links one
 * value to another.
 */
using System;
using System.Runtime.Serialization;
using Torrozo.Core.RT.SCCore;
using MIDEVO.Framework.Common.CommonData;
using Torrozo.Core.Common;
using MIDEVO.Framework.Common.Equipment;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// The contract has no explicit Name or Namespace, so both come from the class name and its CLR
    /// namespace. Renaming or moving the class changes the contract, and it no longer matches data
    /// written under the old one.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITSTData : NotifiableItem, IDeviceData
    {
 
        #region QT

        /// <summary>
        /// Starts as null and is never checked here, so readers must allow for null or empty.
        /// </summary>
        [DataMember]
        public string Module { get; set; }

        /// <summary>
        /// Alarm flags start false, so a new or partly deserialized instance reports no alarm; a
        /// member missing from the payload and a cleared alarm cannot be told apart.
        /// </summary>
        [DataMember]
        public bool DiST_Atomizing_N2_Flow_ALRM { get; set; }
        [DataMember]
        public bool DiST_Ionizer_N2_Flow_ALRM { get; set; }
        [DataMember]
        public bool DiST_Atomizing_DIW_Flow_ALRM { get; set; }
        [DataMember]
        public bool DiST_Up_DIW_Flow_ALRM { get; set; }
        [DataMember]
        public bool DiST_Back_DIW_Flow_ALRM { get; set; }
        [DataMember]
        public bool DiST_R_Home_Sensor { get; set; }
        [DataMember]
        public bool DiST_NZ_Home_Sensor { get; set; }
        [DataMember]
        public bool DiST_NZ_AT_UpPOS { get; set; }
        [DataMember]
        public bool DiST_NZ_AT_DownPOS { get; set; }
        [DataMember]
        public bool DiST_CUP_AT_UpPOS { get; set; }
        [DataMember]
        public bool DiST_CUP_AT_DownPOS { get; set; }
        [DataMember]
        public bool DiST_Chamber_Full_ALRM { get; set; }
        /// <summary>
        /// Numbered sensors are separate flags with no combined property; a test such as all slope
        /// sensors true has to be built by the reader.
        /// </summary>
        [DataMember]
        public bool DiST_Wafer_Slope_Sensor_1 { get; set; }
        [DataMember]
        public bool DiST_Wafer_Slope_Sensor_2 { get; set; }
        [DataMember]
        public bool DiST_Wafer_Exists { get; set; }
        [DataMember]
        public bool DiST_Clamp_Sensor_1 { get; set; }
        [DataMember]
        public bool DiST_Clamp_Sensor_2 { get; set; }
        [DataMember]
        public bool DiST_Clamp_Sensor_3 { get; set; }
        [DataMember]
        public bool DiST_Left_Window_ALRM { get; set; }
        [DataMember]
        public bool DiST_Front_Window_ALRM { get; set; }
        [DataMember]
        public bool DiST_DIW_Ozone_Flow_ALRM { get; set; }
        [DataMember]
        public bool DiST_Static_Removal_Ion_ALRM { get; set; }
        [DataMember]
        public bool DiST_Static_Removal_Status_ALRM { get; set; }
        [DataMember]
        public bool DiST_Static_Removal_ALRM { get; set; }
        /// <summary>
        /// The R status flags are independent, so DIR_BKWD and DIR_FRWD, or ENABLED and DISABLED,
        /// can both be true together.
        /// </summary>
        [DataMember]
        public bool DiST_R_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiST_R_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiST_R_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiST_R_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiST_R_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiST_R_DISABLED { get; set; }
        [DataMember]
        public bool DiST_R_ENABLED { get; set; }
        [DataMember]
        public bool DiST_R_MOVING { get; set; }
        [DataMember]
        public bool DiST_R_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiST_R_POS_LIMIT { get; set; }
        /// <summary>
        /// NZ repeats the R flag names one for one; the sets share no code, so each is edited on
        /// its own.
        /// </summary>
        [DataMember]
        public bool DiST_NZ_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiST_NZ_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiST_NZ_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiST_NZ_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiST_NZ_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiST_NZ_DISABLED { get; set; }
        [DataMember]
        public bool DiST_NZ_ENABLED { get; set; }
        [DataMember]
        public bool DiST_NZ_MOVING { get; set; }
        [DataMember]
        public bool DiST_NZ_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiST_NZ_POS_LIMIT { get; set; }
        /// <summary>
        /// These five have no R counterpart, so code that treats R and NZ alike by name must leave
        /// them out.
        /// </summary>
        [DataMember]
        public bool DiST_NZ_AT_Work_POS { get; set; }
        [DataMember]
        public bool DiST_NZ_AT_Buffer_POS { get; set; }
        [DataMember]
        public bool DiST_NZ_SWP_CPL { get; set; }
        [DataMember]
        public bool DiST_Ready { get; set; }
        [DataMember]
        public bool DiST_NZ_Finished { get; set; }
        /// <summary>
        /// Each valve has an ON and an OFF bool; setting one never clears its partner, so both must
        /// be read.
        /// </summary>
        [DataMember]
        public bool DoDIW_Ozone_Drain_ValveON { get; set; }
        [DataMember]
        public bool DoDIW_Ozone_Drain_ValveOFF { get; set; }
        [DataMember]
        public bool DoDIW_Ozone_Reclaim_ValveON { get; set; }
        [DataMember]
        public bool DoDIW_Ozone_Reclaim_ValveOFF { get; set; }
        [DataMember]
        public bool DoST_DIW_Ozone_ValveON { get; set; }
        [DataMember]
        public bool DoST_DIW_Ozone_ValveOFF { get; set; }
        [DataMember]
        public bool DoST_Water_ValveON { get; set; }
        [DataMember]
        public bool DoST_Water_ValveOFF { get; set; }
        [DataMember]
        public bool DoST_Up_DIW_ValveON { get; set; }
        [DataMember]
        public bool DoST_Up_DIW_ValveOFF { get; set; }
        [DataMember]
        public bool DoST_Back_DIW_ValveON { get; set; }
        [DataMember]
        public bool DoST_Back_DIW_ValveOFF { get; set; }
        [DataMember]
        public bool DoST_Atomizing_DIW_ValveON { get; set; }
        [DataMember]
        public bool DoST_Atomizing_DIW_ValveOFF { get; set; }
        [DataMember]
        public bool DoST_Lonizer_N2_ValveON { get; set; }
        [DataMember]
        public bool DoST_Lonizer_N2_ValveOFF { get; set; }
        /// <summary>
        /// CUP and Nozzle use one bool per direction, and nothing here stops UP and Down being true
        /// together.
        /// </summary>
        [DataMember]
        public bool DoST_CUP_UP { get; set; }
        [DataMember]
        public bool DoST_CUP_Down { get; set; }
        [DataMember]
        public bool DoST_Nozzle_UP { get; set; }
        [DataMember]
        public bool DoST_Nozzle_Down { get; set; }
        [DataMember]
        public bool DoST_Atomizing_N2_ValveON { get; set; }
        [DataMember]
        public bool DoST_Atomizing_N2_ValveOFF { get; set; }
        /// <summary>
        /// The R command bools are stored values only: setting DoST_R_STOP leaves every other
        /// command unchanged.
        /// </summary>
        [DataMember]
        public bool DoST_R_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoST_R_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoST_R_DISABLE { get; set; }
        [DataMember]
        public bool DoST_R_ENABLE { get; set; }
        [DataMember]
        public bool DoST_R_HOME_START { get; set; }
        [DataMember]
        public bool DoST_R_INIT_START { get; set; }
        [DataMember]
        public bool DoST_R_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoST_R_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoST_R_STOP { get; set; }
        [DataMember]
        public bool DoST_R_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoST_R_JOG_FRWD { get; set; }
        /// <summary>
        /// The NZ commands mirror the R set name for name and are just as independent.
        /// </summary>
        [DataMember]
        public bool DoST_NZ_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoST_NZ_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoST_NZ_DISABLE { get; set; }
        [DataMember]
        public bool DoST_NZ_ENABLE { get; set; }
        [DataMember]
        public bool DoST_NZ_HOME_START { get; set; }
        [DataMember]
        public bool DoST_NZ_INIT_START { get; set; }
        [DataMember]
        public bool DoST_NZ_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoST_NZ_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoST_NZ_STOP { get; set; }
        [DataMember]
        public bool DoST_NZ_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoST_NZ_JOG_FRWD { get; set; }
        /// <summary>
        /// This bool holds no position of its own; the target is the separate double
        /// AoST_NZ_TargetPOS_SET, which is written on its own.
        /// </summary>
        [DataMember]
        public bool DoST_NZ_Move_TO_TargetPOS { get; set; }
        [DataMember]
        public bool DoST_NZ_SWP_START { get; set; }
        [DataMember]
        public bool DoST_Standby { get; set; }
        [DataMember]
        public bool DoST_NZ_Finish { get; set; }
        /// <summary>
        /// Pressures start at 0.0, so an unset reading looks like a real zero.
        /// </summary>
        [DataMember]
        public double AiST_Atomizing_N2_PressureGET { get; set; }
        [DataMember]
        public double AiST_Water_PressureGET { get; set; }
        [DataMember]
        public double AiST_Acid_Bases_EXH_PressureGET { get; set; }
        /// <summary>
        /// Codes are doubles; turning them into integers means choosing how to handle fractions,
        /// NaN or infinity.
        /// </summary>
        [DataMember]
        public double AiST_R_ALRM_CODE { get; set; }
        [DataMember]
        public double AiST_R_ERROR_CODE { get; set; }
        [DataMember]
        public double AiST_R_POS { get; set; }
        [DataMember]
        public double AiST_R_TRQ { get; set; }
        [DataMember]
        public double AiST_R_VEL { get; set; }
        [DataMember]
        public double AiST_NZ_ALRM_CODE { get; set; }
        [DataMember]
        public double AiST_NZ_ERROR_CODE { get; set; }
        [DataMember]
        public double AiST_NZ_POS { get; set; }
        [DataMember]
        public double AiST_NZ_TRQ { get; set; }
        [DataMember]
        public double AiST_NZ_VEL { get; set; }
        /// <summary>
        /// The R set values accept any double, negative numbers and NaN included, with no range
        /// check.
        /// </summary>
        [DataMember]
        public double AoST_R_ACC_SET { get; set; }
        [DataMember]
        public double AoST_R_DEC_SET { get; set; }
        [DataMember]
        public double AoST_R_POS_SET { get; set; }
        [DataMember]
        public double AoST_R_VEL_SET { get; set; }
        [DataMember]
        public double AoST_R_JOG_DISTANCE_SET { get; set; }
        [DataMember]
        public double AoST_NZ_ACC_SET { get; set; }
        [DataMember]
        public double AoST_NZ_DEC_SET { get; set; }
        [DataMember]
        public double AoST_NZ_POS_SET { get; set; }
        [DataMember]
        public double AoST_NZ_VEL_SET { get; set; }
        [DataMember]
        public double AoST_NZ_JOG_DISTANCE_SET { get; set; }
        /// <summary>
        /// The NZ _Teach values pair a POS with a VEL for Work, INIT and Buffer. Each is a separate
        /// double, so writing a position leaves its velocity unchanged.
        /// </summary>
        [DataMember]
        public double AoST_NZ_TargetPOS_SET { get; set; }
        [DataMember]
        public double AoST_NZ_Work_POS_Teach { get; set; }
        [DataMember]
        public double AoST_NZ_Work_VEL_Teach { get; set; }
        [DataMember]
        public double AoST_NZ_INIT_POS_Teach { get; set; }
        [DataMember]
        public double AoST_NZ_INIT_VEL_Teach { get; set; }
        [DataMember]
        public double AoST_NZ_Buffer_POS_Teach { get; set; }
        [DataMember]
        public double AoST_NZ_Buffer_VEL_Teach { get; set; }
        /// <summary>
        /// The count is a double: a value such as 2.5 is stored as given, and rounding to a whole
        /// count is left to the reader.
        /// </summary>
        [DataMember]
        public double AoST_NZ_SWP_Count_SET { get; set; }
        /// <summary>
        /// R has only INIT values here, and its velocity is named AoST_R_INIT_POS_Vel rather than
        /// following the NZ _VEL_Teach pattern. Code that matches names by pattern will miss it.
        /// </summary>
        [DataMember]
        public double AoST_R_INIT_POS_Teach { get; set; }
        [DataMember]
        public double AoST_R_INIT_POS_Vel { get; set; }
        #endregion

        public void Update(IDeviceData data)
        {
        }
    }

}
