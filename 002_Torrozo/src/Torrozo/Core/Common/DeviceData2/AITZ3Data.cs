/*
 * Holds one snapshot of a device's values as plain properties: a Module string, bool flags
 * prefixed Di and Do, and double values prefixed Ai and Ao, grouped by Z, R, nozzle valve and TTV
 * names. Every property is an auto-property, so its setter only stores the value and runs no
 * check, conversion or call into the NotifiableItem base. The type is marked both DataContract and
 * Serializable, so it can be carried by either serializer. Code that fills or reads an instance
 * sees only what was last assigned, and there is no required order of calls.
 */
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Under DataContractSerializer only the DataMember-marked properties below are written, and
    /// each one uses its property name as its element name. Renaming a property therefore changes
    /// the serialized form for every peer that exchanges this type. No member sets Order, so
    /// members are written in alphabetical order rather than in the order they appear in this file.
    /// No member sets IsRequired, so a missing element is accepted and the property keeps its
    /// default.
    /// </summary>
    [DataContract]
    [Serializable]
    public class AITZ3Data : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Module is the only reference-typed member; if it is never assigned or is absent from the
        /// serialized data, it stays null. Readers must handle that case.
        /// </summary>
        [DataMember]
        public string Module { get; set; }

        /// <summary>
        /// Pairs such as DiZ_DIR_BKWD and DiZ_DIR_FRWD, or DiZ_ENABLED and DiZ_DISABLED, are
        /// independent bools. Nothing here keeps them mutually exclusive, so both can be true or
        /// both false at once.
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


        /// <summary>
        /// The R flags follow the same pattern as the Z flags above, and the class likewise does
        /// not check them against each other. For example, DiR_Disabled and DiR_Endisabled are
        /// stored separately and never reconciled.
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
        public bool DiWater_CaseCover_UnClosed_ALARM { get; set; }
        [DataMember]
        public bool DiOrganCoverd_Locked { get; set; }
        [DataMember]
        public bool DiOrganCoverd_Unlocked_Alarm { get; set; }
        [DataMember]
        public bool DiR_Vel_Reached { get; set; }
        [DataMember]
        public bool DiR_Motor_Alarm { get; set; }

        /// <summary>
        /// DiZ3_Z_Grinding_Cplt keeps its Z3 spelling in the serialized name, so it must be matched
        /// exactly by any code that reads the data by name.
        /// </summary>
        [DataMember]
        public bool DiZ3_Z_Grinding_Cplt { get; set; }

        /// <summary>
        /// The Do flags are stored exactly like the Di flags. Setting one here only changes this
        /// object; it triggers no action from within the class.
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


        /// <summary>
        /// DoR_Disable and DoR_Endisable are separate setters with no coupling, so assigning one
        /// leaves the other unchanged.
        /// </summary>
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
        public bool DoR_Disable { get; set; }
        [DataMember]
        public bool DoR_Endisable { get; set; }
        /// <summary>
        /// The Ai and Ao values are doubles with no range check. A code-like value such as
        /// AiZ_ALRM_CODE is held as a double, so a reader comparing it to an integer must convert
        /// it. A never-set value reads 0.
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
        public double AiZ_POS { get; set; }
        [DataMember]
        public double AiZ_TRQ { get; set; }
        [DataMember]
        public double AiZ_VEL { get; set; }



        /// <summary>
        /// AiR_VEL and AiRRPM are two separate stored values; the class does not derive or sync one
        /// from the other.
        /// </summary>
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
        /// The Ao set-point values are kept exactly as assigned. Negative, zero or NaN values pass
        /// through unchanged, so any limits must be enforced by the code that writes them.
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
        [DataMember]
        public double AoZ3_Z_To_Initial_POS_Set { get; set; }
        [DataMember]
        public double AoZ3_Z_To_Initial_VEL_Set { get; set; }
        [DataMember]
        public double AoZ3_Z_Hight_Measure_Hight { get; set; }
        [DataMember]
        public double AoZ3_Z_To_AirCut_VEL_Set { get; set; }

        /// <summary>
        /// AoZ3_Max_Loss_Permit_Set is not compared here against AIGrinding_Loss_Get or
        /// DiWheel_Excessive_Loss. Any such relation lies outside this class.
        /// </summary>
        [DataMember]
        public double AoZ3_Max_Loss_Permit_Set { get; set; }

        /// <summary>
        /// Each nozzle has one bool for On and one for Off rather than a single state. A reader
        /// must look at both: true and false means one state, false and true the other, and the
        /// remaining combinations are also storable.
        /// </summary>
        [DataMember]
        public bool DiZ3_InnerNozzle_OnValve { get; set; }
        [DataMember]
        public bool DiZ3_InnerNozzle_OffValve { get; set; }
        [DataMember]
        public bool DiZ3_Outer_Nozzle_OnValve { get; set; }
        [DataMember]
        public bool DiZ3_Outer_Nozzle_OffValve { get; set; }
        [DataMember]
        public bool DiZ3_Wheel_Nozzle_OnValve { get; set; }
        [DataMember]
        public bool DiZ3_Wheel_Nozzle_OffValve { get; set; }

        /// <summary>
        /// These Do valve flags mirror the Di valve flags above, but no code here copies one set
        /// into the other.
        /// </summary>
        [DataMember]
        public bool DoZ3_InnerNozzle_OnValve { get; set; }
        [DataMember]
        public bool DoZ3_InnerNozzle_OffValve { get; set; }
        [DataMember]
        public bool DoZ3_Outer_Nozzle_OnValve { get; set; }
        [DataMember]
        public bool DoZ3_Outer_Nozzle_OffValve { get; set; }
        [DataMember]
        public bool DoZ3_Wheel_Nozzle_OnValve { get; set; }
        [DataMember]
        public bool DoZ3_Wheel_Nozzle_OffValve { get; set; }
        /// <summary>
        /// Each of the five TTV points carries Max, Min and AVG values as separate doubles. Nothing
        /// enforces Min less than or equal to AVG less than or equal to Max; for example, Min 5,
        /// AVG 3, Max 4 is stored as given.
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
        /// AiTTV_S_PosGet and AiTTV_D_PosGet are separate from the per-point values above. Note
        /// that AIGrinding_Loss_Get uses an uppercase AI in its serialized name, unlike the other
        /// Ai members.
        /// </summary>
        [DataMember]
        public double AiTTV_S_PosGet { get; set; }
        [DataMember]
        public double AIGrinding_Loss_Get { get; set; }
        [DataMember]
        public double AiTTV_D_PosGet { get; set; }
        public void Update(IDeviceData data)
        {

        }
    }
}
