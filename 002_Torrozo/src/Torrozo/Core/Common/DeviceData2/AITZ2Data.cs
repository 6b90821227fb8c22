/*
 * Carries a flat record of one Module string, a long run of boolean flags and a run of double
 * values, each marked as a data member so the whole object can pass through
 * DataContractSerializer. The class derives from NotifiableItem and implements IDeviceData, so it
 * can be handled wherever those types are expected. Every property is an auto-property, so reads
 * and writes only touch a backing field. No member here computes, validates or links one value to
 * another, so callers must keep related values consistent.
 */
using System.Runtime.Serialization;
using System;
using Torrozo.Core.Common.DeviceData;
namespace Torrozo.Core.Common.DeviceData2
{


    /// <summary>
    /// DataContract makes serialization opt-in: only members marked DataMember are written, so a
    /// new property without the attribute is dropped from serialized copies. No Name or Order is
    /// given, so each member's serialized name is its property name and members are emitted
    /// alphabetically rather than in declaration order. Renaming a property therefore breaks
    /// exchange with any peer or stored data that uses the old name, while reordering or inserting
    /// properties here changes nothing else on the wire. Serializable additionally permits
    /// field-based formatters, which capture the compiler-generated backing fields.
    /// </summary>
    [DataContract, Serializable]
    public class AITZ2Data : MIDEVO.Framework.Common.CommonData.NotifiableItem, Torrozo.Core.Common.DeviceData.IDeviceData
    {

        /// <summary>
        /// This is the only reference-typed member, so it starts as null. DataContractSerializer
        /// does not run constructors while reading, so a payload that omits it also leaves it null,
        /// and consumers should expect that.
        /// </summary>
        [DataMember]
        public string Module { get; set; }

        /// <summary>
        /// Boolean members default to false, and a payload that lacks one of them leaves it false.
        /// An absent flag therefore cannot be told apart from one that was sent as false.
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

        [DataMember]
        public bool DiZ_AT_UpPos { get; set; }

        [DataMember]
        public bool DiZ_AT_HomePos { get; set; }

        [DataMember]
        public bool DiZ_AT_DownPos { get; set; }

        [DataMember]
        public bool DiWheel_Excessive_Loss { get; set; }

        [DataMember]
        public bool DiZ_AT_TeacherPos { get; set; }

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
        public bool DiWater_CaseCover_UnClosed_ALARM { get; set; }

        [DataMember]
        public bool DiOrganCoverd_Locked { get; set; }

        [DataMember]
        public bool DiOrganCoverd_Unlocked_Alarm { get; set; }

        [DataMember]
        public bool DiR_Vel_Reached { get; set; }

        [DataMember]
        public bool DiR_Motor_Alarm { get; set; }

        [DataMember]
        public bool DiZ2_Z_Grinding_Cplt { get; set; }

        /// <summary>
        /// The Do-prefixed flags from here on are plain settable booleans, like the Di ones above,
        /// and nothing in this class clears them after they are set. Pairs such as DoZ_ENABLE and
        /// DoZ_DISABLE are independent fields, so both can hold true at the same time unless the
        /// writer prevents it.
        /// </summary>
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
        /// Values such as AiGrind_State and AiZ_ALRM_CODE are doubles too. Any whole-number code
        /// read from them needs an explicit conversion before it is used in a switch or compared as
        /// an enum, and a member absent from a payload reads as 0.0.
        /// </summary>
        [DataMember]
        public double AiGrind_State { get; set; }

        [DataMember]
        public double AiSelfGrind_Sate { get; set; }

        [DataMember]
        public double AiDressing_Sate { get; set; }

        [DataMember]
        public double AiZ_ALRM_CODE { get; set; }

        [DataMember]
        public double AiZ_Motor_SystemCODE { get; set; }

        [DataMember]
        public double AiGrinding_Loss_Get { get; set; }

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
        public double AiInner_Nozzle_Flow_Get { get; set; }

        [DataMember]
        public double AiOuterNozzle_Flow_Get { get; set; }

        [DataMember]
        public double AiWheelCooling_Flow_Get { get; set; }

        [DataMember]
        public double AiTotal_DIW_Pressure { get; set; }

        [DataMember]
        public double AiRRPM { get; set; }

        [DataMember]
        public double AiBalanceCylinderPressureGet { get; set; }

        /// <summary>
        /// These Ao-prefixed values are ordinary doubles with no range checks. Negative numbers,
        /// zero, NaN and infinity are all stored as given, so any limits must be enforced by the
        /// code that writes or consumes them.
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
        public double AoInnerNozzle_Flow_SET { get; set; }

        [DataMember]
        public double AoOuterNozzle_Flow_SET { get; set; }

        [DataMember]
        public double AoWheelCooling_Flow_SET { get; set; }

        [DataMember]
        public double AoZ2_Z_To_Initial_POS_Set { get; set; }

        [DataMember]
        public double AoZ2_Z_To_Initial_VEL_Set { get; set; }

        [DataMember]
        public double AoZ2_Z_Hight_Measure_Hight { get; set; }

        [DataMember]
        public double AoZ2_Z_To_AirCut_VEL_Set { get; set; }

        [DataMember]
        public double AoZ2_Max_Loss_Permit_Set { get; set; }

        /// <summary>
        /// These booleans are declared after the double values but take their alphabetical place in
        /// serialized output. Each DiZ2 flag here and its DoZ2 counterpart below are separate
        /// fields, and nothing in this class copies one into the other.
        /// </summary>
        [DataMember]
        public bool DiZ2_InnerNozzle_OnValve_Started { get; set; }

        [DataMember]
        public bool DiZ2_InnerNozzle_OffValve_Started { get; set; }

        [DataMember]
        public bool DiZ2_OuterNozzle_OnValve_Started { get; set; }

        [DataMember]
        public bool DiZ2_OuterNozzle_OffValve_Started { get; set; }

        [DataMember]
        public bool DiZ2_WheelNozzle_OnValve_Started { get; set; }

        [DataMember]
        public bool DiZ2_WheelNozzle_OffValve_Started { get; set; }

        [DataMember]
        public bool DoZ2_InnerNozzle_OnValve { get; set; }

        [DataMember]
        public bool DoZ2_InnerNozzle_OffValve { get; set; }

        [DataMember]
        public bool DoZ2_Outer_Nozzle_OnValve { get; set; }

        [DataMember]
        public bool DoZ2_Outer_Nozzle_OffValve { get; set; }

        [DataMember]
        public bool DoZ2_Wheel_Nozzle_OnValve { get; set; }

        [DataMember]
        public bool DoZ2_Wheel_Nozzle_OffValve { get; set; }

        /// <summary>
        /// The fifteen TTV values form five groups of Max, Min and AVG. The class neither derives
        /// AVG from the other two nor checks that Min is no greater than AVG and AVG no greater
        /// than Max. For example, Max 5.0, Min 7.0 and AVG 0 are stored unchanged.
        /// </summary>
        [DataMember]
        public double AiTTV_Point1_Max_GET { get; set; }

        [DataMember]
        public double AiTTV_Point1_Min_GET { get; set; }

        [DataMember]
        public double AiTTV_Point1_AVG_GET { get; set; }

        [DataMember]
        public double AiTTV_Point2_Max_GET { get; set; }

        [DataMember]
        public double AiTTV_Point2_Min_GET { get; set; }

        [DataMember]
        public double AiTTV_Point2_AVG_GET { get; set; }

        [DataMember]
        public double AiTTV_Point3_Max_GET { get; set; }

        [DataMember]
        public double AiTTV_Point3_Min_GET { get; set; }

        [DataMember]
        public double AiTTV_Point3_AVG_GET { get; set; }

        [DataMember]
        public double AiTTV_Point4_Max_GET { get; set; }

        [DataMember]
        public double AiTTV_Point4_Min_GET { get; set; }

        [DataMember]
        public double AiTTV_Point4_AVG_GET { get; set; }

        [DataMember]
        public double AiTTV_Point5_Max_GET { get; set; }

        [DataMember]
        public double AiTTV_Point5_Min_GET { get; set; }

        [DataMember]
        public double AiTTV_Point5_AVG_GET { get; set; }

        /// <summary>
        /// These last two doubles stand alone rather than in point groups. Like every other double
        /// here they default to 0, and they are serialized under their exact property names.
        /// </summary>
        [DataMember]
        public double AiTTV_S_PosGet { get; set; }

        [DataMember]
        public double AiTTV_D_PosGet { get; set; }

        public void Update(IDeviceData data)
        {
        }

    }
}
