/*
 * Carries values for a module whose members are grouped by a Z or R after their prefix, plus
 * recipe, cover, water-level and nozzle entries, held as bools prefixed Di and Do and doubles
 * prefixed Ai and Ao. All properties are [DataMember] auto-properties under a [DataContract] with
 * no Name or Order, so each is serialized under its own property name in alphabetical rather than
 * declaration order. The setters hold no logic, so values are stored as given, with no range
 * checks and no link between related flags. Update is its one method and is there to fulfil
 * IDeviceData.
 */
using System;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;
using Torrozo.Core.Common.DeviceData;
namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Renaming any property changes its contract key. Data written under the old name is then
    /// skipped on read, and the property stays at its default.
    /// </summary>
    [Serializable, DataContract]
    public class AITZ1Data : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// This is the only string member. It starts null and is never validated.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        /// <summary>
        /// Z-prefixed inputs start false, and a deserialized instance sets each one from the
        /// payload on its own. As a result, DiZ_ENABLED and DiZ_DISABLED, or DiZ_DIR_FRWD and
        /// DiZ_DIR_BKWD, may both be true.
        /// </summary>
        [DataMember]
        public bool DiZ_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiZ_CPLT { get; set; }
        [DataMember]
        public bool DiZ_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiZ_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiZ_DISABLED { get; set; }
        [DataMember]
        public bool DiZ_ENABLED { get; set; }
        [DataMember]
        public bool DiZ_MOVING { get; set; }
        [DataMember]
        public bool DiZ_motor_ALM { get; set; }
        /// <summary>
        /// The position flags (Up, Home, Down, Teach, WheelChange, Init, Altimetry) are separate
        /// bools rather than one value. More than one can be set at once, and callers must decide
        /// which one takes precedence.
        /// </summary>
        [DataMember]
        public bool DiZ_AT_UpPos { get; set; }
        [DataMember]
        public bool DiZ_AT_HomePos { get; set; }
        [DataMember]
        public bool DiZ_AT_DownPos { get; set; }
        [DataMember]
        public bool DiWheel_Excessive_Loss { get; set; }
        [DataMember]
        public bool DiZ_AT_TeachPos { get; set; }
        [DataMember]
        public bool DiZ_AT_WheelChange_POS { get; set; }
        [DataMember]
        public bool DiZ_SelfGrind_Cplt { get; set; }
        [DataMember]
        public bool DiZ_Dressing_Cplt { get; set; }
        [DataMember]
        public bool DiUpDate_Recipe_Complete { get; set; }
        [DataMember]
        public bool DiZ_AT_Init_Pos { get; set; }
        [DataMember]
        public bool DiZ_AT_Altimetry_POS { get; set; }
        /// <summary>
        /// The R group repeats the Z motion pattern with its own flags. DiR_Endisabled is a
        /// different member from DiR_Disabled and must be matched by its exact name.
        /// </summary>
        [DataMember]
        public bool DiR_VEL_BKWD { get; set; }
        [DataMember]
        public bool DiR_VEL_FRWD { get; set; }
        [DataMember]
        public bool DiR_Stop { get; set; }
        [DataMember]
        public bool DiR_Disabled { get; set; }
        [DataMember]
        public bool DiR_Endisabled { get; set; }
        [DataMember]
        public bool DiR_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiR_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiR_Moving { get; set; }
        [DataMember]
        public bool DiSpindle_Motor_Flowlimit_ALM { get; set; }
        [DataMember]
        public bool DiWheelCooling_FlowLow_ALM { get; set; }
        [DataMember]
        public bool DiWaterCase_WaterLevel_Alarm { get; set; }
        [DataMember]
        public bool DiWaterCase_Cover1_OpenPos { get; set; }
        [DataMember]
        public bool DiWaterCase_Cover2_OpenPos { get; set; }
        [DataMember]
        public bool DiSpindle_Cover_OpenPos { get; set; }
        [DataMember]
        public bool DiOrgan_Cover_LockedPos { get; set; }
        [DataMember]
        public bool Dirunning_Cover_Sensor_Alarm { get; set; }
        [DataMember]
        public bool DiSpindle_WaterLevel_ALM { get; set; }
        [DataMember]
        public bool DiSpindle_WaterLevel_Sensor { get; set; }
        [DataMember]
        public bool DiWater_CaseCover_Close_POS { get; set; }
        [DataMember]
        public bool DiWater_CaseCover_Unclosed_ALARM { get; set; }
        [DataMember]
        public bool DiOrganCoverd_Locked { get; set; }
        [DataMember]
        public bool DiOrganCoverd_Unlocked_Alarm { get; set; }
        [DataMember]
        public bool DiR_Vel_Reached { get; set; }
        [DataMember]
        public bool DiR_Motor_Alarm { get; set; }
        [DataMember]
        public bool DiZ1_Z_Grinding_Cplt { get; set; }
        [DataMember]
        public bool DiZ1_RS485_SYS_Alarm { get; set; }
        /// <summary>
        /// The Do-prefixed commands begin here. They are stored independently of the Di flags whose
        /// names they echo.
        /// </summary>
        [DataMember]
        public bool DoZ1_Z_Grind_IPG_Use { get; set; }
        [DataMember]
        public bool DoZ1_RS485_SYS_Retest { get; set; }
        [DataMember]
        public bool DoZ_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoZ_Grind_Start { get; set; }
        [DataMember]
        public bool DoZ_SelfGrind_Start { get; set; }
        [DataMember]
        public bool DoZ_Dressing_Start { get; set; }
        [DataMember]
        public bool DoZ_WheelChange_Start { get; set; }
        [DataMember]
        public bool DoZ_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoZ_DISABLE { get; set; }
        [DataMember]
        public bool DoZ_ENABLE { get; set; }
        [DataMember]
        public bool DoZ_HOME_START { get; set; }
        [DataMember]
        public bool DoZ_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoZ_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoZ_STOP { get; set; }
        [DataMember]
        public bool DoZ_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoZ_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoZ_To_Initial_POS { get; set; }
        /// <summary>
        /// DoUpDate_Recipe shares a name stem with DiUpDate_Recipe_Complete, and DoRecipe_Continue
        /// pairs with DoRecipe_NOT_Continue. Even so, the class neither clears one when the other
        /// is set nor ties a command to its completion flag.
        /// </summary>
        [DataMember]
        public bool DoUpDate_Recipe { get; set; }
        [DataMember]
        public bool DoZ_TO_Altimetry_POS { get; set; }
        [DataMember]
        public bool DoRecipe_Continue { get; set; }
        [DataMember]
        public bool DoRecipe_NOT_Continue { get; set; }
        [DataMember]
        public bool DoR_Home_Start { get; set; }
        [DataMember]
        public bool DoR_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoR_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoR_RUN { get; set; }
        [DataMember]
        public bool DoR_Stop { get; set; }
        [DataMember]
        public bool DoR_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoR_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoR_Enable { get; set; }
        [DataMember]
        public bool DoR_Disable { get; set; }
        /// <summary>
        /// AiSelfGrind_Sate and AiDressing_Sate are keyed exactly as spelled, so a payload or
        /// binding must use the same letters.
        /// </summary>
        [DataMember]
        public double AiGrind_State { get; set; }
        [DataMember]
        public double AiSelfGrind_Sate { get; set; }
        [DataMember]
        public double AiDressing_Sate { get; set; }
        /// <summary>
        /// Codes are held as double like every Ai value. Whole numbers up to 2^53 round-trip
        /// exactly; for example, a code of 407 reads back as 407.0.
        /// </summary>
        [DataMember]
        public double AiZ_ALRM_CODE { get; set; }
        [DataMember]
        public double AiZ_Motor_SystemCODE { get; set; }
        [DataMember]
        public double AiZ_POS { get; set; }
        [DataMember]
        public double AiZ_TRQ { get; set; }
        [DataMember]
        public double AiZ_VEL { get; set; }
        [DataMember]
        public double AiR_VEL { get; set; }
        [DataMember]
        public double AiR_ARROR_Code { get; set; }
        [DataMember]
        public double AiR_output_Current { get; set; }
        [DataMember]
        public double AiGrinding_Loss_Get { get; set; }
        [DataMember]
        public double AiInner_Nozzle_Flow_Get { get; set; }
        [DataMember]
        public double AiOuter_Nozzle_Flow_Get { get; set; }
        [DataMember]
        public double AiWheelCooling_Flow_Get { get; set; }
        [DataMember]
        public double AiTotal_DIW_Pressure { get; set; }
        [DataMember]
        public double AiRRPM { get; set; }
        [DataMember]
        public double AiBalanceCylinderPressureGet { get; set; }
        /// <summary>
        /// The Ao setpoints accept any double, including a negative value, NaN or infinity, with no
        /// unit or limit applied here.
        /// </summary>
        [DataMember]
        public double AoZ_ACC_SET { get; set; }
        [DataMember]
        public double AoZ_DEC_SET { get; set; }
        [DataMember]
        public double AoZ_POS_SET { get; set; }
        [DataMember]
        public double AoZ_VEL_SET { get; set; }
        [DataMember]
        public double AoZ_JOG_DISTANCE { get; set; }
        [DataMember]
        public double AoR_VEL_SET { get; set; }
        [DataMember]
        public double AoInner_Nozzle_Flow_SET { get; set; }
        [DataMember]
        public double AoOuter_Nozzle_Flow_SET { get; set; }
        [DataMember]
        public double AoWheelCooling_Flow_SET { get; set; }
        /// <summary>
        /// AoZ1_Max_Loss_Permit_Set is stored independently of AiGrinding_Loss_Get, and no
        /// comparison between the two happens in this class.
        /// </summary>
        [DataMember]
        public double AoZ1_Z_To_Initial_POS_Set { get; set; }
        [DataMember]
        public double AoZ1_Z_To_Initial_VEL_Set { get; set; }
        [DataMember]
        public double AoZ1_Z_Hight_Measure_Hight { get; set; }
        [DataMember]
        public double AoZ1_Z_To_AirCut_VEL_Set { get; set; }
        [DataMember]
        public double AoZ1_Max_Loss_Permit_Set { get; set; }
        /// <summary>
        /// These nozzle bools are declared after the analog members, but they serialize in their
        /// alphabetical place among all members. Moving them in the file therefore changes nothing
        /// on the wire.
        /// </summary>
        [DataMember]
        public bool DiZ1_InnerNozzle_OnValve_Started { get; set; }
        [DataMember]
        public bool DiZ1_InnerNozzle_OffValve_Started { get; set; }
        [DataMember]
        public bool DiZ1_OuterNozzle_OnValve_Started { get; set; }
        [DataMember]
        public bool DiZ1_OuterNozzle_OffValve_Started { get; set; }
        [DataMember]
        public bool DiZ1_WheelNozzle_OnValve_Started { get; set; }
        [DataMember]
        public bool DiZ1_WheelNozzle_OffValve_Started { get; set; }
        /// <summary>
        /// Each nozzle has an OnValve and an OffValve command as two separate bools, and nothing
        /// here stops both from being true.
        /// </summary>
        [DataMember]
        public bool DoZ1_InnerNozzle_OnValve { get; set; }
        [DataMember]
        public bool DoZ1_InnerNozzle_OffValve { get; set; }
        [DataMember]
        public bool DoZ1_Outer_Nozzle_OnValve { get; set; }
        [DataMember]
        public bool DoZ1_Outer_Nozzle_OffValve { get; set; }
        [DataMember]
        public bool DoZ1_Wheel_Nozzle_OnValve { get; set; }
        [DataMember]
        public bool DoZ1_Wheel_Nozzle_OffValve { get; set; }
        public void Update(IDeviceData data)
        {
        }
    }
}
