/*
 * Holds one snapshot of a device's I/O values as plain auto-properties: boolean Di inputs and Do
 * outputs, then double Ai readings and Ao setpoints. The values are grouped by the whole unit and
 * by each of five motion axes. The class has no logic of its own: callers write values through the
 * setters and read them back, and because every property is auto-implemented, a write raises
 * nothing from this class. Every property carries [DataMember], so the whole set travels through
 * DataContractSerializer. Module is the only member that starts as null; every bool starts false
 * and every double starts at 0.0.
 */
using System;
using System.Runtime.Serialization;
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;
namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// DataContract makes serialization opt-in, so only members marked [DataMember] are written. No
    /// member sets Name or Order, so each is serialized under its property name and, by
    /// DataContractSerializer's default, in alphabetical order after any base-class members. Moving
    /// a property within the class therefore leaves the wire format unchanged, but renaming one
    /// changes it and breaks peers that still use the old name. Under [Serializable], the stored
    /// items are the compiler-generated backing fields, whose names also follow the property names.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITBrushData : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Module is the only reference-typed member, so it is the only one that can be null, both
        /// before it is set and after deserializing data that omits it.
        /// </summary>
        [DataMember]
        public string Module { get; set; }	//所在模块
        /// <summary>
        /// Each On/Off or Open/Close pair is two independent bools, and nothing here keeps them
        /// exclusive, so both can read true at once, or both false. The sixteen flags from here
        /// through DiSpray_Off_TotalValveStarted pair one-to-one with the sixteen Do..._Valve
        /// outputs below; for example, DiSprayChemA_On_ValveStarted pairs with
        /// DoSprayChemA_On_Valve.
        /// </summary>
        [DataMember]
        public bool DiBankDoor_Open_ValveStarted { get; set; }
        [DataMember]
        public bool DiBankDoor_Close_ValveStarted { get; set; }
        [DataMember]
        public bool DiSprayDIW_On_ValveStarted { get; set; }
        [DataMember]
        public bool DiSprayDIW_Off_ValveStarted { get; set; }
        [DataMember]
        public bool DiSprayChemA_On_ValveStarted { get; set; }
        [DataMember]
        public bool DiSprayChemA_Off_ValveStarted { get; set; }
        [DataMember]
        public bool DiSprayChemD_On_ValveStarted { get; set; }
        [DataMember]
        public bool DiSprayChemD_Off_ValveStarted { get; set; }
        [DataMember]
        public bool DiRollerDIW_On_ValveStarted { get; set; }
        [DataMember]
        public bool DiRollerDIW_Off_ValveStarted { get; set; }
        [DataMember]
        public bool DiDIW_To_ChemA_On_ValveStarted { get; set; }
        [DataMember]
        public bool DiDIW_To_ChemA_Off_ValveStarted { get; set; }
        [DataMember]
        public bool DiDIW_To_ChemD_On_ValveStarted { get; set; }
        [DataMember]
        public bool DiDIW_To_ChemD_Off_ValveStarted { get; set; }
        [DataMember]
        public bool DiSpray_On_TotalValveStarted { get; set; }
        [DataMember]
        public bool DiSpray_Off_TotalValveStarted { get; set; }
        /// <summary>
        /// Each flag is stored exactly as written, with no latching or edge detection. A transient
        /// true is seen only if a reader looks before the next write.
        /// </summary>
        [DataMember]
        public bool DiWafer_Exist { get; set; }
        [DataMember]
        public bool DiBankDoor_AT_OpenPos { get; set; }
        [DataMember]
        public bool DiBankDoor_AT_ClosePos { get; set; }
        [DataMember]
        public bool DiWaferRoller_Counter_Sensor { get; set; }
        [DataMember]
        public bool DiBank_Liquid_LeveL_Alarm { get; set; }
        [DataMember]
        public bool DiClosedPos { get; set; }
        /// <summary>
        /// Axis status flags repeat the names CPLT, DIR_BKWD, DIR_FRWD, DISABLED, ENABLED, MOVING,
        /// motor_ALM and AT_SetPos for BrushMotor1, BrushChamp, WaferRotating1 and WaferRotating2.
        /// ENABLED and DISABLED are separate bools, so a snapshot can show both or neither.
        /// </summary>
        [DataMember]
        public bool DiBrushMotor1_CPLT { get; set; }
        [DataMember]
        public bool DiBrushMotor1_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiBrushMotor1_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiBrushMotor1_DISABLED { get; set; }
        [DataMember]
        public bool DiBrushMotor1_ENABLED { get; set; }
        [DataMember]
        public bool DiBrushMotor1_MOVING { get; set; }
        [DataMember]
        public bool DiBrushMotor1_motor_ALM { get; set; }
        [DataMember]
        public bool DiBrushMotor1_AT_SetPos { get; set; }
        [DataMember]
        public bool DiBrushMotor2_CPLT { get; set; }
        [DataMember]
        public bool DiBrushMotor2_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiBrushMotor2_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiBrushMotor2_DISABLED { get; set; }
        [DataMember]
        public bool DiBrushMotor2_ENABLED { get; set; }
        [DataMember]
        public bool DiBrushMotor2_MOVING { get; set; }
        [DataMember]
        public bool DiPT_motor_ALM { get; set; }
        [DataMember]
        public bool DiPT_AT_SetPos { get; set; }
        /// <summary>
        /// BrushChamp alone adds HOME_CPLT and AT_HomePos, and DoBrushChamp_HOME_START below is the
        /// only output with HOME in its name.
        /// </summary>
        [DataMember]
        public bool DiBrushChamp_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiBrushChamp_CPLT { get; set; }
        [DataMember]
        public bool DiBrushChamp_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiBrushChamp_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiBrushChamp_DISABLED { get; set; }
        [DataMember]
        public bool DiBrushChamp_ENABLED { get; set; }
        [DataMember]
        public bool DiBrushChamp_MOVING { get; set; }
        [DataMember]
        public bool DiBrushChamp_motor_ALM { get; set; }
        [DataMember]
        public bool DiBrushChamp_AT_HomePos { get; set; }
        [DataMember]
        public bool DiBrushChamp_AT_SetPos { get; set; }
        [DataMember]
        public bool DiWaferRotating1_CPLT { get; set; }
        [DataMember]
        public bool DiWaferRotating1_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiWaferRotating1_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiWaferRotating1_DISABLED { get; set; }
        [DataMember]
        public bool DiWaferRotating1_ENABLED { get; set; }
        [DataMember]
        public bool DiWaferRotating1_MOVING { get; set; }
        [DataMember]
        public bool DiWaferRotating1_motor_ALM { get; set; }
        [DataMember]
        public bool DiWaferRotating1_AT_SetPos { get; set; }
        [DataMember]
        public bool DiWaferRotating2_CPLT { get; set; }
        [DataMember]
        public bool DiWaferRotating2_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiWaferRotating2_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiWaferRotating2_DISABLED { get; set; }
        [DataMember]
        public bool DiWaferRotating2_ENABLED { get; set; }
        [DataMember]
        public bool DiWaferRotating2_MOVING { get; set; }
        [DataMember]
        public bool DiWaferRotating2_motor_ALM { get; set; }
        [DataMember]
        public bool DiWaferRotating2_AT_SetPos { get; set; }
        /// <summary>
        /// These three flags share names with the AoBrushChamp Open, Close and CloseBuffer position
        /// and velocity setpoints near the end of the class.
        /// </summary>
        [DataMember]
        public bool DiBrushChampAtOpen { get; set; }
        [DataMember]
        public bool DiBrushChampAtClose { get; set; }
        [DataMember]
        public bool DiBrushChampAtCloseBuffer { get; set; }
        /// <summary>
        /// Velocity_Reached flags exist for the two brush motors and the two wafer-rotating axes,
        /// but not for BrushChamp.
        /// </summary>
        [DataMember]
        public bool DiBrushMotor1_Velocity_Reached { get; set; }
        [DataMember]
        public bool DiBrushMotor2_Velocity_Reached { get; set; }
        [DataMember]
        public bool DiWaferRotating1_Velocity_Reached { get; set; }
        [DataMember]
        public bool DiWaferRotating2_Velocity_Reached { get; set; }
        /// <summary>
        /// There are two Gearin_Done flags, while DoGearin_Execute is the only output with Gearin
        /// in its name.
        /// </summary>
        [DataMember]
        public bool DiBrushMotor_Gearin_Done { get; set; }
        [DataMember]
        public bool DiWaferRotating_Gearin_Done { get; set; }



        /// <summary>
        /// Outputs are stored values like the inputs. Writing one changes only this object, and
        /// nothing in this class forwards the value anywhere.
        /// </summary>
        [DataMember]
        public bool DoGearin_Execute { get; set; }
        [DataMember]
        public bool DoBrushMotor1_TO_TeachPos { get; set; }
        [DataMember]
        public bool DoBrushChampToTargetStr { get; set; }
        [DataMember]
        public bool DoSystemStart { get; set; }
        [DataMember]
        public bool DoBrushDone { get; set; }
        /// <summary>
        /// These outputs mirror the sixteen ...ValveStarted inputs above. On and Off are
        /// independent, so setting one does not clear the other.
        /// </summary>
        [DataMember]
        public bool DoBankDoor_Open_Valve { get; set; }
        [DataMember]
        public bool DoBankDoor_Close_Valve { get; set; }
        [DataMember]
        public bool DoSprayDIW_On_Valve { get; set; }
        [DataMember]
        public bool DoSprayDIW_Off_Valve { get; set; }
        [DataMember]
        public bool DoSprayChemA_On_Valve { get; set; }
        [DataMember]
        public bool DoSprayChemA_Off_Valve { get; set; }
        [DataMember]
        public bool DoSprayChemD_On_Valve { get; set; }
        [DataMember]
        public bool DoSprayChemD_Off_Valve { get; set; }
        [DataMember]
        public bool DoRollerDIW_On_Valve { get; set; }
        [DataMember]
        public bool DoRollerDIW_Off_Valve { get; set; }
        [DataMember]
        public bool DoDIW_To_ChemA_On_Valve { get; set; }
        [DataMember]
        public bool DoDIW_To_ChemA_Off_Valve { get; set; }
        [DataMember]
        public bool DoDIW_To_ChemD_On_Valve { get; set; }
        [DataMember]
        public bool DoDIW_To_ChemD_Off_Valve { get; set; }
        [DataMember]
        public bool DoSpray_On_TotalValve { get; set; }
        [DataMember]
        public bool DoSpray_Off_TotalValve { get; set; }
        /// <summary>
        /// Axis commands repeat the names ALRM_RESET, DISABLE, ENABLE, VEL_BKWD, VEL_FRWD, STOP,
        /// JOG_BKWD and JOG_FRWD. VEL_START appears only for the two brush motors and as
        /// DoChampMotor1_VEL_START, never for a wafer-rotating axis. The TeachPos outputs are
        /// spelled differently per axis: DoBrushMotor1_TO_TeachPos, DoChampMotor1_TO_TEACHPOS and
        /// DoWaferRotating1ToTeachPos.
        /// </summary>
        [DataMember]
        public bool DoBrushMotor1_VEL_START { get; set; }
        [DataMember]
        public bool DoBrushMotor1_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoBrushMotor1_DISABLE { get; set; }
        [DataMember]
        public bool DoBrushMotor1_ENABLE { get; set; }
        [DataMember]
        public bool DoBrushMotor1_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoBrushMotor1_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoBrushMotor1_STOP { get; set; }
        [DataMember]
        public bool DoBrushMotor1_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoBrushMotor1_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoBrushMotor2_VEL_START { get; set; }
        [DataMember]
        public bool DoBrushMotor2_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoBrushMotor2_DISABLE { get; set; }
        [DataMember]
        public bool DoBrushMotor2_ENABLE { get; set; }
        [DataMember]
        public bool DoBrushMotor2_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoBrushMotor2_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoBrushMotor2_STOP { get; set; }
        [DataMember]
        public bool DoBrushMotor2_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoBrushMotor2_JOG_FRWD { get; set; }
        /// <summary>
        /// BrushChamp outputs use two prefixes, DoChampMotor1_ and DoBrushChamp_, so a search by
        /// one prefix misses the other.
        /// </summary>
        [DataMember]
        public bool DoChampMotor1_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoChampMotor1_VEL_START { get; set; }
        [DataMember]
        public bool DoBrushChamp_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoBrushChamp_DISABLE { get; set; }
        [DataMember]
        public bool DoBrushChamp_ENABLE { get; set; }
        [DataMember]
        public bool DoBrushChamp_HOME_START { get; set; }
        [DataMember]
        public bool DoBrushChamp_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoBrushChamp_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoBrushChamp_STOP { get; set; }
        [DataMember]
        public bool DoBrushChamp_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoBrushChamp_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoWaferRotating1ToTeachPos { get; set; }
        [DataMember]
        public bool DoWaferRotating1_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoWaferRotating1_DISABLE { get; set; }
        [DataMember]
        public bool DoWaferRotating1_ENABLE { get; set; }
        [DataMember]
        public bool DoWaferRotating1_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoWaferRotating1_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoWaferRotating1_STOP { get; set; }
        [DataMember]
        public bool DoWaferRotating1_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoWaferRotating1_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoWaferRotating2_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoWaferRotating2_DISABLE { get; set; }
        [DataMember]
        public bool DoWaferRotating2_ENABLE { get; set; }
        [DataMember]
        public bool DoWaferRotating2_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoWaferRotating2_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoWaferRotating2_STOP { get; set; }
        [DataMember]
        public bool DoWaferRotating2_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoWaferRotating2_JOG_FRWD { get; set; }
        /// <summary>
        /// Analog inputs are doubles stored exactly as assigned, with no scaling, units or range
        /// limits applied. As a result, 0.0 is both the unset default and a possible reading.
        /// </summary>
        [DataMember]
        public double AiSprayDIW_FlowGET { get; set; }
        [DataMember]
        public double AiWaferPRM { get; set; }
        [DataMember]
        public double AiRollerDIW_FlowGET { get; set; }
        [DataMember]
        public double AiSprayChemA_Flow_PressureGET { get; set; }
        [DataMember]
        public double AiSprayChemD_Flow_PressureGET { get; set; }
        [DataMember]
        public double AiDIW_TO_ChemA_Channel_PressureGET { get; set; }
        [DataMember]
        public double AiDIW_TO_ChemD_Channel_PressureGET { get; set; }
        /// <summary>
        /// All five axes carry the same four readbacks: ALRM_CODE, POS, TRQ and VEL. An integer
        /// alarm code survives storage in a double exactly while its magnitude stays at or below
        /// 2^53; for example, 12 is read back as 12.0.
        /// </summary>
        [DataMember]
        public double AiBrushMotor1_ALRM_CODE { get; set; }
        [DataMember]
        public double AiBrushMotor1_POS { get; set; }
        [DataMember]
        public double AiBrushMotor1_TRQ { get; set; }
        [DataMember]
        public double AiBrushMotor1_VEL { get; set; }
        [DataMember]
        public double AiBrushMotor2_ALRM_CODE { get; set; }
        [DataMember]
        public double AiBrushMotor2_POS { get; set; }
        [DataMember]
        public double AiBrushMotor2_TRQ { get; set; }
        [DataMember]
        public double AiBrushMotor2_VEL { get; set; }
        [DataMember]
        public double AiBrushChamp_ALRM_CODE { get; set; }
        [DataMember]
        public double AiBrushChamp_POS { get; set; }
        [DataMember]
        public double AiBrushChamp_TRQ { get; set; }
        [DataMember]
        public double AiBrushChamp_VEL { get; set; }
        [DataMember]
        public double AiWaferRotating1_ALRM_CODE { get; set; }
        [DataMember]
        public double AiWaferRotating1_POS { get; set; }
        [DataMember]
        public double AiWaferRotating1_TRQ { get; set; }
        [DataMember]
        public double AiWaferRotating1_VEL { get; set; }
        [DataMember]
        public double AiWaferRotating2_ALRM_CODE { get; set; }
        [DataMember]
        public double AiWaferRotating2_POS { get; set; }
        [DataMember]
        public double AiWaferRotating2_TRQ { get; set; }
        [DataMember]
        public double AiWaferRotating2_VEL { get; set; }
        /// <summary>
        /// Comparing these doubles with integer constants works while the stored values are whole
        /// numbers, since 3.0 == 3 is true in C#.
        /// </summary>
        [DataMember]
        public double AiSystem_STEP { get; set; }
        [DataMember]
        public double AiSystem_Code { get; set; }
        [DataMember]
        public double AiSpray_Chem_A_FlowGet { get; set; }
        [DataMember]
        public double AiSpray_Chem_D_FlowGet { get; set; }
        /// <summary>
        /// Ao setpoints have no link to their Ai counterparts. AoSprayChemA_Flow_PressureSet and
        /// AiSprayChemA_Flow_PressureGET are written separately, so the two can disagree in any
        /// snapshot.
        /// </summary>
        [DataMember]
        public double AoSprayChemA_Flow_PressureSet { get; set; }
        [DataMember]
        public double AoSprayChemD_Flow_PressureSet { get; set; }
        [DataMember]
        public double AoSprayDIW_Flow_PressureSet { get; set; }
        [DataMember]
        public double AoRollerDIW_Flow_PressureSet { get; set; }
        /// <summary>
        /// Each of the five axes gets ACC_SET, DEC_SET, POS_SET, VEL_SET and JOG_DISTANCE. Neither
        /// sign nor range is checked, so a negative JOG_DISTANCE or a DEC_SET of 0.0 is stored as
        /// given.
        /// </summary>
        [DataMember]
        public double AoBrushMotor1_ACC_SET { get; set; }
        [DataMember]
        public double AoBrushMotor1_DEC_SET { get; set; }
        [DataMember]
        public double AoBrushMotor1_POS_SET { get; set; }
        [DataMember]
        public double AoBrushMotor1_VEL_SET { get; set; }
        [DataMember]
        public double AoBrushMotor1_JOG_DISTANCE { get; set; }
        [DataMember]
        public double AoBrushMotor2_ACC_SET { get; set; }
        [DataMember]
        public double AoBrushMotor2_DEC_SET { get; set; }
        [DataMember]
        public double AoBrushMotor2_POS_SET { get; set; }
        [DataMember]
        public double AoBrushMotor2_VEL_SET { get; set; }
        [DataMember]
        public double AoBrushMotor2_JOG_DISTANCE { get; set; }
        [DataMember]
        public double AoBrushChamp_ACC_SET { get; set; }
        [DataMember]
        public double AoBrushChamp_DEC_SET { get; set; }
        [DataMember]
        public double AoBrushChamp_POS_SET { get; set; }
        [DataMember]
        public double AoBrushChamp_VEL_SET { get; set; }
        [DataMember]
        public double AoBrushChamp_JOG_DISTANCE { get; set; }
        [DataMember]
        public double AoWaferRotating1_ACC_SET { get; set; }
        [DataMember]
        public double AoWaferRotating1_DEC_SET { get; set; }
        [DataMember]
        public double AoWaferRotating1_POS_SET { get; set; }
        [DataMember]
        public double AoWaferRotating1_VEL_SET { get; set; }
        [DataMember]
        public double AoWaferRotating1_JOG_DISTANCE { get; set; }
        [DataMember]
        public double AoWaferRotating2_ACC_SET { get; set; }
        [DataMember]
        public double AoWaferRotating2_DEC_SET { get; set; }
        [DataMember]
        public double AoWaferRotating2_POS_SET { get; set; }
        [DataMember]
        public double AoWaferRotating2_VEL_SET { get; set; }
        [DataMember]
        public double AoWaferRotating2_JOG_DISTANCE { get; set; }
        /// <summary>
        /// This member shares its stem with the bool DoBrushChampToTargetStr, but the two are
        /// separate members of different types, and setting one leaves the other unchanged.
        /// </summary>
        [DataMember]
        public double AoBrushChampToTargetStr { get; set; }
        /// <summary>
        /// No ordering between the Open, CloseBuffer and Close positions is checked here. For
        /// example, a CloseBuffer position beyond the Close position is stored as given.
        /// </summary>
        [DataMember]
        public double AoBrushChamp_CloseBuffer_Pos_Set { get; set; }
        [DataMember]
        public double AoBrushChamp_CloseBuffer_VEL_Set { get; set; }
        [DataMember]
        public double AoBrushChamp_Close_Pos_Set { get; set; }
        [DataMember]
        public double AoBrushChamp_Close_VEL_Set { get; set; }
        [DataMember]
        public double AoBrushChamp_Open_Pos_Set { get; set; }
        [DataMember]
        public double AoBrushChamp_Open_VEL_Set { get; set; }
        /// <summary>
        /// These two readings sit apart from the flow readings near the top. Because members are
        /// serialized alphabetically by default, where they appear in the source does not affect
        /// the wire format.
        /// </summary>
        [DataMember]
        public double AiSprayDIW_PressureGET { get; set; }
        [DataMember]
        public double AiRollerDIW_PressureGET { get; set; }
        public void Update(IDeviceData data)
        {
        }
    }
}
