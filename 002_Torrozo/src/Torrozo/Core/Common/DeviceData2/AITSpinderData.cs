/*
 * Holds one flat record of named values for a single module: a string Module, bool flags named
 * after valves, doors, sensors and motors, and double readings and settings named after flows,
 * pressures and motor axes. Every member is an auto-property with no logic, so each value stays
 * exactly as last assigned, and no member reads or changes another. Any consistency between
 * related members, such as an Up flag and its Down partner or a command flag and its matching
 * feedback flag, depends on the code that fills the object. The object travels as one IDeviceData
 * instance, and its members are serialized together through the DataContract and Serializable
 * attributes.
 */
using System;
using System.Runtime.Serialization;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.Common;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Because of DataContract, a DataContractSerializer writes only members marked DataMember, and
    /// each is written under its exact property name. Renaming a property therefore changes the
    /// serialized name, and data written under the old name will no longer fill it. Without an
    /// explicit Order, these members are serialized in alphabetical order, not in declaration
    /// order. During deserialization, a member missing from the input keeps its default: false for
    /// bool, 0.0 for double and null for the string.
    /// </summary>
    [Serializable, DataContract]
    public class AITSpinderData : MIDEVO.Framework.Common.CommonData.NotifiableItem, IDeviceData
    {

        /// <summary>
        /// This is the only reference-typed member, so it stays null until it is assigned or
        /// deserialized. Code that builds keys or text from it has to handle that null.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        /// <summary>
        /// Each valve in this block has an independent pair of flags, one per direction or state.
        /// The class does not stop both flags of a pair from being true at the same time, or both
        /// false. Readers should not infer one flag of a pair from the other.
        /// </summary>
        [DataMember]
        public bool DiPuttingDoor_UP_ValveStarted { get; set; }
        [DataMember]
        public bool DiPuttingDoor_Down_ValveStarted { get; set; }
        [DataMember]
        public bool DiGetingDoor_UP_ValveStarted { get; set; }
        [DataMember]
        public bool DiGettingDoor_Down_ValveStarted { get; set; }
        [DataMember]
        public bool DiSeallingDoor1_Open_ValveStarted { get; set; }
        [DataMember]
        public bool DiSeallingDoor1_Close_ValveStarted { get; set; }
        [DataMember]
        public bool DiSeallingDoor3_Open_ValveStarted { get; set; }
        [DataMember]
        public bool DiSeallingDoor3_Close_ValveStarted { get; set; }
        [DataMember]
        public bool DiWater_Cover_Up_ValveStarted { get; set; }
        [DataMember]
        public bool DiWater_Cover_Down_ValveStarted { get; set; }
        [DataMember]
        public bool DiSwing_Arm_Up_ValveStarted { get; set; }
        [DataMember]
        public bool DiSwing_Arm_Down_ValveStarted { get; set; }
        [DataMember]
        public bool DiFrontSpray_DIWFlow_OnValveStarted { get; set; }
        [DataMember]
        public bool DiFrontSpray_DIWFlow_OffValveStarted { get; set; }
        [DataMember]
        public bool DiBackSpray_DIWFlow_OnValveStarted { get; set; }
        [DataMember]
        public bool DiBackSpray_DIWFlow_OffValveStarted { get; set; }
        [DataMember]
        public bool DiFrontSpray_N2Flow_OnValveStarted { get; set; }
        [DataMember]
        public bool DiFrontSpray_N2Flow_OffValveStarted { get; set; }
        [DataMember]
        public bool DiBackSpray_N2Flow_OnValveStarted { get; set; }
        [DataMember]
        public bool DiBackSpray_N2Flow_OffValveStarted { get; set; }
        [DataMember]
        public bool DiFrontSpray_DIO3Flow_OnValveStarted { get; set; }
        [DataMember]
        public bool DiFrontSpray_DIO3Flow_OffValveStarted { get; set; }
        [DataMember]
        public bool DiDIW_DIO3Flow_OnValveStarted { get; set; }
        [DataMember]
        public bool DiDIW_DIO3Flow_OffValveStarted { get; set; }
        [DataMember]
        public bool DiOzonizerReclaim_OnValveStarted { get; set; }
        [DataMember]
        public bool DiOzonizerReclaim_OffValveStarted { get; set; }
        [DataMember]
        public bool DiWasteDischarge_OnValveStarted { get; set; }
        [DataMember]
        public bool DiWasteDischarge_OffValveStarted { get; set; }

        /// <summary>
        /// Unlike its neighbours, this flag has no matching On member in the class. It is
        /// serialized and deserialized under its own name only.
        /// </summary>
        [DataMember]
        public bool DiOffValveStarted { get; set; }

        [DataMember]
        public bool DiRemove_Electrostatic_N2_OnValveStarted { get; set; }

        [DataMember]
        public bool DiRemove_Electrostatic_N2_OffValveStarted { get; set; }

        /// <summary>
        /// These flags report end positions in pairs, such as Up and Down or Open and Close. Both
        /// flags of a pair can be false together, for example while the part is moving between its
        /// ends, so a false value alone does not prove that the part is at the opposite end.
        /// </summary>
        [DataMember]
        public bool DiPuttingDoor_AT_Up_Pos { get; set; }

        [DataMember]
        public bool DiPuttingDoor_AT_Down_Pos { get; set; }
        [DataMember]
        public bool DiGetingDoor_AT_UP_Pos { get; set; }
        [DataMember]
        public bool DiGettingDoor_AT_Down_Pos { get; set; }
        [DataMember]
        public bool DiSeallingDoor1_AT_Open_Pos { get; set; }
        [DataMember]
        public bool DiSeallingDoor1_AT_Close_Pos { get; set; }
        /// <summary>
        /// SeallingDoor2 and SeallingDoor4 appear only as position flags. Unlike doors 1 and 3,
        /// they have no ValveStarted flag and no Do valve member in this class.
        /// </summary>
        [DataMember]
        public bool DiSeallingDoor2_AT_Open_Pos { get; set; }
        [DataMember]
        public bool DiSeallingDoor2_AT_Close_Pos { get; set; }
        [DataMember]
        public bool DiSeallingDoor3_AT_Open_Pos { get; set; }
        [DataMember]
        public bool DiSeallingDoor3_AT_Close_Pos { get; set; }
        [DataMember]
        public bool DiSeallingDoor4_AT_Open_Pos { get; set; }
        [DataMember]
        public bool DiSeallingDoor4_AT_Close_Pos { get; set; }
        [DataMember]
        public bool DiWater_Cover_AT_Up_Pos { get; set; }
        [DataMember]
        public bool DiWater_Cover_AT_Down_Pos { get; set; }
        [DataMember]
        public bool DiSwing_Arm_AT_Up_Pos { get; set; }
        [DataMember]
        public bool DiSwing_Arm_AT_Down_Pos { get; set; }
        /// <summary>
        /// Each access port has only a Close position flag, so an open port is visible here only as
        /// that flag being false.
        /// </summary>
        [DataMember]
        public bool DiAccessPort1_AT_Close_Pos { get; set; }
        [DataMember]
        public bool DiAccessPort2_AT_Close_Pos { get; set; }
        /// <summary>
        /// These wafer and gripper flags are plain booleans like the rest. A default of false is
        /// indistinguishable from a value that was read as false.
        /// </summary>
        [DataMember]
        public bool DiWafer_Exist { get; set; }
        [DataMember]
        public bool DiWafer_TiltDetection_Pos1 { get; set; }
        [DataMember]
        public bool DiWafer_TiltDetection_Pos2 { get; set; }
        [DataMember]
        public bool DiGripper1_Postion_Pos { get; set; }
        [DataMember]
        public bool DiGripper2_Postion_Pos { get; set; }
        [DataMember]
        public bool DiGripper3_Postion_Pos { get; set; }
        [DataMember]
        public bool DiGripper4_Postion_Pos { get; set; }
        /// <summary>
        /// The N2 alarm flags come in High and Low pairs, each with a Before and an After variant.
        /// All four are stored independently.
        /// </summary>
        [DataMember]
        public bool DiBank_Liquid_LeveL_Alarm { get; set; }
        [DataMember]
        public bool DiSprayer_N2_Hight_ALARM_After { get; set; }
        [DataMember]
        public bool DiSprayer_N2_LOW_ALARM_After { get; set; }
        [DataMember]
        public bool DiSprayer_N2_Hight_ALARM_Before { get; set; }
        [DataMember]
        public bool DiSprayer_N2_LOW_ALARM_Before { get; set; }
        /// <summary>
        /// This block carries the status flags for the nozzle swing motor: completion, direction,
        /// enable state, motion, alarm and position-reached flags. ENABLED and DISABLED, and
        /// DIR_FRWD and DIR_BKWD, are separate flags, so the class keeps no rule that exactly one
        /// of each pair is set.
        /// </summary>
        [DataMember]
        public bool DiNozzle_SwingMotor_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_CPLT { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_DISABLED { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_ENABLED { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_MOVING { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_motor_ALM { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_AT_HomePos { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_AT_SetPos1 { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_AT_SetPos2 { get; set; }
        [DataMember]
        public bool DiNozzle_SwingMotor_AT_SetPos3 { get; set; }
        /// <summary>
        /// This group for the rotating motor mirrors the nozzle swing status flags. It has no
        /// HOME_CPLT or AT_HomePos member, and it reports one teach position instead of three set
        /// positions.
        /// </summary>
        [DataMember]
        public bool DiRotatingMotor_CPLT { get; set; }
        [DataMember]
        public bool DiRotatingMotor_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiRotatingMotor_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiRotatingMotor_DISABLED { get; set; }
        [DataMember]
        public bool DiRotatingMotor_ENABLED { get; set; }
        [DataMember]
        public bool DiRotatingMotor_MOVING { get; set; }
        [DataMember]
        public bool DiRotatingMotor_motor_ALM { get; set; }
        [DataMember]
        public bool DiRotatingMotor_AT_TeachPos { get; set; }
        [DataMember]
        public bool DiSpinder_RotatingMotor_AT_SetPos { get; set; }
        [DataMember]
        public bool DiSpinder_RotatingMotor_Vel_Reached { get; set; }
        [DataMember]
        public bool DiSpinner_Static_Elimination_baRion_level_alarm_Sensor { get; set; }
        [DataMember]
        public bool DiSpinner_StaticRemoval_rodStatus_Alarm_Output { get; set; }
        [DataMember]
        public bool DiSpinner_StaticRemovalRod_Alarm_Output { get; set; }
        /// <summary>
        /// Front spray A and B each have separate Total On and Total Off flags, which are
        /// independent of the per-medium spray flags above.
        /// </summary>
        [DataMember]
        public bool DiSpinner_FrontSprayA_Total_OnValveStarted { get; set; }
        [DataMember]
        public bool DiSpinner_FrontSprayA_Total_OffValveStarted { get; set; }
        [DataMember]
        public bool DiSpinner_FrontSprayB_Total_OnValveStarted { get; set; }
        [DataMember]
        public bool DiSpinner_FrontSprayB_Total_OffValveStarted { get; set; }


        /// <summary>
        /// These four position-reached flags share name parts with the Initial, Center, LeftEdge
        /// and RightEdge Pos and Vel settings near the end of the class. Nothing in this class
        /// links a setting to its flag.
        /// </summary>
        [DataMember]
        public bool DiSpinder_Nozzle_SwingMotor_AT_Initial_Pos { get; set; }

        [DataMember]
        public bool DiSpinder_Nozzle_SwingMotor_AT_CenterPos { get; set; }

        [DataMember]
        public bool DiSpinder_Nozzle_SwingMotor_AT_LeftEdgePos { get; set; }

        [DataMember]
        public bool DiSpinder_Nozzle_SwingMotor_AT_RightEdgePos { get; set; }

        /// <summary>
        /// Members with the Do prefix start here. Setting one only stores the bool: it does not
        /// change the related Di flag in this object.
        /// </summary>
        [DataMember]
        public bool DoSpinder_Nozzle_SwingMotor_To_TargetPos_Start { get; set; }

        [DataMember]
        public bool DoSystemStart { get; set; }

        [DataMember]
        public bool DoBrushDone { get; set; }
        /// <summary>
        /// These valve flags mirror the Di ValveStarted pairs above, under the same base names. On
        /// and Off, or Up and Down, are separate properties, so the class allows both flags of a
        /// pair to be true together.
        /// </summary>
        [DataMember]
        public bool DoPuttingDoor_UP_Valve { get; set; }
        [DataMember]
        public bool DoPuttingDoor_Down_Valve { get; set; }
        [DataMember]
        public bool DoGetingDoor_UP_Valve { get; set; }
        [DataMember]
        public bool DoGettingDoor_Down_Valve { get; set; }
        [DataMember]
        public bool DoSeallingDoor1_Open_Valve { get; set; }
        [DataMember]
        public bool DoSeallingDoor1_Close_Valve { get; set; }
        [DataMember]
        public bool DoSeallingDoor3_Open_Valve { get; set; }
        [DataMember]
        public bool DoSeallingDoor3_Close_Valve { get; set; }
        [DataMember]
        public bool DoWater_Cover_Up_Valve { get; set; }
        [DataMember]
        public bool DoWater_Cover_Down_Valve { get; set; }
        [DataMember]
        public bool DoSwing_Arm_Up_Valve { get; set; }
        [DataMember]
        public bool DoSwing_Arm_Down_Valve { get; set; }
        [DataMember]
        public bool DoFrontSpray_DIWFlow_OnValve { get; set; }
        [DataMember]
        public bool DoFrontSpray_DIWFlow_OffValve { get; set; }
        [DataMember]
        public bool DoBackSpray_DIWFlow_OnValve { get; set; }
        [DataMember]
        public bool DoBackSpray_DIWFlow_OffValve { get; set; }
        [DataMember]
        public bool DoFrontSpray_N2Flow_OnValve { get; set; }
        [DataMember]
        public bool DoFrontSpray_N2Flow_OffValve { get; set; }
        [DataMember]
        public bool DoBackSpray_N2Flow_OnValve { get; set; }
        [DataMember]
        public bool DoBackSpray_N2Flow_OffValve { get; set; }
        [DataMember]
        public bool DoFrontSpray_DIO3Flow_OnValve { get; set; }
        [DataMember]
        public bool DoFrontSpray_DIO3Flow_OffValve { get; set; }
        [DataMember]
        public bool DoDIW_DIO3Flow_OnValve { get; set; }
        [DataMember]
        public bool DoDIW_DIO3Flow_OffValve { get; set; }
        [DataMember]
        public bool DoOzonizerReclaim_OnValve { get; set; }
        [DataMember]
        public bool DoOzonizerReclaim_OffValve { get; set; }
        [DataMember]
        public bool DoWasteDischarge_OnValve { get; set; }
        [DataMember]
        public bool DoWasteDischarge_OffValve { get; set; }
        [DataMember]
        public bool DoRemove_Electrostatic_N2_OnValve { get; set; }
        [DataMember]
        public bool DoRemove_Electrostatic_N2_OffValve { get; set; }
        /// <summary>
        /// These three teach-position flags correspond by name to the AT_SetPos1 to AT_SetPos3
        /// flags and to the POS1_SET to POS3_SET values of the nozzle swing motor.
        /// </summary>
        [DataMember]
        public bool DoNozzle_SwingMotor_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_TO_TEACHPOS2 { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_TO_TEACHPOS3 { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_VEL_START { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_DISABLE { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_ENABLE { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_HOME_START { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_STOP { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoNozzle_SwingMotor_JOG_FRWD { get; set; }
        /// <summary>
        /// The rotating motor has a single TO_TeachPos command, and unlike the nozzle swing motor
        /// it has no HOME_START or VEL_START member.
        /// </summary>
        [DataMember]
        public bool DoRotatingMotor_TO_TeachPos { get; set; }
        [DataMember]
        public bool DoRotatingMotor_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoRotatingMotor_DISABLE { get; set; }
        [DataMember]
        public bool DoRotatingMotor_ENABLE { get; set; }
        [DataMember]
        public bool DoRotatingMotor_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoRotatingMotor_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoRotatingMotor_STOP { get; set; }
        [DataMember]
        public bool DoRotatingMotor_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoRotatingMotor_JOG_FRWD { get; set; }
        /// <summary>
        /// The Ai doubles hold readings. No unit or range is recorded anywhere in the class, and a
        /// value of 0.0 looks the same whether it was read as zero or never set.
        /// </summary>
        [DataMember]
        public double AiFront_SprayA_DIW_FlowGET { get; set; }
        [DataMember]
        public double AiBack_Spray_DIW_FlowGET { get; set; }
        [DataMember]
        public double AiBack_Spray_N2_FlowGET { get; set; }
        [DataMember]
        public double AiFront_SprayB_N2_FlowGET { get; set; }
        [DataMember]
        public double AiRemove_Electrostatic_N2_FlowGET { get; set; }
        [DataMember]
        public double AiFront_SprayA_DIO3_PressureGET { get; set; }
        [DataMember]
        public double AiSpinnerFrontSprayBDIWFlowGET { get; set; }
        [DataMember]
        public double AiFront_SprayA_DIW_PressureGET { get; set; }
        [DataMember]
        public double AiBack_Spray_DIW_PressureGET { get; set; }
        /// <summary>
        /// Alarm codes are stored as double. Whole numbers up to 2^53 are represented exactly, so
        /// an integer code such as 12 is stored as 12.0 and converts back to 12 when cast to int.
        /// </summary>
        [DataMember]
        public double AiNozzle_SwingMotor_ALRM_CODE { get; set; }
        [DataMember]
        public double AiNozzle_SwingMotor_POS { get; set; }
        [DataMember]
        public double AiNozzle_SwingMotor_TRQ { get; set; }
        [DataMember]
        public double AiNozzle_SwingMotor_VEL { get; set; }
        [DataMember]
        public double AiRotatingMotor_ALRM_CODE { get; set; }
        [DataMember]
        public double AiRotatingMotor_POS { get; set; }
        [DataMember]
        public double AiRotatingMotor_TRQ { get; set; }
        [DataMember]
        public double AiRotatingMotor_VEL { get; set; }
        /// <summary>
        /// The system step and code values are doubles as well, so code that compares them with
        /// integer steps should convert them first rather than rely on floating-point equality.
        /// </summary>
        [DataMember]
        public double AiSystem_STEP { get; set; }
        [DataMember]
        public double AiSystem_Code { get; set; }
        [DataMember]
        public double AiFront_SprayB_DIW_PressureGET { get; set; }
        /// <summary>
        /// This name ends in Get, with a different case from the GET members around it. Code that
        /// binds to members by name must use each name exactly as spelled.
        /// </summary>
        [DataMember]
        public double AiFront_SprayA_DIO3_FlowGet { get; set; }
        /// <summary>
        /// The Ao doubles that start here hold values to be written out, such as pressure,
        /// acceleration, deceleration, position, velocity and jog distance. Like the readings, they
        /// default to 0.0 and carry no unit or limit in this class.
        /// </summary>
        [DataMember]
        public double AoFront_SprayA_DIO3_Flow_PressureSet { get; set; }

        [DataMember]
        public double AoFront_SprayA_DIW_Flow_PressureSet { get; set; }

        [DataMember]
        public double AoBack_SprayA_DIW_Flow_PressureSet { get; set; }

        [DataMember]
        public double AoNozzle_SwingMotor_ACC_SET { get; set; }

        [DataMember]
        public double AoNozzle_SwingMotor_DEC_SET { get; set; }

        [DataMember]
        public double AoNozzle_SwingMotor_POS1_SET { get; set; }

        [DataMember]
        public double AoNozzle_SwingMotor_POS2_SET { get; set; }

        [DataMember]
        public double AoNozzle_SwingMotor_POS3_SET { get; set; }

        [DataMember]
        public double AoNozzle_SwingMotor_VEL_SET { get; set; }

        [DataMember]
        public double AoNozzle_SwingMotor_JOG_DISTANCE { get; set; }

        /// <summary>
        /// The rotating motor has one POS_SET, while the nozzle swing motor has POS1 to POS3. This
        /// matches the single teach-position command above.
        /// </summary>
        [DataMember]
        public double AoRotatingMotor_ACC_SET { get; set; }

        [DataMember]
        public double AoRotatingMotor_DEC_SET { get; set; }

        [DataMember]
        public double AoRotatingMotor_POS_SET { get; set; }

        [DataMember]
        public double AoRotatingMotor_VEL_SET { get; set; }

        [DataMember]
        public double AoRotatingMotor_JOG_DISTANCE { get; set; }

        [DataMember]
        public double AoFront_SprayB_DIW_flow_PressureSet { get; set; }

        /// <summary>
        /// The spelling of this name is also its serialized name. Changing it would stop stored or
        /// transmitted data from filling this property.
        /// </summary>
        [DataMember]
        public double AoSpinder_Nozzle_SwingMotor_TragetPos_SET { get; set; }

        /// <summary>
        /// Each of the four named nozzle positions has its own position and velocity setting,
        /// stored side by side, so one point can change its speed without affecting the others.
        /// </summary>
        [DataMember]
        public double AoSpinder_Nozzle_SwingMotor_Initial_Pos_Set { get; set; }

        [DataMember]
        public double AoSpinder_Nozzle_SwingMotor_Initial_Vel_Set { get; set; }

        [DataMember]
        public double AoSpinder_Nozzle_SwingMotor_Center_Pos_Set { get; set; }

        [DataMember]
        public double AoSpinder_Nozzle_SwingMotor_Center_Vel_Set { get; set; }

        [DataMember]
        public double AoSpinder_Nozzle_SwingMotor_LeftEdge_Pos_Set { get; set; }

        [DataMember]
        public double AoSpinder_Nozzle_SwingMotor_LeftEdge_Vel_Set { get; set; }

        [DataMember]
        public double AoSpinder_Nozzle_SwingMotor_RightEdge_Pos_Set { get; set; }

        [DataMember]
        public double AoSpinder_Nozzle_SwingMotor_RightEdge_Vel_Set { get; set; }

        /// <summary>
        /// This is the only rotating-motor setting with the Spinder prefix. It is separate from
        /// AoRotatingMotor_POS_SET, and nothing keeps the two in step.
        /// </summary>
        [DataMember]
        public double AoSpinder_RotatingMotor_Initial_POS_Set { get; set; }

        public void Update(IDeviceData data)
        {
        }
    }
}
