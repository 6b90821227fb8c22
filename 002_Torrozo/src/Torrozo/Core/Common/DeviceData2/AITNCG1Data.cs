/*
 * Holds a flat snapshot of one module's signals as public auto-properties, so the values can be
 * filled in by other code and passed across a DataContract serialization boundary. Properties with
 * the Di and Do prefixes are booleans and those with the Ai and Ao prefixes are doubles, with
 * parallel sets for the Z-named and R-named axes. The class has no logic or shared state of its
 * own: each value is stored and returned exactly as set, and nothing checks one property against
 * another. Its Update method, required by IDeviceData, leaves the object unchanged.
 */
namespace Torrozo.Core.Common.DeviceData2
{
    using System;
    using System.Runtime.Serialization;

    using Torrozo.Core.Common.DeviceData;

    using MIDEVO.Framework.Common.CommonData;

    /// <summary>
    /// With DataContract, the DataContractSerializer writes only members marked DataMember. No Name
    /// or Order is given, so each member is written under its property name and in alphabetical
    /// order, and renaming, adding or removing a property changes the format that any stored or
    /// remote copy must match.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITNCG1Data : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// The only reference-typed member, so it stays null until assigned, while every bool
        /// starts false and every double starts at 0.
        /// </summary>
        [DataMember]
        public string Module { get; set; }

        /// <summary>
        /// Auto-properties like this one only store the value, and the setter calls nothing on
        /// NotifiableItem, so assigning a new value raises no change notification from this class.
        /// </summary>
        [DataMember]
        public bool DiWorking_Coolwater_On_ValveStarted { get; set; }

        [DataMember]
        public bool DiWorking_Coolwater_OFF_ValveStated { get; set; }

        [DataMember]
        public bool DiNoWorking_Coolwater_On_ValveStarted { get; set; }

        [DataMember]
        public bool DiNoWorking_Coolwater_OFF_ValveStarted { get; set; }

        [DataMember]
        public bool DiDrying_On_ValveStarted { get; set; }

        [DataMember]
        public bool DiDrying_Off_ValveStarted { get; set; }

        [DataMember]
        public bool DiDust_Proof_On_ValveStarted { get; set; }

        [DataMember]
        public bool DiDust_Proof_Off_ValveStarted { get; set; }

        /// <summary>
        /// Alarm-named flags are plain stored values like the rest; nothing here sets, latches or
        /// clears them, so each holds whatever the last writer assigned.
        /// </summary>
        [DataMember]
        public bool DiMotor_Cooling_Limt_Alarm { get; set; }

        [DataMember]
        public bool DiNCGWorking_Cooling_Limt_Alarm { get; set; }

        [DataMember]
        public bool DiNCG_NoWorking_Cooling_Limt_Alarm { get; set; }

        [DataMember]
        public bool DiNCG_BOX_Pressure_Alarm { get; set; }

        /// <summary>
        /// The Z-named status flags from here match the R-named group further down kind for kind,
        /// so a change to one axis's members has a counterpart to consider on the other.
        /// </summary>
        [DataMember]
        public bool DiZ_HOME_CPLT { get; set; }

        [DataMember]
        public bool DiZ_CPLT { get; set; }

        [DataMember]
        public bool DiZ_DIR_BKWD { get; set; }

        [DataMember]
        public bool DiZ_DIR_FRWD { get; set; }

        /// <summary>
        /// ENABLED and DISABLED are separate properties that nothing ties together, so both can be
        /// true or both false at once, and neither can be inferred from the other.
        /// </summary>
        [DataMember]
        public bool DiZ_DISABLED { get; set; }

        [DataMember]
        public bool DiZ_ENABLED { get; set; }

        [DataMember]
        public bool DiZ_MOVING { get; set; }

        [DataMember]
        public bool DiZ_motor_ALM { get; set; }

        [DataMember]
        public bool DiZ_AT_Down_Pos { get; set; }

        [DataMember]
        public bool DiZ_AT_HomePos { get; set; }

        [DataMember]
        public bool DiZ_AT_TeachPos { get; set; }

        [DataMember]
        public bool DiR_HOME_CPLT { get; set; }

        [DataMember]
        public bool DiR_CPLT { get; set; }

        [DataMember]
        public bool DiR_DIR_BKWD { get; set; }

        [DataMember]
        public bool DiR_DIR_FRWD { get; set; }

        [DataMember]
        public bool DiR_DISABLED { get; set; }

        [DataMember]
        public bool DiR_ENABLED { get; set; }

        [DataMember]
        public bool DiR_MOVING { get; set; }

        [DataMember]
        public bool DiR_motor_ALM { get; set; }

        [DataMember]
        public bool DiR_AT_RightPos { get; set; }

        [DataMember]
        public bool DiR_AT_Home_Pos { get; set; }

        [DataMember]
        public bool DiR_AT_TeachPos { get; set; }

        /// <summary>
        /// Do-prefixed flags are stored the same way as the Di ones, and a Do flag is never linked
        /// to a similarly named Di flag. For example, setting an On valve flag does not touch its
        /// ValveStarted counterpart, and it does not clear the matching OFF flag.
        /// </summary>
        [DataMember]
        public bool DoWorking_Coolwater_On_Valve { get; set; }

        [DataMember]
        public bool DoWorking_Coolwater_OFF_Valve { get; set; }

        [DataMember]
        public bool DoNoWorking_Coolwater_On_Valve { get; set; }

        [DataMember]
        public bool DoNoWorking_Coolwater_OFF_Valve { get; set; }

        [DataMember]
        public bool DoDrying_On_Valve { get; set; }

        [DataMember]
        public bool DoDrying_Off_Valve { get; set; }

        [DataMember]
        public bool DoDust_Proof_On_Valve { get; set; }

        [DataMember]
        public bool DoDust_Proof_Off_Valve { get; set; }

        [DataMember]
        public bool DoZ_TO_TEACHPOS { get; set; }

        [DataMember]
        public bool DoZ_VEL_START { get; set; }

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
        public bool DoR_TO_TEACHPOS { get; set; }

        [DataMember]
        public bool DoR_VEL_START { get; set; }

        [DataMember]
        public bool DoR_ALRM_RESET { get; set; }

        [DataMember]
        public bool DoR_DISABLE { get; set; }

        [DataMember]
        public bool DoR_ENABLE { get; set; }

        [DataMember]
        public bool DoR__HOME_START { get; set; }

        [DataMember]
        public bool DoR_VEL_BKWD { get; set; }

        [DataMember]
        public bool DoR_VEL_FRWD { get; set; }

        [DataMember]
        public bool DoR_STOP { get; set; }

        [DataMember]
        public bool DoR_JOG_BKWD { get; set; }

        [DataMember]
        public bool DoR_JOG_FRWD { get; set; }

        /// <summary>
        /// Ai and Ao values are doubles with no range check or unit conversion, so an alarm code of
        /// 12 is held as 12.0 and a reader wanting an integer has to convert it.
        /// </summary>
        [DataMember]
        public double AiBOX_Pressure_Monitor { get; set; }

        [DataMember]
        public double AiZ_ALRM_CODE { get; set; }

        [DataMember]
        public double AiZ_POS { get; set; }

        [DataMember]
        public double AiZ_TRQ { get; set; }

        [DataMember]
        public double AiZ_VEL { get; set; }

        [DataMember]
        public double AiR_ALRM_CODE { get; set; }

        [DataMember]
        public double AiR_POS { get; set; }

        [DataMember]
        public double AiR_TRQ { get; set; }

        [DataMember]
        public double AiR_VEL { get; set; }

        /// <summary>
        /// Acceleration, deceleration, position and velocity settings are accepted as given,
        /// including zero, negative values, NaN or infinity, because the setters validate nothing.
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
        public double AoR_ACC_SET { get; set; }

        [DataMember]
        public double AoR_DEC_SET { get; set; }

        [DataMember]
        public double AoR_POS_SET { get; set; }

        [DataMember]
        public double AoR_VEL_SET { get; set; }

        [DataMember]
        public double AoR_JOG_DISTANCE { get; set; }

        /// <summary>
        /// Each reached-position flag is set on its own, so several can be true at the same time.
        /// </summary>
        [DataMember]
        public bool DiZ_AT_Initial_POS { get; set; }

        [DataMember]
        public bool DiZ_AT_WorkingStart_Buffer_POS { get; set; }

        [DataMember]
        public bool DiZ_AT_WorkingStart_POS { get; set; }

        [DataMember]
        public bool DiZ_AT_Working_Finished_POS { get; set; }

        [DataMember]
        public bool DiR_AT_Initial_POS { get; set; }

        [DataMember]
        public bool DiR_AT_Wafer_Edge_Pos { get; set; }

        [DataMember]
        public bool DiR_AT_Wafer_Point1_Pos { get; set; }

        [DataMember]
        public bool DiR_AT_Wafer_Point2_Pos { get; set; }

        [DataMember]
        public bool DiR_AT_Wafer_Point3_Pos { get; set; }

        [DataMember]
        public bool DiR_AT_Wafer_Center_Pos { get; set; }

        [DataMember]
        public bool DiR_AT_Wafer_Measure_Pos { get; set; }

        [DataMember]
        public bool DoZ_To_Target_Pos_Start { get; set; }

        [DataMember]
        public bool DoR_To_Target_Pos_Start { get; set; }

        [DataMember]
        public bool DoMeasure_Start { get; set; }

        [DataMember]
        public bool DoTTV_Start { get; set; }

        /// <summary>
        /// Each named Z target below pairs a position with a velocity, for example
        /// AoZ_To_WorkingStart_POS_SET with AoZ_To_WorkingStart_VEL_SET. The two are not kept in
        /// step, so updating only one leaves the other at its old value.
        /// </summary>
        [DataMember]
        public double AoZ_Target_Pos_SET { get; set; }

        [DataMember]
        public double AoZ_To_Initial_POS_SET { get; set; }

        [DataMember]
        public double AoZ_To_Initial_VEL_SET { get; set; }

        [DataMember]
        public double AoZ_To_WorkingStart_Buffer_POS_SET { get; set; }

        [DataMember]
        public double AoZ_To_WorkingStart_Buffer_VEL_SET { get; set; }

        [DataMember]
        public double AoZ_To_WorkingStart_POS_SET { get; set; }

        [DataMember]
        public double AoZ_To_WorkingStart_VEL_SET { get; set; }

        [DataMember]
        public double AoZ_To_Working_Finished_POS_SET { get; set; }

        [DataMember]
        public double AoZ_To_Working_Finished_VEL_SET { get; set; }

        /// <summary>
        /// The R targets use the same position and velocity pairing. Member names are serialized
        /// exactly as written, so their casing is part of the format.
        /// </summary>
        [DataMember]
        public double AoR_Target_Pos_SET { get; set; }

        [DataMember]
        public double AoR_To_Initial_Pos_Set { get; set; }

        [DataMember]
        public double AoR_To_Initial_VEL_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Edge_Pos_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Edge_Vel_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Point1_Pos_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Point1_Vel_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Point2_Pos_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Point2_Vel_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Point3_Pos_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Point3_Vel_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Center_Pos_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Center_Vel_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Measure_Pos_Set { get; set; }

        [DataMember]
        public double AoR_To_Wafer_Measure_Vel_Set { get; set; }

        /// <summary>
        /// The Before, Middle and Finish records each have a Start flag and a matching Done flag,
        /// kept as separate properties, and neither is reset when the other changes.
        /// </summary>
        [DataMember]
        public bool DiBefore_TTV_DateRecord_Start { get; set; }

        [DataMember]
        public bool DiMiddle_TTV_DateRecord_Start { get; set; }

        [DataMember]
        public bool DiFinish_TTV_DateRecord_Start { get; set; }

        [DataMember]
        public bool DiSystem_AT_WorKing_Pos { get; set; }

        [DataMember]
        public bool DoBefore_TTV_DateRecord_Done { get; set; }

        [DataMember]
        public bool DoMiddle_TTV_DateRecord_Done { get; set; }

        [DataMember]
        public bool DoFinish_TTV_DateRecord_Done { get; set; }

        /// <summary>
        /// Offset, refraction index and actual value are stored as given, and nothing in this class
        /// combines them arithmetically.
        /// </summary>
        [DataMember]
        public double AoValueOffset { get; set; }

        [DataMember]
        public double AoRefraction_Index { get; set; }

        [DataMember]
        public double AoActual_Value_Get { get; set; }

        [DataMember]
        public bool DiNCG_To_Initial_Done { get; set; }

        [DataMember]
        public bool DoNCG_To_Initial_Start { get; set; }

        /// <summary>
        /// The system code and step are doubles, so whole-number codes come back as whole-number
        /// doubles.
        /// </summary>
        [DataMember]
        public double AiNCG_System_Code { get; set; }

        [DataMember]
        public double AiNCG_System_STEP { get; set; }

        [DataMember]
        public double AiNCG_Actual_Value_Get { get; set; }

        /// <summary>
        /// Reads nothing from data and changes no property, so calling it with any argument,
        /// including null, leaves this object as it was. Copying values between instances has to go
        /// through the properties.
        /// </summary>
        public void Update(IDeviceData data)
        {
        }
    }
}
