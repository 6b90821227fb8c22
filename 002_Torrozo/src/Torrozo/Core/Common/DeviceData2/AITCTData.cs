// ReSharper disable once CheckNamespace

using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// DataContractSerializer honours the data contract and writes only members tagged DataMember,
    /// while SerializableAttribute matters to formatters that walk fields, which here means the
    /// hidden backing field of each auto-property. Every property in this class is a plain
    /// auto-property, so its setter only stores the value and runs no code of its own. Nothing in
    /// these setters raises a change notification, whatever the NotifiableItem base offers.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    [System.SerializableAttribute()]
    public class AITCTData: NotifiableItem, IDeviceData
    {
        /// <summary>
        /// This is the only string member. It is null until it is assigned or read from a stream.
        /// With EmitDefaultValue left at its default of true, DataContractSerializer writes a null
        /// string as a nil element rather than leaving it out. Nothing checks it for empty or
        /// repeated values.
        /// </summary>
        [DataMember]
        public string Module { get; set; }

        /// <summary>
        /// No DataMember here sets a Name, so each serialized element name is the property name
        /// spelled exactly as declared, underscores and casing included. Renaming a property
        /// changes the wire form, and a peer still using the old name reads the default false for
        /// it, because IsRequired is false. With no Order set, DataContractSerializer writes
        /// members alphabetically, not in this listing order.
        /// </summary>
        [DataMember] public bool DiCleanning_LevelShift_Cylinder_Extend_ValveStarted { get; set; }
        [DataMember] public bool DiCleanning_LevelShift_Cylinder_Retract_ValveStarted { get; set; }
        [DataMember] public bool DiCleanning_BigOilStone_Extend_ValveStarted { get; set; }
        [DataMember] public bool DiCleanning_BigOilStone_Retract_ValveStarted { get; set; }
        [DataMember] public bool DiCleanning_SmallOilStone_Extend_ValveStarted { get; set; }
        [DataMember] public bool DiCleanning_SmallOilStone_Retract_ValveStarted { get; set; }
        /// <summary>
        /// These position flags are separate from the valve flags above. This class keeps no link
        /// between a ValveStarted flag and the matching _AT_ flag. A caller that wants both to
        /// agree must compare them itself.
        /// </summary>
        [DataMember] public bool DiCleanning_LevelShift_Cylinder_AT_ExtendPOS { get; set; }
        [DataMember] public bool DiCleanning_LevelShift_Cylinder_AT_RetractPOS { get; set; }
        [DataMember] public bool DiCleanning_BigOilStone_AT_ExtendPOS { get; set; }
        [DataMember] public bool DiCleanning_BigOilStone_AT_RetractPOS { get; set; }
        [DataMember] public bool DiCleanning_SmallOilStone_AT_ExtendPOS { get; set; }
        [DataMember] public bool DiCleanning_SmallOilStone_AT_RetractPOS { get; set; }
        /// <summary>
        /// On and Off are two independent booleans for each nozzle rather than a single state. Both
        /// can be true, or both false, at the same moment. No setter here rejects such a
        /// combination, so code that reads them must decide what each one means.
        /// </summary>
        [DataMember] public bool DiCleanning_WaterBlow_Nozzle_OnValveStarted { get; set; }
        [DataMember] public bool DiCleanning_WaterBlow_Nozzle_OffValveStarted { get; set; }
        [DataMember] public bool DiCleanning_AirBlow_Nozzle_OnValveStarted { get; set; }
        [DataMember] public bool DiCleanning_AirBlow_Nozzle_OffValveStarted { get; set; }
        [DataMember] public bool DiCleanning_WaterBlow_Nozzle_ALARM { get; set; }
        [DataMember] public bool DiCleanning_AirBlow_Nozzle_ALARM { get; set; }
        [DataMember] public bool DiCleanning_BigStone_SensorPos { get; set; }
        /// <summary>
        /// The Z group spells these as ENABLED and DISABLED, while the R group further down uses
        /// Enable and Disable. Any code that matches members by name must use each spelling exactly
        /// as declared.
        /// </summary>
        [DataMember] public bool DiNozzle_Z_HOME_CPLT { get; set; }
        [DataMember] public bool DiNozzle_Z_AT_TeachPos { get; set; }
        [DataMember] public bool DiNozzle_Z_DIR_BKWD { get; set; }
        [DataMember] public bool DiNozzle_Z_DIR_FRWD { get; set; }
        [DataMember] public bool DiNozzle_Z_DISABLED { get; set; }
        [DataMember] public bool DiNozzle_Z_ENABLED { get; set; }
        [DataMember] public bool DiNozzle_Z_MOVING { get; set; }
        [DataMember] public bool DiNozzle_Z_motor_ALM { get; set; }
        [DataMember] public bool DiNozzle_Z_AT_UpPos { get; set; }
        [DataMember] public bool DiNozzle_Z_AT_DownPos { get; set; }
        [DataMember] public bool DiNozzle_Z_AT_HomePos { get; set; }
        [DataMember] public bool DiNozzle_Z_AT_WaferBrush_BufferPos { get; set; }
        [DataMember] public bool DiNozzle_Z_AT_WaferBrushPos { get; set; }
        [DataMember] public bool DiNozzle_Z_AT_initialPos { get; set; }
        /// <summary>
        /// As in the Z group, home, teach, direction, moving and alarm are each a separate flag.
        /// The class does not keep them consistent, so, for example, MOVING and HOME_CPLT can both
        /// read true.
        /// </summary>
        [DataMember] public bool DiNozzle_R_HOME_CPLT { get; set; }
        [DataMember] public bool DiNozzle_R_AT_TeachPos { get; set; }
        [DataMember] public bool DiNozzle_R_Enable { get; set; }
        [DataMember] public bool DiNozzle_R_Disable { get; set; }
        [DataMember] public bool DiNozzle_R_DIR_BKWD { get; set; }
        [DataMember] public bool DiNozzle_R_DIR_FRWD { get; set; }
        [DataMember] public bool DiNozzle_R_MOVING { get; set; }
        [DataMember] public bool DiNozzle_R_motor_ALM { get; set; }
        [DataMember] public bool DiNozzle_R_AT_RightLimit_Pos { get; set; }
        [DataMember] public bool DiNozzle_R_AT_LiftLimit_Pos { get; set; }
        [DataMember] public bool DiNozzle_R_AT_CenterPos { get; set; }
        [DataMember] public bool DiNozzle_R_AT_PadEdgePos { get; set; }
        [DataMember] public bool DiNozzle_R_AT_InitialPos { get; set; }
        /// <summary>
        /// The BigStone R members repeat the enable, disable, home, direction and alarm pattern of
        /// the nozzle axes under their own names. Setting a flag in one group has no effect on the
        /// matching flag in another.
        /// </summary>
        [DataMember] public bool DiCT_BigStone_R_Enable { get; set; }
        [DataMember] public bool DiCT_BigStone_R_Disable { get; set; }
        [DataMember] public bool DiCT_BigStone_R_HOME_CPLT { get; set; }
        [DataMember] public bool DiCT_BigStone_R_DIR_BKWD { get; set; }
        [DataMember] public bool DiCT_BigStone_R_DIR_FRWD { get; set; }
        [DataMember] public bool DiCT_BigStone_R_MOVING { get; set; }
        [DataMember] public bool DiCT_BigStone_R_motor_ALM { get; set; }
        [DataMember] public bool DiCT_BigStone_R_AT_HomePos { get; set; }
        [DataMember] public bool DiCT_BigStone_R_Vel_Reached { get; set; }
        [DataMember] public bool DiCT_BigStone_R_AT_TeachPos { get; set; }
        /// <summary>
        /// These DiCT_Nozzle position flags exist alongside the similar DiNozzle_Z_AT_ and
        /// DiNozzle_R_AT_ flags above, as separate members with separate storage. Writing one does
        /// not update its counterpart.
        /// </summary>
        [DataMember] public bool DiCT_Nozzle_Z_AT_Initial_Pos { get; set; }
        [DataMember] public bool DiCT_Nozzle_Z_AT_CTBrush_Buffer_Pos { get; set; }
        [DataMember] public bool DiCT_Nozzle_Z_AT_CTBrush_Pos { get; set; }
        [DataMember] public bool DiCT_Nozzle_Z_AT_WaferBrush_Buffer_Pos { get; set; }
        [DataMember] public bool DiCT_Nozzle_Z_AT_WaferBrush_Pos { get; set; }
        [DataMember] public bool DiCT_Nozzle_R_AT_PadCentral_Pos { get; set; }
        [DataMember] public bool DiCT_Nozzle_R_AT_PadEdge_Pos { get; set; }
        [DataMember] public bool DiCT_Nozzle_R_AT_Initial_Pos { get; set; }
        /// <summary>
        /// Setting any of these booleans only changes this object. No method in this class sends
        /// values anywhere, so any effect depends on the code that reads the object.
        /// </summary>
        [DataMember] public bool DoCT_BigStone_R_TO_TEACHPOS { get; set; }
        [DataMember] public bool DoCT_BigStone_R_ALRM_RESET { get; set; }
        [DataMember] public bool DoCT_BigStone_R_DISABLE { get; set; }
        [DataMember] public bool DoCT_BigStone_R_ENABLE { get; set; }
        [DataMember] public bool DoCT_BigStone_R_HOME_START { get; set; }
        [DataMember] public bool DoCT_BigStone_R_VEL_BKWD { get; set; }
        [DataMember] public bool DoCT_BigStone_R_VEL_FRWD { get; set; }
        [DataMember] public bool DoCT_BigStone_R_STOP { get; set; }
        [DataMember] public bool DoCT_BigStone_R_JOG_BKWD { get; set; }
        [DataMember] public bool DoCT_BigStone_R_JOG_FRWD { get; set; }
        /// <summary>
        /// Each of these Start flags has its own target value further down,
        /// AoCT_Nozzle_Z_Target_Pos_SET and AoCT_Nozzle_R_Target_Pos_SET. The class does not
        /// require that target to be set before the flag is raised.
        /// </summary>
        [DataMember] public bool DoCT_Nozzle_Z_To_Target_Pos_Start { get; set; }
        [DataMember] public bool DoCT_Nozzle_R_To_Target_Pos_Start { get; set; }
        /// <summary>
        /// Start and Done are stored as separate flags, and each defaults to false. Setting one
        /// does not clear the other, so a reader can see both true, or both still true from an
        /// earlier cycle.
        /// </summary>
        [DataMember] public bool DoWafer_Cleanning_Start { get; set; }
        [DataMember] public bool DoWafer_Cleanning_Done { get; set; }
        [DataMember] public bool DoCT_Cleanning_Start { get; set; }
        [DataMember] public bool DoCT_Cleanning_Done { get; set; }
        /// <summary>
        /// Extend and Retract are two independent outputs for each part. Nothing here stops both
        /// from being true at once, so any interlock must live in the code that sets them.
        /// </summary>
        [DataMember] public bool DoCleanning_LevelShift_Cylinder_Extend_Valve { get; set; }
        [DataMember] public bool DoCleanning_LevelShift_Cylinder_Retract_Valve { get; set; }
        [DataMember] public bool DoCleanning_BigOilStone_Extend_Valve { get; set; }
        [DataMember] public bool DoCleanning_BigOilStone_Retract_Valve { get; set; }
        [DataMember] public bool DoCleanning_SmallOilStone_Extend_Valve { get; set; }
        [DataMember] public bool DoCleanning_SmallOilStone_Retract_Valve { get; set; }
        [DataMember] public bool DoCleanning_AirBlow_Nozzle_OnValve { get; set; }
        [DataMember] public bool DoCleanning_AirBlow_Nozzle_OffValve { get; set; }
        [DataMember] public bool DoCleanning_WaterBlow_Nozzle_OnValve { get; set; }
        [DataMember] public bool DoCleanning_WaterBlow_Nozzle_OffValve { get; set; }
        [DataMember] public bool DoNozzle_Z_TO_Wafer_BrushPos { get; set; }
        [DataMember] public bool DoNozzle_Z_TO_PadCleanPos { get; set; }
        [DataMember] public bool DoNozzle_Z_TO_IntitalPos { get; set; }
        [DataMember] public bool DoNozzle_Z_TeachPos { get; set; }
        [DataMember] public bool DoNozzle_Z_ALRM_RESET { get; set; }
        [DataMember] public bool DoNozzle_Z_DISABLE { get; set; }
        [DataMember] public bool DoNozzle_Z_ENABLE { get; set; }
        /// <summary>
        /// This name contains a double underscore, unlike the other HOME_START members. Because it
        /// is also the serialized name, keep the spelling unless every reader and writer of this
        /// contract changes with it.
        /// </summary>
        [DataMember] public bool DoNozzle_Z__HOME_START { get; set; }
        [DataMember] public bool DoNozzle_Z_VEL_BKWD { get; set; }
        [DataMember] public bool DoNozzle_Z_VEL_FRWD { get; set; }
        [DataMember] public bool DoNozzle_Z_STOP { get; set; }
        [DataMember] public bool DoNozzle_Z_JOG_BKWD { get; set; }
        [DataMember] public bool DoNozzle_Z_JOG_FRWD { get; set; }
        /// <summary>
        /// The R group has both named-target flags, such as TO_PadCentral_Pos, and a general
        /// TO_TEACHPOS. Each is a separate boolean, and setting one leaves the others as they were.
        /// </summary>
        [DataMember] public bool DoNozzle_R_TO_PadCentral_Pos { get; set; }
        [DataMember] public bool DoNozzle_R_TO_PadEdge_Pos { get; set; }
        [DataMember] public bool DoNozzle_R_TO_Initial_Pos { get; set; }
        [DataMember] public bool DoNozzle_R_TO_TEACHPOS { get; set; }
        [DataMember] public bool DoNozzle_R_VEL_START { get; set; }
        [DataMember] public bool DoNozzle_R_ALRM_RESET { get; set; }
        [DataMember] public bool DoNozzle_R_DISABLE { get; set; }
        [DataMember] public bool DoNozzle_R_ENABLE { get; set; }
        [DataMember] public bool DoNozzle_R_HOME_START { get; set; }
        [DataMember] public bool DoNozzle_R_VEL_BKWD { get; set; }
        [DataMember] public bool DoNozzle_R_VEL_FRWD { get; set; }
        [DataMember] public bool DoNozzle_R_STOP { get; set; }
        [DataMember] public bool DoNozzle_R_JOG_BKWD { get; set; }
        [DataMember] public bool DoNozzle_R_JOG_FRWD { get; set; }
        /// <summary>
        /// Every numeric member is a double and accepts any value, including negatives, NaN and
        /// infinities. DataContractSerializer writes the last two as NaN and INF. The default is
        /// 0.0, which cannot be told apart from a real reading of zero.
        /// </summary>
        [DataMember] public double AiCleanning_BigStone_Nozzle_PRM { get; set; }
        /// <summary>
        /// Members ending in _CODE are doubles too. A whole number such as 12 round-trips as 12.0
        /// and compares equal to the integer 12. Integers beyond 2^53 lose precision in this type.
        /// </summary>
        [DataMember] public double AiNozzle_Z_System_CODE { get; set; }
        [DataMember] public double AiNozzle_Z_ALRM_CODE { get; set; }
        [DataMember] public double AiNozzle_Z_POS { get; set; }
        [DataMember] public double AiNozzle_Z_TRQ { get; set; }
        [DataMember] public double AiNozzle_Z_VEL { get; set; }
        [DataMember] public double AiNozzle_R_Error_CODE { get; set; }
        [DataMember] public double AiNozzle_R_ALRM_CODE { get; set; }
        [DataMember] public double AiNozzle_R_POS { get; set; }
        [DataMember] public double AiNozzle_R_TRQ { get; set; }
        [DataMember] public double AiNozzle_R_VEL { get; set; }
        [DataMember] public double AiNozzle_System_State { get; set; }
        /// <summary>
        /// The ACC, DEC, POS, VEL and JOG_DISTANCE settings are independent fields. The class does
        /// not check that DEC matches ACC or that POS lies within any limit. Callers must keep the
        /// values in the range the consumer expects.
        /// </summary>
        [DataMember] public double AoNozzle_Z_ACC_SET { get; set; }
        [DataMember] public double AoNozzle_Z_DEC_SET { get; set; }
        [DataMember] public double AoNozzle_Z_POS_SET { get; set; }
        [DataMember] public double AoNozzle_Z_VEL_SET { get; set; }
        [DataMember] public double AoNozzle_Z_JOG_DISTANCE { get; set; }
        [DataMember] public double AoNozzle_R_ACC_SET { get; set; }
        [DataMember] public double AoNozzle_R_DEC_SET { get; set; }
        [DataMember] public double AoNozzle_R_POS_SET { get; set; }
        [DataMember] public double AoNozzle_R_VEL_SET { get; set; }
        [DataMember] public double AoNozzle_R_JOG_DISTANCE { get; set; }
        /// <summary>
        /// The BigStone R readings mirror the nozzle readings above but have their own storage. A
        /// value written to AiNozzle_R_POS does not appear here.
        /// </summary>
        [DataMember] public double AiCT_BigStone_R_System_CODE { get; set; }
        [DataMember] public double AiCT_BigStone_R_ALRM_CODE { get; set; }
        [DataMember] public double AiCT_BigStone_R_POS { get; set; }
        [DataMember] public double AiCT_BigStone_R_TRQ { get; set; }
        [DataMember] public double AiCT_BigStone_R_VEL { get; set; }
        /// <summary>
        /// This is the only pressure value in the class, held as a double with no unit or range
        /// enforced here.
        /// </summary>
        [DataMember] public double AiCT_Clean_Box_PressureGet { get; set; }
        [DataMember] public double AoCT_BigStone_R_ACC_SET { get; set; }
        [DataMember] public double AoCT_BigStone_R_DEC_SET { get; set; }
        [DataMember] public double AoCT_BigStone_R_POS_SET { get; set; }
        [DataMember] public double AoCT_BigStone_R_VEL_SET { get; set; }
        [DataMember] public double AoCT_BigStone_R_JOG_DISTANCE { get; set; }
        /// <summary>
        /// Each named Z target has its own POS_SET and VEL_SET pair, separate from the general
        /// AoNozzle_Z_POS_SET and AoNozzle_Z_VEL_SET. Changing one pair leaves the general values
        /// untouched, and the reverse is also true.
        /// </summary>
        [DataMember] public double AoCT_Nozzle_Z_To_Initial_POS_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_Z_To_Initial_VEL_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_Z_To_CTBrush_Buffer_POS_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_Z_To_CTBrush_Buffer_VEL_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_Z_To_CTBrush_POS_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_Z_To_CTBrush_VEL_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_Z_To_WaferBrush_Buffer_POS_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_Z_To_WaferBrush_Buffer_VEL_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_Z_To_WaferBrush_POS_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_Z_To_WaferBrush_VEL_SET { get; set; }
        /// <summary>
        /// PadCentral uses a Pos_SET suffix, while PadEdge and Initial use POS_SET. These are
        /// distinct names to the serializer and to any lookup by name, so spell each as declared.
        /// </summary>
        [DataMember] public double AoCT_Nozzle_R_TO_PadCentral_Pos_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_R_TO_PadCentral_VEL_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_R_TO_PadEdge_POS_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_R_TO_PadEdge_VEL_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_R_TO_Initial_POS_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_R_TO_Initial_VEL_SET { get; set; }
        /// <summary>
        /// These two general target values pair with DoCT_Nozzle_Z_To_Target_Pos_Start and
        /// DoCT_Nozzle_R_To_Target_Pos_Start. They are plain storage, and assigning them starts
        /// nothing.
        /// </summary>
        [DataMember] public double AoCT_Nozzle_Z_Target_Pos_SET { get; set; }
        [DataMember] public double AoCT_Nozzle_R_Target_Pos_SET { get; set; }
        /// <summary>
        /// From here the members use upper-case DO_, DI_, AO_ and AI_ prefixes instead of the
        /// mixed-case forms above. The two forms are different names, so a lookup or mapping must
        /// use the exact form.
        /// </summary>
        [DataMember] public bool DO_CT_X_To_TeachPos { get; set; }
        [DataMember] public bool DO_CT_X_TO_InitialPos { get; set; }
        [DataMember] public bool DO_CT_X_ALRM_RESET { get; set; }
        [DataMember] public bool DO_CT_X_DISABLE { get; set; }
        [DataMember] public bool DO_CT_X_ENABLE { get; set; }
        [DataMember] public bool DO_CT_X_HOME_START { get; set; }
        [DataMember] public bool DO_CT_X_VEL_FRWD { get; set; }
        [DataMember] public bool DO_CT_X_VEL_BKWD { get; set; }
        [DataMember] public bool DO_CT_X_JOG_FRWD { get; set; }
        [DataMember] public bool DO_CT_X_JOG_BKWD { get; set; }
        [DataMember] public bool DO_CT_X_TO_CT_CleanPos { get; set; }
        /// <summary>
        /// The X position flags are independent booleans. Nothing stops several AT_ flags, for
        /// example AT_InitialPos and AT_CT_CleanPos, from being true together.
        /// </summary>
        [DataMember] public bool DI_CT_X_HOME_CPLT { get; set; }
        [DataMember] public bool DI_CT_X_AT_TeachPos { get; set; }
        [DataMember] public bool DI_CT_X_DIR_BKWD { get; set; }
        [DataMember] public bool DI_CT_X_DIR_FRWD { get; set; }
        [DataMember] public bool DI_CT_X_DISABLED { get; set; }
        [DataMember] public bool DI_CT_X_ENABLED { get; set; }
        [DataMember] public bool DI_CT_X_MOVING { get; set; }
        [DataMember] public bool DI_CT_X_Motor_ALM { get; set; }
        [DataMember] public bool DI_CT_X_AT_LeftLimPos { get; set; }
        [DataMember] public bool DI_CT_X_AT_RightLimPos { get; set; }
        [DataMember] public bool DI_CT_X_AT_InitialPos { get; set; }
        [DataMember] public bool DI_CT_X_AT_CT_CleanPos { get; set; }
        [DataMember] public bool DI_CT_X_AT_HomePos { get; set; }
        /// <summary>
        /// The X settings mix the _VEL_Set and _Pos_Set suffixes with _POS_SET and _VEL_SET. Each
        /// spelling is its own serialized name.
        /// </summary>
        [DataMember] public double AO_CT_X_ACC_SET { get; set; }
        [DataMember] public double AO_CT_X_DEC_SET { get; set; }
        [DataMember] public double AO_CT_X_POS_SET { get; set; }
        [DataMember] public double AO_CT_X_VEL_SET { get; set; }
        [DataMember] public double AO_CT_X_JOG_DISTANCE { get; set; }
        [DataMember] public double AO_CT_X_To_Initial_VEL_Set { get; set; }
        [DataMember] public double AO_CT_X_To_Initial_Pos_Set { get; set; }
        [DataMember] public double AO_CT_X_To_CT_CleanPos_VEL_Set { get; set; }
        [DataMember] public double AO_CT_X_To_CT_CleanPos_Pos_Set { get; set; }
        /// <summary>
        /// Only one X code value is declared, next to the position, torque and velocity readings.
        /// All of them default to 0.0 until set.
        /// </summary>
        [DataMember] public double AI_CT_X_ALRM_Code { get; set; }
        [DataMember] public double AI_CT_X_POS { get; set; }
        [DataMember] public double AI_CT_X_TRQ { get; set; }
        [DataMember] public double AI_CT_X_VEL { get; set; }
        /// <summary>
        /// AO_CT_X_To_WaferCleanPos_Set pairs with AO_CT_X_To_WaferClean_VEL_Set despite the
        /// different stem. Keep both names as they are, or the pairing by name breaks for any peer.
        /// </summary>
        [DataMember] public double AO_CT_X_To_BigOilStone_VEL_Set { get; set; }
        [DataMember] public double AO_CT_X_To_BigOilStone_Pos_Set { get; set; }
        [DataMember] public double AO_CT_X_To_SmallOil_Clean_VEL_Set { get; set; }
        [DataMember] public double AO_CT_X_To_SmallOil_Clean_Pos_Set { get; set; }
        [DataMember] public double AO_CT_X_To_WaferClean_VEL_Set { get; set; }
        [DataMember] public double AO_CT_X_To_WaferCleanPos_Set { get; set; }
        /// <summary>
        /// These later X outputs are additional to the DO_CT_X_ group declared earlier. Moving them
        /// within this class does not change the serialized order, which stays alphabetical.
        /// </summary>
        [DataMember] public bool DO_CT_X_Stop { get; set; }
        [DataMember] public bool DO_CT_X_TO_SmallOilPos { get; set; }
        [DataMember] public bool DO_CT_X_TO_WaferCleanPos { get; set; }
        [DataMember] public bool DO_CT_X_TO_BigOilStone_Pos { get; set; }
        /// <summary>
        /// These arrival flags pair by name with the DO_CT_X_TO_ outputs just above. Nothing in
        /// this class sets them when an output changes.
        /// </summary>
        [DataMember] public bool DI_CT_X_AT_BigOil_CleanPos { get; set; }
        [DataMember] public bool DI_CT_X_AT_SmallOil_CleanPos { get; set; }
        [DataMember] public bool DI_CT_X_AT_WaferClean_Pos { get; set; }

        public void Update(IDeviceData data)
        {
        }
    }
}
