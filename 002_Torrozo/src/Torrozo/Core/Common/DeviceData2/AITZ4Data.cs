/*
 * Stores one module's I/O as a flat set of serializable values and does no processing itself.
 * Booleans sit under Di and Do, and doubles sit under Ai and Ao. Readings and setpoints for the
 * CMP_X, Z4 WaferBrush and Z4 CMP_R axes are in their own regions. Every value member is a public
 * auto-property marked DataMember, so the whole object travels through data-contract serialization
 * as one unit. Callers read and write these properties directly, and there is no call order to
 * follow.
 */
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Formatter-style serializers copy fields rather than properties, and each auto-property's
    /// hidden field takes its name from the property. Renaming any property here therefore breaks
    /// data saved that way.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class AITZ4Data : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// This is the only string member. It starts as null and is accepted as any value,
        /// including null or empty, because no check runs on set.
        /// </summary>
        [DataMember]
        public string Module { get; set; }

        #region Di
        /// <summary>
        /// Each Di member is an independent bool that defaults to false. Paired states such as
        /// Extend_ValveStarted and Retract_ValveStarted are separate properties. Nothing here keeps
        /// exactly one of a pair true, so both can read true or both false at once.
        /// </summary>
        [DataMember]
        public bool DiSpindle_WaterLevel_ALM { get; set; }
        [DataMember]
        public bool DiSpindle_WaterLevel_Sensor { get; set; }
        [DataMember]
        public bool DiWheel_PushingCylinder_Extend_ValveStarted { get; set; }
        [DataMember]
        public bool DiWheel_PushingCylinder_Retract_ValveStarted { get; set; }
        /// <summary>
        /// Nothing ties AT_ExtendPos to AT_RetractPos. For example, true/true and false/false are
        /// both storable, so code reading them must handle every combination.
        /// </summary>
        [DataMember]
        public bool DiWheel_PushingCylinder_AT_ExtendPos { get; set; }
        [DataMember]
        public bool DiWheel_PushingCylinder_AT_RetractPos { get; set; }
        [DataMember]
        public bool DiBrush_PushingCylinder_Extend_ValveStarted { get; set; }
        [DataMember]
        public bool DiBrush_PushingCylinder_Retract_ValveStarted { get; set; }
        [DataMember]
        public bool DiBrush_PushingCylinder_AT_ExtendPos { get; set; }
        [DataMember]
        public bool DiBrush_PushingCylinder_AT_RetractPos { get; set; }
        /// <summary>
        /// The ValveStarted flags use the WaterGaterCylinder names, while the position flags below
        /// use Brush_WaterGaterCylinder. They are four distinct serialized members.
        /// </summary>
        [DataMember]
        public bool DiWaterGaterCylinder_Extend_ValveStarted { get; set; }
        [DataMember]
        public bool DiWaterGaterCylinder_Retract_ValveStarted { get; set; }
        [DataMember]
        public bool DiBrush_WaterGaterCylinder_AT_ExtendPos { get; set; }
        [DataMember]
        public bool DiBrush_WaterGaterCylinder_AT_RetractPos { get; set; }
        [DataMember]
        public bool DiPad_GrindStone_Extend_ValveStarted { get; set; }
        [DataMember]
        public bool DiPad_GrindStone_Retract_ValveStarted { get; set; }
        [DataMember]
        public bool DiPad_GrindStone_ExtendPos { get; set; }
        [DataMember]
        public bool DiPad_GrindStone_RetractPos { get; set; }
        [DataMember]
        public bool DiPad_Brush_Extend_ValveStarted { get; set; }
        [DataMember]
        public bool DiPad_Brush_Retract_ValveStarted { get; set; }
        [DataMember]
        public bool DiPad_Brush_AT_ExtendPos { get; set; }
        [DataMember]
        public bool DiPad_Brush_AT_RetractPos { get; set; }
        [DataMember]
        public bool DiPad_SwingBrush_Extend_ValveStarted { get; set; }
        [DataMember]
        public bool DiPad_SwingBrush_Retract_ValveStarted { get; set; }
        [DataMember]
        public bool DiPad_SwingBrush_AT_ExtendPos { get; set; }
        [DataMember]
        public bool DiPad_SwingBrush_RetractPos { get; set; }
        /// <summary>
        /// On and Off ValveStarted flags are stored separately, and the LowLimit alarm is a third
        /// independent flag. Setting one leaves the others unchanged.
        /// </summary>
        [DataMember]
        public bool DiRotary_Joint_CoolingWater_OnValveStarted { get; set; }
        [DataMember]
        public bool DiRotary_Joint_CoolingWater_OffValveStarted { get; set; }
        [DataMember]
        public bool DiRotary_Joint_CoolingWater_LowLimit_Alarm { get; set; }
        [DataMember]
        public bool DiPadCleaning_Nozzle_Water_OnValveS { get; set; }
        [DataMember]
        public bool DiPadCleaning_Nozzle_Water_OffValve { get; set; }
        [DataMember]
        public bool DiPadCleaning_Nozzle_Waterr_LowLimit_Alarm { get; set; }
        [DataMember]
        public bool DiPadConditoner_CleanWater_Nozzle_OnValveStarted { get; set; }
        [DataMember]
        public bool DiPadConditoner_CleanWater_Nozzle_OffValveStarted { get; set; }
        [DataMember]
        public bool DiPadConditoner_CleanWater_Nozzle_LowLimit_Alarm { get; set; }
        [DataMember]
        public bool DiAtomzing_Nozzle_AirBlow_OnValveStarted { get; set; }
        [DataMember]
        public bool DiAtomzing_Nozzle_AirBlow_OffValveStarted { get; set; }
        [DataMember]
        public bool DiAtomzing_Nozzle_AirBlow_LowLimit_Alarm { get; set; }
        [DataMember]
        public bool DiChuckTable_WaterNozzle_OnValveStarted { get; set; }
        [DataMember]
        public bool DiChuckTable_WaterNozzle_OffValveStarted { get; set; }
        /// <summary>
        /// This WaterBlow alarm is a member separate from the AirBlow alarm above. Each property is
        /// serialized and set on its own.
        /// </summary>
        [DataMember]
        public bool DiAtomzing_Nozzle_WaterBlow_LowLimit_Alarm { get; set; }
        [DataMember]
        public bool DiSlurryA_Return_OnValveStarted { get; set; }
        [DataMember]
        public bool DiSlurryA_Return_OffValveStarted { get; set; }
        [DataMember]
        public bool DiSlurryB_Return_OnValveStarted { get; set; }
        [DataMember]
        public bool DiSlurryB_Return_OffValveStarted { get; set; }
        [DataMember]
        public bool DiBrush_Motor_RPM_Alarm { get; set; }
        [DataMember]
        public bool DiDuct_Box_Pressure_ALARM { get; set; }
        /// <summary>
        /// This member and DiSlurryB_Controling_DeviationAlarm further down are two distinct
        /// properties. Writing one never changes the other.
        /// </summary>
        [DataMember]
        public bool DiSlurryB_Controling_DeviationAlarm0 { get; set; }
        /// <summary>
        /// The CMP_X status flags include ENABLED/DISABLED and DIR_FRWD/DIR_BKWD pairs. Each is a
        /// separate bool, so consistency between a pair is not kept here.
        /// </summary>
        [DataMember]
        public bool DiCMP_X_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiCMP_X_CPLT { get; set; }
        [DataMember]
        public bool DiCMP_X_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiCMP_X_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiCMP_X_DISABLED { get; set; }
        [DataMember]
        public bool DiCMP_X_ENABLED { get; set; }
        [DataMember]
        public bool DiCMP_X_MOVING { get; set; }
        [DataMember]
        public bool DiCMP_X_motor_ALM { get; set; }
        /// <summary>
        /// Each AT_ position flag is independent. Several can be true together, and all can be
        /// false, since no member reads or clears another.
        /// </summary>
        [DataMember]
        public bool DiCMP_X_AT_Left_pos { get; set; }
        [DataMember]
        public bool DiCMP_X_AT_Right_pos { get; set; }
        [DataMember]
        public bool DiCMP_X_AT_Homepos { get; set; }
        [DataMember]
        public bool DiCMP_X_AT_TeachPos { get; set; }
        [DataMember]
        public bool DiCMP_X_AT_InitialPos { get; set; }
        [DataMember]
        public bool DiCMP_X_AT_WaferCMPPos { get; set; }
        [DataMember]
        public bool DiSlurryA_Controling_DeviationAlarm { get; set; }
        [DataMember]
        public bool DiSlurryA_SensorAlarm { get; set; }
        [DataMember]
        public bool DiSlurryB_Controling_DeviationAlarm { get; set; }
        [DataMember]
        public bool DiSlurryB_SensorAlarm { get; set; }
        /// <summary>
        /// These two Z4 position flags extend the CMP_X AT_ set above. They are stored the same
        /// way, as independent bools.
        /// </summary>
        [DataMember]
        public bool DiZ4_CMP_X_AT_PadGrinding_Pos { get; set; }
        [DataMember]
        public bool DiZ4_CMP_X_AT_PadClean_Pos { get; set; }
        [DataMember]
        public bool DiZ4_SlurryA_DIW_OnValveStarted { get; set; }
        [DataMember]
        public bool DiZ4_SlurryA_DIW_OffValveStarted { get; set; }
        [DataMember]
        public bool DiZ4_SlurryB_DIW_OnValveStarted { get; set; }
        [DataMember]
        public bool DiZ4_SlurryB_DIW_OffValveStarted { get; set; }
        [DataMember]
        public bool DiZ4_SlurryB_OnValveStarted { get; set; }
        [DataMember]
        public bool DiZ4_SlurryB_OffValveStarted { get; set; }
        /// <summary>
        /// This Di flag and DoZ4_Brush_WaferBrush_TO_TeachPos in the Do region share a suffix but
        /// are different members with separate values.
        /// </summary>
        [DataMember]
        public bool DiZ4_Brush_WaferBrush_TO_TeachPos { get; set; }
        [DataMember]
        public bool DiZ4_CMP_WaferBrush_VEL_Reached { get; set; }
        [DataMember]
        public bool DiZ4_Brush_WaferBrush_DISABLED { get; set; }
        [DataMember]
        public bool DiZ4_Brush_WaferBrush_ENABLED { get; set; }
        [DataMember]
        public bool DiZ4_Brush_WaferBrush_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiZ4_Brush_WaferBrush_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiZ4_Brush_WaferBrush_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiZ4_Brush_WaferBrush_Motor_ALM { get; set; }
        [DataMember]
        public bool DiZ4_Brush_WaferBrush_MOVING { get; set; }
        [DataMember]
        public bool DiZ4_Brush_WaferBrush_AT_Homepos { get; set; }
        [DataMember]
        public bool DiZ4_SlurryA_OnValveStarted { get; set; }
        [DataMember]
        public bool DiZ4_SlurryA_OffValveStarted { get; set; }
        /// <summary>
        /// The CMP_R status flags follow the same scheme as CMP_X, with Enabled/Disabled and
        /// DIR_FRWD/DIR_BKWD stored as independent bools.
        /// </summary>
        [DataMember]
        public bool DiZ4_CMP_R_Enabled { get; set; }
        [DataMember]
        public bool DiZ4_CMP_R_Disabled { get; set; }
        [DataMember]
        public bool DiZ4_CMP_R_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiZ4_CMP_R_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiZ4_CMP_R_Moving { get; set; }
        [DataMember]
        public bool DiZ4_CMP_R_Alarm { get; set; }
        [DataMember]
        public bool DiZ4_CMP_R_VEL_Reached { get; set; }
        [DataMember]
        public bool DiZ4_CMP_R_AT_TeachPos { get; set; }

        #endregion

        #region Do

        /// <summary>
        /// Every Do member is a bool that defaults to false. After data-contract deserialization,
        /// any member absent from the input also stays false.
        /// </summary>
        [DataMember]
        public bool DoZ4_CMP_X_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoZ4_CMP_X_TO_Initial { get; set; }
        [DataMember]
        public bool DoZ4_CMP_X_TO_WaferCMP_Pos { get; set; }
        [DataMember]
        public bool DoZ4_CMP_X_TO_PadGrinding_Pos { get; set; }
        [DataMember]
        public bool DoZ4_CMP_X_TO_PadClean_Pos { get; set; }
        [DataMember]
        public bool DoZ4_SlurryA_DIW_OnValve { get; set; }
        [DataMember]
        public bool DoZ4_SlurryA_DIW_OffValve { get; set; }
        [DataMember]
        public bool DoZ4_SlurryB_DIW_OnValve { get; set; }
        [DataMember]
        public bool DoZ4_SlurryB_DIW_OffValve { get; set; }
        /// <summary>
        /// ALRM_RESET, DISABLE, ENABLE and STOP are separate flags, so ENABLE and DISABLE can both
        /// hold true. No member here clears a flag after it is set.
        /// </summary>
        [DataMember]
        public bool DoZ4_Brush_WaferBrush_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoZ4_Brush_WaferBrush_DISABLE { get; set; }
        [DataMember]
        public bool DoZ4_Brush_WaferBrush_ENABLE { get; set; }
        /// <summary>
        /// VEL_BKWD/VEL_FRWD and JOG_BKWD/JOG_FRWD are independent pairs, and no property blocks
        /// both directions from being true at once.
        /// </summary>
        [DataMember]
        public bool DoZ4_Brush_WaferBrush_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoZ4_Brush_WaferBrush_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoZ4_Brush_WaferBrush_STOP { get; set; }
        [DataMember]
        public bool DoZ4_Brush_WaferBrush_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoZ4_Brush_WaferBrush_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoZ4_Brush_WaferBrush_TO_TeachPos { get; set; }
        /// <summary>
        /// The CMP_R command flags mirror the WaferBrush set above. Each is its own serialized
        /// bool.
        /// </summary>
        [DataMember]
        public bool DoZ4_CMP_R_TO_TeachPos { get; set; }
        [DataMember]
        public bool DoZ4_CMP_R_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoZ4_CMP_R_DISABLE { get; set; }
        [DataMember]
        public bool DoZ4_CMP_R_ENABLE { get; set; }
        [DataMember]
        public bool DoZ4_CMP_R_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoZ4_CMP_R_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoZ4_CMP_R_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoZ4_CMP_R_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoZ4_CMP_R_Stop { get; set; }
        [DataMember]
        public bool DoZ4_CMP_System_Start { get; set; }
        [DataMember]
        public bool DoZ4_Wafer_CMP_Done { get; set; }
        [DataMember]
        public bool DoZ4_Brush_Swing_system_Start { get; set; }
        /// <summary>
        /// These two Di-named members sit inside the Do region. A region only groups source lines
        /// and has no effect on serialization. DiZ4_Wafer_CMP_Done is distinct from
        /// DoZ4_Wafer_CMP_Done.
        /// </summary>
        [DataMember]
        public bool DiZ4_Wafer_CMP_Done { get; set; }
        [DataMember]
        public bool DiZ4_Pad_Clean_Done { get; set; }

        /// <summary>
        /// Extend and Retract valve outputs are separate bools per cylinder. Both can be set true
        /// together because the class keeps no rule between them.
        /// </summary>
        [DataMember]
        public bool DoWheel_PushingCylinder_Extend_Valve { get; set; }
        [DataMember]
        public bool DoWheel_PushingCylinder_Retract_Valve { get; set; }
        [DataMember]
        public bool DoBrush_PushingCylinder_Extend_Valve { get; set; }
        [DataMember]
        public bool DoBrush_PushingCylinder_Retract_Valve { get; set; }
        [DataMember]
        public bool DoWaterGaterCylinder_Extend_Valve { get; set; }
        [DataMember]
        public bool DoWaterGaterCylinder_Retract_Valve { get; set; }
        [DataMember]
        public bool DoPad_GrindStone_Extend_Valve { get; set; }
        [DataMember]
        public bool DoPad_GrindStone_Retract_Valve { get; set; }
        [DataMember]
        public bool DoPad_Brush_Extend_Valve { get; set; }
        [DataMember]
        public bool DoPad_Brush_Retract_Valve { get; set; }
        [DataMember]
        public bool DoPad_SwingBrush_Extend_Valve { get; set; }
        [DataMember]
        public bool DoPad_SwingBrush_Retract_Valve { get; set; }
        /// <summary>
        /// On and Off valve outputs are separate members per line, and writing one does not reset
        /// its partner.
        /// </summary>
        [DataMember]
        public bool DoRotary_Joint_CoolingWater_OnValve { get; set; }
        [DataMember]
        public bool DoRotary_Joint_CoolingWater_OffValve { get; set; }
        [DataMember]
        public bool DoPadCleaning_Nozzle_Water_OnValve { get; set; }
        [DataMember]
        public bool DoPadCleaning_Nozzle_Water_OffValve { get; set; }
        [DataMember]
        public bool DoPadConditoner_CleanWater_Nozzle_OnValve { get; set; }
        [DataMember]
        public bool DoPadConditoner_CleanWater_Nozzle_OffValve { get; set; }
        [DataMember]
        public bool DoAtomzing_Nozzle_AirBlow_OnValve { get; set; }
        [DataMember]
        public bool DoAtomzing_Nozzle_AirBlow_OffValve { get; set; }
        [DataMember]
        public bool DoChuckTable_WaterNozzle_OnValve { get; set; }
        [DataMember]
        public bool DoChuckTable_WaterNozzle_OffValve { get; set; }
        /// <summary>
        /// Slurry A and B each have supply On/Off members here and return On/Off members below,
        /// making eight independent bools in all.
        /// </summary>
        [DataMember]
        public bool DoSlurryA_OnValve { get; set; }
        [DataMember]
        public bool DoSlurryA_OffValve { get; set; }
        [DataMember]
        public bool DoSlurryB_OnValve { get; set; }
        [DataMember]
        public bool DoSlurryB_OffValve { get; set; }
        [DataMember]
        public bool DoSlurryA_Return_OnValve { get; set; }
        [DataMember]
        public bool DoSlurryA_Return_OffValve { get; set; }
        [DataMember]
        public bool DoSlurryB_Return_OnValve { get; set; }
        [DataMember]
        public bool DoSlurryB_Return_OffValve { get; set; }

        /// <summary>
        /// The three numbered TEACHPOS flags are separate members, so any subset of them can be
        /// true at the same time.
        /// </summary>
        [DataMember]
        public bool DoCMP_X_TO_TEACHPOS1 { get; set; }
        [DataMember]
        public bool DoCMP_X_TO_TEACHPOS2 { get; set; }
        [DataMember]
        public bool DoCMP_X_TO_TEACHPOS3 { get; set; }
        /// <summary>
        /// VEL_START and HOME_START sit alongside the ENABLE/DISABLE, direction, STOP and JOG flags
        /// for CMP_X. All are plain bools that default to false.
        /// </summary>
        [DataMember]
        public bool DoCMP_X_VEL_START { get; set; }
        [DataMember]
        public bool DoCMP_X_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoCMP_X_DISABLE { get; set; }
        [DataMember]
        public bool DoCMP_X_ENABLE { get; set; }
        [DataMember]
        public bool DoCMP_X_HOME_START { get; set; }
        [DataMember]
        public bool DoCMP_X_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoCMP_X_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoCMP_X_STOP { get; set; }
        [DataMember]
        public bool DoCMP_X_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoCMP_X_JOG_FRWD { get; set; }



        #endregion

        #region Ai

        /// <summary>
        /// Each Ai member is a double that defaults to 0.0. No range or unit is enforced, so
        /// negative values, NaN and infinities are all stored as given.
        /// </summary>
        [DataMember]
        public double AiBrush_Motor_RPM { get; set; }
        [DataMember]
        public double AiSlurryA_Flow_Controling_Get { get; set; }
        [DataMember]
        public double AiSlurryB_Flow_Controling_Get { get; set; }
        [DataMember]
        public double AiWheel_PushingCylinde_AirPressureGet { get; set; }
        [DataMember]
        public double AiDuct_Box_PressureGET { get; set; }

        #endregion
        #region Ao
        /// <summary>
        /// The Ao setpoints are unchecked doubles, the same as the Ai readings. For example, a
        /// negative flow or deviation value is kept unchanged.
        /// </summary>
        [DataMember]
        public double AoSlurryA_Deciation_Set { get; set; }
        [DataMember]
        public double AoSlurryB_Deciation_Set { get; set; }
        [DataMember]
        public double AoWheel_PushingCylinde_AirPressurePut { get; set; }
        [DataMember]
        public double AoSlurryA_Flow_Controling_Put { get; set; }
        [DataMember]
        public double AoSlurryB_Flow_Controling_Put { get; set; }
        #endregion

        #region Robot CMP_X Get
        /// <summary>
        /// Alarm codes are held as double. Whole numbers up to 2^53 (9007199254740992) are exact,
        /// so a code of 1234 is stored as 1234.0 and casts back to 1234.
        /// </summary>
        [DataMember]
        public double AiCMP_X_ALRM_CODE { get; set; }
        [DataMember]
        public double AiCMP_X_POS { get; set; }
        [DataMember]
        public double AiCMP_X_TRQ { get; set; }
        [DataMember]
        public double AiCMP_X_VEL { get; set; }
        /// <summary>
        /// AiCMP_STATE and AiCMP_SystemCode carry no X_ in their names, unlike the other members of
        /// this region. They are still separate doubles that default to 0.0.
        /// </summary>
        [DataMember]
        public double AiCMP_STATE { get; set; }
        [DataMember]
        public double AiCMP_SystemCode { get; set; }

        #endregion

        #region Robot CMP_X Set
        /// <summary>
        /// The CMP_X motion setpoints ACC, DEC, POS, VEL and JOG_DISTANCE are unvalidated doubles.
        /// A zero or negative value is stored as is.
        /// </summary>
        [DataMember]
        public double AoCMP_X_ACC_SET { get; set; }
        [DataMember]
        public double AoCMP_X_DEC_SET { get; set; }
        [DataMember]
        public double AoCMP_X_POS_SET { get; set; }
        [DataMember]
        public double AoCMP_X_VEL_SET { get; set; }
        [DataMember]
        public double AoCMP_X_JOG_DISTANCE { get; set; }
        #endregion

        #region Robot Z4_WaferBrush Get
        /// <summary>
        /// Despite the region name, this region also holds the Z4 CMP_R readings below, with the
        /// same six-value pattern: alarm code, position, torque, velocity, state and system code.
        /// </summary>
        [DataMember]
        public double AiZ4_WaferBrush_ALRM_CODE { get; set; }
        [DataMember]
        public double AiZ4_WaferBrush_POS { get; set; }
        [DataMember]
        public double AiZ4_WaferBrush_TRQ { get; set; }
        [DataMember]
        public double AiZ4_WaferBrush_VEL { get; set; }
        [DataMember]
        public double AiZ4_WaferBrush_STATE { get; set; }
        [DataMember]
        public double AiZ4_WaferBrush_SystemCode { get; set; }
        /// <summary>
        /// The CMP_R readings mirror the WaferBrush readings above. Each is an independent double
        /// that defaults to 0.0.
        /// </summary>
        [DataMember]
        public double AiZ4_CMP_R_ALRM_CODE { get; set; }
        [DataMember]
        public double AiZ4_CMP_R_POS { get; set; }
        [DataMember]
        public double AiZ4_CMP_R_TRQ { get; set; }
        [DataMember]
        public double AiZ4_CMP_R_VEL { get; set; }
        [DataMember]
        public double AiZ4_CMP_R_STATE { get; set; }
        [DataMember]
        public double AiZ4_CMP_R_SystemCode { get; set; }

        #endregion

        #region Robot Z4_WaferBrush SET
        /// <summary>
        /// Despite the region name, this region also holds the Z4 CMP_X per-destination setpoints
        /// and the CMP_R motion and timing values, not only WaferBrush settings.
        /// </summary>
        [DataMember]
        public double AoZ4_Brush_WaferBrush_ACC_SET { get; set; }
        [DataMember]
        public double AoZ4_Brush_WaferBrush_DEC_SET { get; set; }
        [DataMember]
        public double AoZ4_Brush_WaferBrush_POS_SET { get; set; }
        [DataMember]
        public double AoZ4_Brush_WaferBrush_VEL_SET { get; set; }
        [DataMember]
        public double AoZ4_Brush_WaferBrush_JOG_DISTANCE { get; set; }
        /// <summary>
        /// Each destination (Initial, WaferCMP, PadGrinding, PadClean) has a Pos_SET and a VET_SET
        /// member. Their names line up with the DoZ4_CMP_X_TO_ flags, but nothing in this class
        /// links them.
        /// </summary>
        [DataMember]
        public double AoZ4_CMP_X_To_Initial_Pos_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_X_To_Initial_VET_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_X_To_WaferCMP_Pos_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_X_To_WaferCMP_VET_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_X_To_PadGrinding_Pos_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_X_To_PadGrinding_VET_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_X_To_PadClean_Pos_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_X_To_PadClean_VET_SET { get; set; }
        /// <summary>
        /// The CMP_R motion setpoints follow the same ACC, DEC, POS, VEL and JOG_DISTANCE pattern
        /// as CMP_X. All are unchecked doubles.
        /// </summary>
        [DataMember]
        public double AoZ4_CMP_R_ACC_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_R_DEC_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_R_POS_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_R_VEL_SET { get; set; }
        [DataMember]
        public double AoZ4_CMP_R_JOG_DISTANCE { get; set; }
        /// <summary>
        /// Three separate CMP_R velocity values are held, one each for wafer CMP, pad grinding and
        /// pad brush cleaning, so each step can carry its own speed.
        /// </summary>
        [DataMember]
        public double AoZ4_CMP_R_WaferCMP_VEL { get; set; }
        [DataMember]
        public double AoZ4_CMP_R_Pad_Grinding_VEL { get; set; }
        [DataMember]
        public double AoZ4_CMP_R_Pad_BrushClean_VEL { get; set; }
        /// <summary>
        /// The three time values state no unit, and no check is made on set. Their property names,
        /// spellings included, are the names used in serialized data.
        /// </summary>
        [DataMember]
        public double AoZ4_CMP_PadClean_Tme { get; set; }
        [DataMember]
        public double AoZ4_Wafer_Brush_Time { get; set; }
        [DataMember]
        public double AoZ4_CMP_PadGrinding_Time { get; set; }
        #endregion





        public void Update(IDeviceData data)
        {
           
        }
    }
}
