/*
 * Holds one snapshot of a clean robot's state as a flat bag of auto-properties: a Module string
 * plus boolean flags and double values, grouped by the Di, Do, Ai and Ao name prefixes and by the
 * Z1, Z2, Y and Z2_R axes named in each member. No property has logic, validation or cross-checks,
 * so whatever a caller writes is exactly what is read back and serialized. A new instance starts
 * with every flag false, every value 0.0 and Module null. Because the type is both [Serializable]
 * and [DataContract], it can pass through serializers that honour [Serializable] and through
 * DataContractSerializer, which writes only the [DataMember] properties under their own names.
 */
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// With [DataContract] present, DataContractSerializer writes only members that also carry
    /// [DataMember]. A property added without that attribute is silently absent from every
    /// serialized copy. DataContractSerializer also does not run constructors or initializers when
    /// reading, so any member missing from a payload keeps its zero default: false, 0.0 or null.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITCleanRobotData : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Module is the only reference-typed member. It starts as null and is never defaulted or
        /// checked here, so readers must handle null or empty. No [DataMember] in this class sets
        /// Name or Order, so each wire name is the property name itself. Renaming any property
        /// breaks round-tripping with data already written under the old name.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        /// <summary>
        /// The open and close ValveStarted flags for Z1 and Z2 are separate booleans. Nothing here
        /// keeps them mutually exclusive, so both can read true, or both false, in the same
        /// snapshot, and a consumer must decide what such a combination means.
        /// </summary>
        [DataMember]
        public bool DiZ1Clamping_Open_ValveStarted { get; set; }
        [DataMember]
        public bool DiZ1Clamping_Close_ValveStarted { get; set; }
        [DataMember]
        public bool DiZ2Clamping_Open_ValveStarted { get; set; }
        [DataMember]
        public bool DiZ2Clamping_Close_ValveStarted { get; set; }
        /// <summary>
        /// AT_OpenPOS, AT_ClosePOS and AT_OverClosePOS are three independent booleans per axis
        /// rather than one enumerated position. Any mix of them can be stored, including none set.
        /// </summary>
        [DataMember]
        public bool DiZ1Clamping_AT_OpenPOS { get; set; }
        [DataMember]
        public bool DiZ1Clamping_AT_ClosePOS { get; set; }
        [DataMember]
        public bool DiZ1Clamping_AT_OverClosePOS { get; set; }
        [DataMember]
        public bool DiZ2Clamping_AT_OpenPOS { get; set; }
        [DataMember]
        public bool DiZ2Clamping_AT_ClosePOS { get; set; }
        [DataMember]
        public bool DiZ2Clamping_AT_OverClosePOS { get; set; }
        /// <summary>
        /// Each Z1 and Z2 block from here repeats one pattern: HOME_CPLT, CPLT, DIR_BKWD/DIR_FRWD,
        /// DISABLED/ENABLED, MOVING, motor_ALM and AT_ position flags. Paired opposites such as
        /// ENABLED and DISABLED are two fields, not one. A copy can therefore hold them disagreeing
        /// or both false, and the class does not reconcile them.
        /// </summary>
        [DataMember]
        public bool DiZ1_Clamping_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_CPLT { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_DISABLED { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_ENABLED { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_MOVING { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_motor_ALM { get; set; }
        /// <summary>
        /// Only Z1 has AT_UplimPos and AT_downlimPos in this block. The Z2 counterparts appear
        /// further down under the DiCleanRobot_ prefix, so code that walks both axes by building
        /// member names cannot assume the names are symmetrical.
        /// </summary>
        [DataMember]
        public bool DiZ1_Clamping_AT_UplimPos { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_AT_downlimPos { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_AT_TeachPos { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_AT_SetPos1 { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_AT_SetPos2 { get; set; }
        [DataMember]
        public bool DiZ1_Clamping_AT_SetPos3 { get; set; }
        /// <summary>
        /// Z2 repeats Z1's status pattern without the limit flags and ends at AT_SetPos3.
        /// </summary>
        [DataMember]
        public bool DiZ2_Clamping_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_CPLT { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_DISABLED { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_ENABLED { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_MOVING { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_motor_ALM { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_AT_TeachPos { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_AT_SetPos1 { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_AT_SetPos2 { get; set; }
        [DataMember]
        public bool DiZ2_Clamping_AT_SetPos3 { get; set; }
        /// <summary>
        /// The Y block follows the same status pattern, but its position flags are DiYATHomePos,
        /// DiYATteachPos, DiY_AT_SetPos2 and DiY_AT_SetPos3, with no SetPos1. Name-based mapping
        /// code needs a special case for Y.
        /// </summary>
        [DataMember]
        public bool DiY_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiY_CPLT { get; set; }
        [DataMember]
        public bool DiY_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiY_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiY_DISABLED { get; set; }
        [DataMember]
        public bool DiY_ENABLED { get; set; }
        [DataMember]
        public bool DiY_MOVING { get; set; }
        [DataMember]
        public bool DiY_motor_ALM { get; set; }
        [DataMember]
        public bool DiYATHomePos { get; set; }
        [DataMember]
        public bool DiYATteachPos { get; set; }
        [DataMember]
        public bool DiY_AT_SetPos2 { get; set; }
        [DataMember]
        public bool DiY_AT_SetPos3 { get; set; }
        /// <summary>
        /// DiY_Left_PosSensor, DiY_Right_PosSensor and DiY_Home_PosSensor are stored apart from
        /// DiYATHomePos and from DiCleanRobot_Y_Home_PosSensor below. The class links none of them,
        /// so two home-related flags can disagree in one snapshot.
        /// </summary>
        [DataMember]
        public bool DiY_Left_PosSensor { get; set; }
        [DataMember]
        public bool DiY_Right_PosSensor { get; set; }
        [DataMember]
        public bool DiY_Home_PosSensor { get; set; }
        /// <summary>
        /// DiCleanRobot_ and DiClean_Robot_ members are all distinct properties. Each spelling,
        /// including underscores and letter case, is part of the serialized name and must be
        /// matched exactly by any code or stored data that refers to it.
        /// </summary>
        [DataMember]
        public bool DiCleanRobot_Y_Home_PosSensor { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z1_Clamping_AT_HomeLimPos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_Clamping_AT_HomeLimPos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_Clamping_AT_UplimPos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_Clamping_AT_downlimPos { get; set; }
        /// <summary>
        /// These AT_..._Pos flags mark named stations along Z1 and Z2. Most have an Ao ..._Pos_Set
        /// and ..._VEL_Set pair further down, but that pairing exists only through the names;
        /// nothing here ties a flag to its setpoint.
        /// </summary>
        [DataMember]
        public bool DiCleanRobot_Z1_AT_Initial_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z1_AT_InputClamp_Buffer_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z1_AT_InputClamp_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_AT_Initial_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_AT_Brush1_Clamp_Buffer_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_AT_Brush1_Clamp_Pos { get; set; }
        /// <summary>
        /// Keep spellings such as Brus2 and TrunOver as they stand, because changing them renames
        /// the serialized member.
        /// </summary>
        [DataMember]
        public bool DiCleanRobot_Z2_AT_Brus2_Clamp_Buffer_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_AT_Brush2_Clamp_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_AT_Spinner_Wafer_TrunOver_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_AT_Spinner_TurnTable_Buffer_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_AT_Spinner_TurnTable_Pos { get; set; }
        /// <summary>
        /// The Y station flags parallel the Y setpoint pairs below, such as
        /// AoClean_Robot_Y_Initial_Pos_SET with AoClean_Robot_Y_Initial_VEL_SET.
        /// </summary>
        [DataMember]
        public bool DiCleanRobot_Y_AT_Initial_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Y_AT_Brush1_AbovePos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Y_AT_Brush2_AbovePos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Y_AT_Wafer_TurnOverPos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Y_AT_Spinner_TurnTable_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z1_AT_Brush1Clamp_Buffer_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z1_AT_Brush1Clamp_Pos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_AT_ToSpinner_Wafer_adjustPos { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_Y_AT_Brush1_AbovePos { get; set; }
        /// <summary>
        /// Z2_R has its own status group covering direction, enable, moving, alarm, teach, and
        /// level or vertical positions. Its Do commands and its Ai and Ao values follow further
        /// down in the same style as the Z1, Z2 and Y groups.
        /// </summary>
        [DataMember]
        public bool DiCleanRobot_Z2_R_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_R_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_R_DISABLED { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_R_ENABLED { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_R_MOVING { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_R_motor_ALM { get; set; }
        [DataMember]
        public bool DiCleanRobot_Z2_R_AT_AT_TeachPos { get; set; }
        [DataMember]
        public bool DiClean_Robot_Z2_R_AT_Level_Pos { get; set; }
        [DataMember]
        public bool DiClean_Robot_Z2_R_AT_Vertical_Pos { get; set; }
        /// <summary>
        /// The Do members begin here. They are plain booleans like the Di members, so setting one
        /// only changes this object; nothing in this class acts on them.
        /// </summary>
        [DataMember]
        public bool DoCleanRobot_Z1_Clamping_TO_SetPos_Start { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_Clamping_TO_SetPos_Start { get; set; }
        [DataMember]
        public bool DoCleanRobot_Y_To_SetPos_Start { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Input_GetWafer_Start { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Brush1_GetWafer_Start { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Brush2_GetWafer_Start { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Brush1_PutWafer_Start { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Brush2_PutWafer_Start { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Spinner_PutWafer_Start { get; set; }
        /// <summary>
        /// Each _Done flag matches a _Start flag above for the same transfer: Input GetWafer,
        /// Brush1 or Brush2 Get and Put, and Spinner Put. The two are independent, and nothing here
        /// clears Start when Done becomes true. A fresh instance has all of them false.
        /// </summary>
        [DataMember]
        public bool DoClean_Robot_To_Input_GetWafer_Done { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Brush1_GetWafer_Done { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Brush2_GetWafer_Done { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Brush1_PutWafer_Done { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Brush2_PutWafer_Done { get; set; }
        [DataMember]
        public bool DoClean_Robot_To_Spinner_PutWafer_Done { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_R_TO_TeachPos { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_R_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_R_DISABLE { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_R_ENABLE { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_R_HOME_START { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_R_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_R_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_R_STOP { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_R_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoCleanRobot_Z2_R_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoClean_Robot_Z2_R_To_Level_Pos { get; set; }
        [DataMember]
        public bool DoClean_Robot_Z2_R_To_Vertical_Pos { get; set; }
        /// <summary>
        /// These valve commands mirror the Di ValveStarted flags at the top by name only; writing
        /// one does not update its Di counterpart.
        /// </summary>
        [DataMember]
        public bool DoZ1Clamping_Open_Valve { get; set; }
        [DataMember]
        public bool DoZ1Clamping_Close_Valve { get; set; }
        [DataMember]
        public bool DoZ2Clamping_Open_Valve { get; set; }
        [DataMember]
        public bool DoZ2Clamping_Close_Valve { get; set; }
        /// <summary>
        /// Z1 has the numbered TO_TEACHPOS1 to TO_TEACHPOS3 and also a separate TO_TeachPos. All
        /// four are distinct booleans that serialize as separate elements.
        /// </summary>
        [DataMember]
        public bool DoZ1_Clamping_TO_TEACHPOS1 { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_TO_TEACHPOS2 { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_TO_TEACHPOS3 { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_TO_TeachPos { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_DISABLE { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_ENABLE { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_HOME_START { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_STOP { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoZ1_Clamping_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_TO_TEACHPOS1 { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_TO_TEACHPOS2 { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_TO_TEACHPOS3 { get; set; }
        /// <summary>
        /// Z2 and Y carry VEL_START where Z1 carries TO_TeachPos, so the three command groups are
        /// not identical member for member.
        /// </summary>
        [DataMember]
        public bool DoZ2_Clamping_VEL_START { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_DISABLE { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_ENABLE { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_HOME_START { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_STOP { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoZ2_Clamping_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoY_TO_TEACHPOS1 { get; set; }
        [DataMember]
        public bool DoY_TO_TEACHPOS2 { get; set; }
        [DataMember]
        public bool DoY_TO_TEACHPOS3 { get; set; }
        [DataMember]
        public bool DoY_VEL_START { get; set; }
        [DataMember]
        public bool DoY_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoY_DISABLE { get; set; }
        [DataMember]
        public bool DoY_ENABLE { get; set; }
        [DataMember]
        public bool DoY_HOME_START { get; set; }
        [DataMember]
        public bool DoY_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoY_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoY_STOP { get; set; }
        [DataMember]
        public bool DoY_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoY_JOG_FRWD { get; set; }
        /// <summary>
        /// Ai and Ao values are doubles with no range checks. Any double, including negatives,
        /// infinities or NaN, is accepted and serialized as is. The ALRM_CODE and Alarm_Code
        /// members are doubles too, so comparing them with whole-number codes is exact only while
        /// the stored value is an exact integer.
        /// </summary>
        [DataMember]
        public double AiZ1_Clamping_ALRM_CODE { get; set; }
        [DataMember]
        public double AiZ1_Clamping_POS { get; set; }
        [DataMember]
        public double AiZ1_Clamping_TRQ { get; set; }
        [DataMember]
        public double AiZ1_Clamping_VEL { get; set; }
        [DataMember]
        public double AiZ2_Clamping_ALRM_CODE { get; set; }
        [DataMember]
        public double AiZ2_Clamping_POS { get; set; }
        [DataMember]
        public double AiZ2_Clamping_TRQ { get; set; }
        [DataMember]
        public double AiZ2_Clamping_VEL { get; set; }
        [DataMember]
        public double AiY_ALRM_CODE { get; set; }
        /// <summary>
        /// Declaration order does not set the element order. When no Order is given,
        /// DataContractSerializer writes base-class members first and then this class's members
        /// sorted by name. For example, AiCleanRobot_Z2_R_Alarm_Code is declared after
        /// AiY_ALRM_CODE but is written before it, because "AiC" sorts ahead of "AiY".
        /// </summary>
        [DataMember]
        public double AiCleanRobot_Z2_R_Alarm_Code { get; set; }
        [DataMember]
        public double AiCleanRobot_Z2_R_Pos { get; set; }
        [DataMember]
        public double AiCleanRobot_Z2_R_TRQ { get; set; }
        [DataMember]
        public double AiCleanRobot_Z2_R_VEL { get; set; }
        [DataMember]
        public double AiY_POS { get; set; }
        [DataMember]
        public double AiY_TRQ { get; set; }
        [DataMember]
        public double AiY_VEL { get; set; }
        /// <summary>
        /// AiSystem_STEP and AiSystem_Code belong to no single axis. By the same name ordering,
        /// AiSystem_Code is written before AiSystem_STEP because "C" precedes "S".
        /// </summary>
        [DataMember]
        public double AiSystem_STEP { get; set; }
        [DataMember]
        public double AiSystem_Code { get; set; }
        /// <summary>
        /// Each axis's Ao group holds ACC_SET, DEC_SET, POS_SET, VEL_SET and JOG_DISTANCE. They
        /// read 0.0 on a new instance and on any deserialized copy whose payload omits them, so a
        /// consumer cannot tell a value that was never set from an explicit zero.
        /// </summary>
        [DataMember]
        public double AoZ1_Clamping_ACC_SET { get; set; }
        [DataMember]
        public double AoZ1_Clamping_DEC_SET { get; set; }
        [DataMember]
        public double AoZ1_Clamping_POS_SET { get; set; }
        [DataMember]
        public double AoZ1_Clamping_VEL_SET { get; set; }
        [DataMember]
        public double AoZ1_Clamping_JOG_DISTANCE { get; set; }
        [DataMember]
        public double AoZ2_Clamping_ACC_SET { get; set; }
        [DataMember]
        public double AoZ2_Clamping_DEC_SET { get; set; }
        [DataMember]
        public double AoZ2_Clamping_POS_SET { get; set; }
        [DataMember]
        public double AoZ2_Clamping_VEL_SET { get; set; }
        [DataMember]
        public double AoZ2_Clamping_JOG_DISTANCE { get; set; }
        [DataMember]
        public double AoY_ACC_SET { get; set; }
        [DataMember]
        public double AoY_DEC_SET { get; set; }
        [DataMember]
        public double AoY_POS_SET { get; set; }
        [DataMember]
        public double AoY_VEL_SET { get; set; }
        [DataMember]
        public double AoY_JOG_DISTANCE { get; set; }
        /// <summary>
        /// The TargetPos_Set values for Z1, Z2 and Y are separate from each axis's POS_SET above;
        /// writing one leaves the other unchanged.
        /// </summary>
        [DataMember]
        public double AoClean_Robot_Z1_TargetPos_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_TargetPos_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_TargetPos_Set { get; set; }
        /// <summary>
        /// From here the Ao members come in position and velocity pairs per station, such as
        /// AoClean_Robot_Z1_InPutClamp_Pos_Set with AoClean_Robot_Z1_To_InPutClamp_VEL_Set. The
        /// casing of Set/SET and Pos/POS varies between pairs and must be kept exactly as written,
        /// because it is part of each serialized name.
        /// </summary>
        [DataMember]
        public double AoClean_Robot_Z1_Initial_Pos_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z1_Initial_Vel_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z1_InPutClamp_Buffer_Pos_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z1_To_InPutClamp_Buffer_VEL_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z1_InPutClamp_Pos_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z1_To_InPutClamp_VEL_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_Initial_POS_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_Initial_VEL_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_To_Brush1Clamp_Buffer_Pos_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_To_Brush1Clamp_Buffer_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_To_Brush1Clamp_Pos_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_To_Brush1Clamp_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_To_Brush2Clamp_Buffer_Pos_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_To_Brush2Clamp_Buffer_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_To_Brush2Clamp_Pos_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_To_Brush2Clamp_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_To_Wafer_TurnOver_Pos_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_To_Wafer_TurnOver_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_ToSpinner_TurnTable_Buffer_Pos_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_ToSpinner_TurnTable_Buffer_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_ToSpinner_TurnTable_Pos_SET { get; set; }
        /// <summary>
        /// This velocity pairs by name with AoClean_Robot_Z2_ToSpinner_TurnTable_Pos_SET above even
        /// though its own name is shorter. Only the name as shown round-trips.
        /// </summary>
        [DataMember]
        public double AoClean_Robot_Z2_ToSpinner_TurnTabl_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_Initial_Pos_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_Initial_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_To_Brush1_AbovePos_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_To_Brush1_Above_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_To_Brush2_AbovePos_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_To_Brush2_Above_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_To_Wafer_TurnOver_POS_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_To_Wafer_TurnOver_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_To_Spinner_TurnTable_POS_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Y_To_Spinner_TurnTable_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z1_Brush1Clamp_Buffer_Pos_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z1_To_Brush1Clamp_Buffer_VEL_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z1_Brush1Clamp_Pos_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z1_To_Brush1Clamp_VEL_Set { get; set; }
        /// <summary>
        /// AoClean_Robot_Z2_ToSpinner_Wafer_Adjust_Pos has no _Set suffix, unlike its VEL partner
        /// on the next member, so code that builds names by appending _Set would not find it.
        /// </summary>
        [DataMember]
        public double AoClean_Robot_Z2_ToSpinner_Wafer_Adjust_Pos { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_ToSpinner_Wafer_Adjust_VEL_Set { get; set; }
        /// <summary>
        /// The Z2_R Ao group repeats the per-axis ACC, DEC, POS, VEL and JOG_DISTANCE pattern,
        /// followed by level and vertical station pairs.
        /// </summary>
        [DataMember]
        public double AoClean_Robot_Z2_R_ACC_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_R_DEC_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_R_POS_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_R_VEL_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_R_JOG_DISTANCE { get; set; }
        /// <summary>
        /// The level and vertical setpoints share only their naming with
        /// DiClean_Robot_Z2_R_AT_Level_Pos and DoClean_Robot_Z2_R_To_Level_Pos and the matching
        /// vertical members; no member updates another.
        /// </summary>
        [DataMember]
        public double AoClean_Robot_Z2_R_Level_Pos_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_R_To_LevelPos_VEL_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_R_Vertical_Pos_Set { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_R_To_Vertical_VEL_Set { get; set; }
        /// <summary>
        /// The Z2_Y_ pair is stored separately from AoClean_Robot_Y_To_Brush1_AbovePos_SET and its
        /// VEL partner, and writing one pair leaves the other unchanged.
        /// </summary>
        [DataMember]
        public double AoClean_Robot_Z2_Y_To_Brush1_AbovePos_SET { get; set; }
        [DataMember]
        public double AoClean_Robot_Z2_Y_To_Brush1_Above_VEL_SET { get; set; }

        public void Update(IDeviceData data)
        {
        }
    }
}
