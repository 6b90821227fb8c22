/*
 * Holds one module's settings as plain public auto-properties: a string Module, a long run of bool
 * flags whose names start with DoEC, and a shorter run of double values whose names start with
 * AoEC. Every property is marked for data-contract serialization, so the whole object can be
 * written out and read back as one unit. No setter checks or links values, and every getter
 * returns what was last set. Names repeat in groups per axis or station (Z1 to Z5, CTA to CTE,
 * Brush1 and Brush2), but each property stands alone and changing one never affects another.
 */
using System;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Serializable makes the type usable by serializers that work on the runtime fields.
    /// DataContract, on the next line, takes precedence for DataContractSerializer, which only
    /// writes the members marked DataMember. The class has no constructor, so a fresh or
    /// deserialized instance starts from the type defaults.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class WELMENEXData
    {
        /// <summary>
        /// Module is the only string member and defaults to null; nothing here requires it to be
        /// set before the object is serialized. A null value stays null through a round trip.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Module { get; set; }
        /// <summary>
        /// Each bool flag defaults to false, and a payload that lacks the element also leaves it
        /// false. For example, data written before a flag was added reads back with that flag off.
        /// The property name is the element name, so every flag must keep its exact spelling and
        /// casing to keep matching stored data.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_PT_Rotating_Vaccuum_Low_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_PT_PadVac_BreakVac_Opened_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_PT_BreakVac_PadVac_Opened_ByPass { get; set; }

        /// <summary>
        /// The trailing remarks of the form X-&gt;Y tie a flag to an action name, for reference
        /// only; nothing in the class reads or checks them.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_PT_Rotating_PadVac_OffValved_ByPass { get; set; }//PT_Rotating->OnRotation

        /// <summary>
        /// Some flags end in Bypass and others in ByPass. XML element names are case-sensitive, so
        /// the two spellings are different contract names and must not be made uniform without also
        /// converting stored data.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_InPut_Tray_Extended_FrontDoor_UnOpen_Bypass { get; set; }//CR->LoadWafer

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Input_TankDoor_ExtendedCR_Z1_NOT_InitialPos_Bypass { get; set; }//TankDoor->Retract

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Input_UpDoor_Close_CR_Z1_NOT_InitialPos_Bypass { get; set; }//InPut_UpDoor->Close

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_InPut_FrontDoor_Close_Tank_Tray_Not_RetractPos_Bypass { get; set; }//InPut_FrontDoor->Close

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_InPut_UpDoor_Open_SprayDIW_OnValved_ByPass { get; set; }//InPut_UpDoor->Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_SprayDIW_Open_InPut_FrontDoor_Not_ClosPos_ByPass { get; set; }//InPut_SprayDIW->Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_SprayDIW_Open_InPut_UpDoor_NOT_ClosePos_ByPass { get; set; }//InPut_SprayDIW->Open

        /// <summary>
        /// This flag and the one three properties below share the same trailing remark but differ
        /// in Z1 versus Z2. They are separate values, and setting one leaves the other unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush1_Clamp_To_ClosePos_CR_Z1_Not_InitialPos_ByPass { get; set; }//Brush1_Clamp->Close

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush1_TankDoor_Open_CR_Z1_Not_InitialPos_ByPass { get; set; }//Brush1_TankDoor->Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush1_Clamp_To_ClosePos_CR_Z2_Not_InitialPos_ByPass { get; set; }//Brush1_Clamp->Close

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush1_TankDoor_Close_CR_Z2_Not_InitialPos_ByPass { get; set; }//Brush1_TankDoor->Close

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush1_TotalValve_On_TankDoor_NOT_ClosPos_ByPass { get; set; }//Brush1_totalValveOn->

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush1_TankDoor_Open_TotalValve_Opened_ByPass { get; set; }//Brush1_TankDoor->Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush1_TankDoor_Open_RollerDIW_OnValved_ByPass { get; set; }//Brush1_TankDoor->Open

        /// <summary>
        /// The Brush2 group repeats checks of the same kind as the Brush1 group above, but with its
        /// own names and spellings. Code that handles Brush1 and Brush2 in parallel cannot build
        /// one set of names from the other by swapping the number.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush2_BrushChamp_TO_ClosePos_CR_Z2_Not_InitialPos_ByPass { get; set; }//Brush2_Open_Close

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush2_BankDoor_To_ClosPos_CR_Z2_Not_InitialPos_ByPass { get; set; }//Brus2_TankDoor_UpDown

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush2_TotalValve_Open_TankDoor_Not_ClosePos_ByPass { get; set; }//Brush2_TotalValveOn

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush2_TankDoor_Open_TotalValve_OnStarted_ByPass { get; set; }//Brush_TankDoor_UpDown

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Brush2_TankDoor_Open_RollerDIW_OnStarted_ByPass { get; set; }//Brush_TankDoor_UpDown

        /// <summary>
        /// These two flags cover the CR_Y move against Z1 and against Z2 separately, so each
        /// condition can be turned on or off without touching the other.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Y_Move_CR_Z1_Not_InitialPos_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Y_Move_CR_Z2_Not_InitialPos_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Y_To_Spinner_TurnTablePos_PuttingDoor_Not_OpenPos_ByPass { get; set; }//Spinner_PuttingDoor

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Y_To_Spinner_TurnTablePos_WaterCover_NOT_UpPos_ByPass { get; set; }//Spinner_WaterCover_Up_Down

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Y_To_Spinner_TurnTablePos_Z2_R_Not_LevelPos_ByPass { get; set; }//CR_Z2_R_Rotating

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Y_To_Spinner_TurnTablePos_SpinnerNozzle_Not_InitialPos_ByPass { get; set; }//spinner_nozzle_shift

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z1_To_InPut_Pos_Input_Updoor_Not_OpenPos_ByPass { get; set; }//put wafer to Tray

        /// <summary>
        /// This flag has no ByPass suffix, unlike most of its neighbours. Its serialized name is
        /// exactly as written, so it must be referenced by that name.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z1_To_InPut_Pos_CR_Y_Not_TeachPos { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z1_To_InPut_Pos_CR_Z1_Clamp_Not_Open_ByPass { get; set; }//CR_Z1_Clamp->Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z2_To_Brush_Z2_Clamp_Not_VerticalPos_ByPass { get; set; }//CR_Z2_R_Rotating->Vertical

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z2_To_Brush_Z2_Clamp_NOT_OpenPos_ByPass { get; set; }//CR_Z2_Clamp->Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z2_UpDown_Brush_TankDoor_ByPass { get; set; }//CR_Z2_UpDown(Put/Get)->TankDoor

        /// <summary>
        /// Another flag with no ByPass suffix; like the one above, its name is its contract name.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z2_Move_CR_Y_Not_AT_Brush { get; set; }//CR_Z2_Move->CR_Y_AT_Brush

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z2_To_Brush1_Brush1Clamp_NOT_AT_OpenPos_ByPass { get; set; }//CR_Z2_Move->Brush1Clamp_AtOpen

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z2_To_Brush2_Brush2Clamp_NOT_AT_OpenPos_ByPass { get; set; }//CR_Z2_Move->Brush2Clamp_AtOpen

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z2_R_Rotating_CR_Z_NOT_TrunOver_Pos_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_SpinnerRotating_Water_Cover_NOT_UpPos_ByPass { get; set; }//Spinner_Rotating->Watercover_UpPos

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Spinner_Rotating_Gripper_NOT_SensorPos_ByPass { get; set; }//Spinner_Rotating->Gripper_SensorPos

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Spinner_PuttingDoor_Open_SeallingDoor_Not_OpenPos_ByPass { get; set; }//Spinner_PuttingDoor->Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_SpinnerPuttingDoor_Close_CR_Z2_Not_InitialPos_ByPass { get; set; }//Spinner_PuttingDoor->Close

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_SpinnerSealling_Door_Open_SprayingValveOn_ByPass { get; set; }//Spinner_SeallingDoor->Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_SpinnerGetingDoor_Open_SeallingDoor_not_open_ByPass { get; set; }//Spinner_GetingDoor_Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_SpinnerWaterCover_Down_Motor_Rotating_ByPass { get; set; }//Spinner_WaterCover_Down

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_SpinnerWaterCover_Up_Swing_Motor_not_InitialPos_ByPass { get; set; }//Spinner_WaterCover_Up

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_SpinnerSwing_Arm_Up_SprayingValveOn_ByPass { get; set; }//Spinner_Swing_Arm_Up

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_SpinnerSwing_Arm_WaterCover_Crash_ByPass { get; set; }//Spinner_Swing_Arm_WaterCover

        /// <summary>
        /// The Z1, Z2 and Z3 flags below follow a similar pattern of move, rotation and
        /// grinding-start checks. Each axis still has its own properties, and the spelling and
        /// casing vary between axes, for example TT_moving for Z1 and Z2 against TT_Moving for Z3.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z1_Z_Move_TT_unKnown_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z1_R_Rotating_Spindle_Motor_Flowlimit_ByPass { get; set; }//Z1_R_Rotating

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z1_GrindingStart_WheelCooling_FlowLow_ByPass { get; set; }//Z1_GrindingStart

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z1_Z_Move_TT_moving_ByPass { get; set; }//Z1_Z_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z2_Z_Move_TT_unKnown_ByPass { get; set; }//Z2_Z_Move

        /// <summary>
        /// The Z2 group has an extra NCG1_R check, and the Z3 group has a matching NCG2_R check. Z1
        /// has none, so the three axis groups are not the same size.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z2_Z_NCG1_R_NOT_InitialPos_Bypass { get; set; }//Z2_Z_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z2_R_Rotating_Spindle_Motor_Flowlimit_ByPass { get; set; }//Z2_R_Rotating

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z2_GrindingStart_WheelCooling_FlowLow_ByPass { get; set; }//Z2_GrindingStart

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z2_Z_Move_TT_moving_ByPass { get; set; }//Z2_Z_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z3_Z_Move_TT_unKnown_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z3_Z_NCG2_R_NOT_InitialPos_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z3_R_Rotating_Spindle_Motor_Flowlimit_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z3_GrindingStart_WheelCooling_FlowLow_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z3_Z_Move_TT_Moving_ByPass { get; set; }

        /// <summary>
        /// The NCG1 and NCG2 groups each hold four flags of the same kind. One of them,
        /// TT_MOVE_..._NOT_InitialPos, reuses the TT_MOVE prefix that also appears on the
        /// table-move flags further down.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_NCG1_Working_CoolingWater_Low_ByPass { get; set; }//NCG1_Working

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_NCG1_R_Z2_Z_Not_InitialPos_ByPass { get; set; }//NCG1_Z_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TT_MOVE_NCG1_NOT_InitialPos_ByPass { get; set; }//TT_MOVE

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_NCG1_Working_CoolWater_Off_NCG1_Z_AT_WorkingStartPos_ByPass { get; set; }//NCG1_Working

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_NCG2_Working_CoolingWater_Low_ByPass { get; set; }//NCG2_Working

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_NCG2_TTV_Z3_Z_Not_InitialPos_ByPass { get; set; }//NCG2_Z_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TT_MOVE_NCG2_NOT_InitialPos_ByPass { get; set; }//TT_MOVE

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_NCG2_Working_CoolWater_Off_NCG2_Z_AT_WorkingStartPos_ByPass { get; set; }//NCG2_Working

        /// <summary>
        /// IPG1 and IPG2 each get three flags. The IPG1 off-valve flag lacks the IPG1 prefix that
        /// its IPG2 counterpart carries, so the two cannot be matched by a simple name rule.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_IPG1_Dow_CoolwaterFlow_Low_ByPass { get; set; }//IPG1_Down

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Coolwater_OffValve_IPG1_Down_ByPass { get; set; }//CoolWater_Off

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_IPG1_Down_TT_Not_FrontPos_ByPass { get; set; }//IPG1_Down

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_IPG2_Dow_CoolwaterFlow_Low_ByPass { get; set; }//IPG2_Down

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_IPG2_Coolwater_OffValve_IPG2_Down_ByPass { get; set; }//CoolWater_Down

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_IPG2_Down_TT_Not_FrontPos_ByPass { get; set; }//IPG2_Down

        /// <summary>
        /// The Z4 flags cover its pushing cylinders rather than spindle motion. Z4 has no spindle
        /// current or wheel-cooling flags among these properties.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z4_CMPX_Move_Z4_Wheel_PushingCylinder_Not_RetractPos_ByPass { get; set; }//Z4_CMPX_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z4_Wheel_PushingCylinder_Move_Z4CMP_Not_TeachPos_ByPass { get; set; }//Z4_Wheel_PushingCylinder_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z4_Brush_PushingCylinderRetract_WaterGaterCylinder_NOT_ExtendPos_ByPass { get; set; }//Z4_Brush_PushingCylinderRetract

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z4_Brush_PushingCylinder_Retract_WaterGaterCylinder_Retract_ByPass { get; set; }//Z4_Brush_PushingCylinder_Retract

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z4_Wheel_PushingCylinder_Extend_TT_UnKnown_ByPass { get; set; }//Z4_Wheel_PushingCylinder_Extend

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z4_Brush_PushingCylinder_Extend_TT_UnKnown_ByPass { get; set; }//Z4_Brush_PushingCylinder_Extend

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CT_Nozzle_Z_Move_CT_Nozzle_Z_NOT_InitialPos_ByPass { get; set; }//CT_Nozzle_Z_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CT_Nozzle_Z_Move_CT_LevelShift_Cylinder_not_TeachPos_ByPass { get; set; }//CT_Nozzle_Z_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CT_Nozzle_Z_With_CTSmallOilStone_Crash_ByPass { get; set; }//CT_Nozzle_Z_Down

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CTOilStone_Move_CT_LevelShift_Cylinder_not_TeachPos_ByPass { get; set; }//CT_OilStone_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CT_SmallOilStone_Down_CT_Nozzle_Z_NOT_InitialPos_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CT_LevelShift_Cylinder_Move_OilStone_Not_UpPos_ByPass { get; set; }//CT_LevelShift_Cylinder_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CT_LevelShift_Cylinder_Move_CT_Nozzle_Not_UpPos_ByPass { get; set; }//CT_LevelShift_Cylinder_Move

        /// <summary>
        /// This flag has no ByPass suffix and, unlike the TTMove flags after it, names no axis. It
        /// is still a plain independent bool.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TTMoving_Grinding { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TTMove_Z1_Z_Not_InitialPos_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TTMove_Z2_Z_Not_InitialPos_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TTMove_Z3_Z_Not_InitialPos_ByPass { get; set; }

        /// <summary>
        /// TT_Move, TTMove and TT_MOVE all occur as prefixes in this class. Any lookup by name
        /// prefix has to allow for all three forms.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TT_Move_Z4_Wheel_PushingCylinder_Not_UpPos_ByPass { get; set; }//TT_TT_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TT_Move_Z4_Brush_PushingCylinder_Not_UpPos_ByPass { get; set; }//TT_TT_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TTMove_IPG1_Not_UpValve_ByPass { get; set; }//TT_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TT_Move_IPG2_Not_UpValve_ByPass { get; set; }//TT_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TTMove_CT_BigOilStone_Not_UpPos_ByPass { get; set; }//TT_Move

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_TTMove_CT_SmallOilStone_Not_UpPos_ByPass { get; set; }//TT_Move

        /// <summary>
        /// These five flags repeat one check for CTA through CTE. This is the only group lettered
        /// rather than numbered.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CTA_R_Move_Motor_Cooling_FlowLow_ByPass { get; set; }//CTA_R_Rotating

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CTB_R_Move_Motor_Cooling_FlowLow_ByPass { get; set; }//CTB_R_Rotating

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CTC_R_Move_Motor_Cooling_FlowLow_ByPass { get; set; }//CTC_R_Rotating

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CTD_R_Move_Motor_Cooling_FlowLow_ByPass { get; set; }//CTD_R_Rotating

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CTE_R_Move_Motor_Cooling_FlowLow_ByPass { get; set; }//CTE_R_Rotating

        /// <summary>
        /// The chuck-table pressure flags run from Z1 to Z5, one more axis than the spindle-related
        /// groups. Z4 and Z5 have no matching spindle flags or setpoints here.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z1_GrindingStart_ChuckTable_PressureLow_ByPass { get; set; }//Z1_GrindingStart

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z2_GrindingStart_ChuckTable_PressureLow_ByPass { get; set; }//Z2_GrindingStart

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z3_GrindingStart_ChuckTable_PressureLow_ByPass { get; set; }//Z3_GrindingStart

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z4_GrindingStart_ChuckTable_PressureLow_ByPass { get; set; }//Z4_GrindingStart

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z5_GrindingStart_ChuckTable_PressureLow_ByPass { get; set; }//Z5_GrindingStart

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z1_To_Brush1_Brush1_Not_Open_ByPass { get; set; }//CR_Z1_Clamp_Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z2_To_Brush2_Put_Brush2_Not_Open_ByPass { get; set; }//CR_Z2_Clamp_Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z2_To_Brush2_Get_Brush2_Not_Open_ByPass { get; set; }//CR_Z2_Clamp_Open

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_CR_Z2_To_Brush2_CR_Z2_Clamp_Not_Open_ByPass { get; set; }//CR_Z2_Clamp_Open

        /// <summary>
        /// The three HighALM flags share their axis and wording with the three current setpoints
        /// that follow. The class does not link a flag to its setpoint: turning a flag on leaves
        /// its value in place, and changing a value does not touch the flag.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z1_Spindle_CurrentFlow_HighALM_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z2_Spindle_CurrentFlow_HighALM_ByPass { get; set; }

        [System.Runtime.Serialization.DataMember]
        public bool DoEC_Z3_Spindle_CurrentFlow_HighALM_ByPass { get; set; }

        /// <summary>
        /// AoEC doubles default to 0.0 when unset or missing from a payload. For example, data
        /// without this element reads back with a limit of 0 mA rather than keeping any earlier
        /// value. No range check is applied, so negative values, NaN and infinities are stored as
        /// given.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double AoEC_Z1_Spindle_CurrentFlow_Alarm_Set { get; set; }//mA

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Z2_Spindle_CurrentFlow_Alarm_Set { get; set; }//mA

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Z3_Spindle_CurrentFlow_Alarm_Set { get; set; }//mA

        /// <summary>
        /// Both TT air values are in Kpa, per the trailing remarks. The class does not enforce any
        /// order between them: LowPressureSET may be set above, below or equal to LowLimit_Set.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double AoEC_TT_AirFlow_LowPressureSET { get; set; }//Kpa

        [System.Runtime.Serialization.DataMember]
        public double AoEC_TT_AirFlow_LowLimit_Set { get; set; }//Kpa


        /// <summary>
        /// The flow values from here on are in L/min, per the trailing remarks. Like the other
        /// doubles, they are not limited to positive values.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double AoEC_InPut_Spary_DIW_Flow_Set { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Brush1_SprayDIW_Flow_Set { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Brush1_RollerDIW_Flow_Set { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Brush1_Spray_Chem_A_FlowSet { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Brush1_Spray_Chem_D_FlowSet { get; set; }//L/min

        /// <summary>
        /// Brush2 flow names end in FlowSet or flowSet, while their Brush1 counterparts use
        /// Flow_Set or FlowSet. Each must be used exactly as spelled, since the serialized element
        /// names follow the property names.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double AoEC_Brush2_SprayDIW_FlowSet { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Brush2_RollerDIW_FlowSet { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Brush2_Spray_ChemB_flowSet { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Brush_2_Spray_ChemC_flowSet { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Spinner_Front_SprayA_DIW_FlowSet { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Spinner_Front_SprayB_DIW_FlowSet { get; set; }//L/min

        /// <summary>
        /// The spinner group mixes DIW, N2 and DIO3 values under one naming scheme. The medium
        /// appears only in the name, and every value is an unrestricted double.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double AoEC_Spinner_Back_Spray_DIW_FlowSet { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Spinner_Back_Spray_N2_FlowSet { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Spinner_Front_SprayA_DIO3_FlowSet { get; set; }//L/min

        [System.Runtime.Serialization.DataMember]
        public double AoEC_Spinner_Remove_Electrostatic_N2_FlowSet { get; set; }//L/min


        /// <summary>
        /// This chuck-table Kpa limit is separate from the TT air values above, and setting one
        /// does not update the other.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double AoEC_ChurkTable_AirFlow_LowLimit_Set { get; set; }//Kpa

        public void Update(Torrozo.Core.Common.DeviceData.IDeviceData data)
        {

        }


    }
}
