/*
 * Holds a flat snapshot of named boolean and double values for the "AITNCG2" module as public
 * auto-properties, each marked for data-contract serialization so the whole object can be sent or
 * stored as one unit. The properties fall into regions for contact and analog values, a TTV group
 * and a Thick group, with a few ungrouped members after them; booleans start false and doubles
 * start 0. No setter calls into the NotifiableItem base, so assignments raise no change
 * notifications from this class. Update is empty, so an instance changes only through direct
 * property assignment or deserialization.
 */
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Both serialization attributes are present: [Serializable] lets field-based formatters copy
    /// the compiler's backing fields, while [DataContract] limits data-contract serializers to
    /// members carrying [DataMember], so a property added here without that attribute is dropped
    /// from data-contract output.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITNCG2Data : NotifiableItem, Torrozo.Core.Common.DeviceData.IDeviceData
    {
        /// <summary>
        /// The data-contract serializer creates instances without running constructors or property
        /// initializers, so if a payload omits Module it comes back null rather than "AITNCG2". No
        /// DataMember sets a Name, so every property name is its contract name, and renaming one
        /// breaks exchange with data written under the old name.
        /// </summary>
        [DataMember]
        public string Module { get; set; } = "AITNCG2"; //  模块名称

        #region Input_Contact

        /// <summary>
        /// The Di booleans are independent flags: nothing ties an On member to its Off partner, so
        /// both can be true, or both false, at the same time.
        /// </summary>
        [DataMember]
        public bool DiWorking_Coolwater_On_ValveStarted { get; set; } = false;

        [DataMember]
        public bool DiWorking_Coolwater_OFF_ValveStated { get; set; } = false;

        [DataMember]
        public bool DiNoWorking_Coolwater_On_ValveStarted { get; set; } = false;

        [DataMember]
        public bool DiNoWorking_Coolwater_OFF_ValveStarted { get; set; } = false;

        [DataMember]
        public bool DiDrying_On_ValveStarted { get; set; } = false;

        [DataMember]
        public bool DiDrying_Off_ValveStarted { get; set; } = false;

        [DataMember]
        public bool DiDust_Proof_On_ValveStarted { get; set; } = false;

        [DataMember]
        public bool DiDust_Proof_Off_ValveStarted { get; set; } = false;

        [DataMember]
        public bool DiMotor_Cooling_Limt_Alarm { get; set; } = false;

        [DataMember]
        public bool DiNCGWorking_Cooling_Limt_Alarm { get; set; } = false;

        [DataMember]
        public bool DiNCG_NoWorking_Cooling_Limt_Alarm { get; set; } = false;

        [DataMember]
        public bool DiNCG_BOX_Pressure_Alarm { get; set; } = false;

        /// <summary>
        /// The DiZ_ and DiR_ groups match member for member except DiZ_AT_Down_Pos and
        /// DiZ_AT_RightPos, which have no R counterpart. Spelling also differs between the sides
        /// (DiZ_AT_HomePos against DiR_AT_Home_Pos), so swapping the axis letter in a name does not
        /// always give the partner member.
        /// </summary>
        [DataMember]
        public bool DiZ_HOME_CPLT { get; set; } = false;

        [DataMember]
        public bool DiZ_CPLT { get; set; } = false;

        [DataMember]
        public bool DiZ_DIR_BKWD { get; set; } = false;

        [DataMember]
        public bool DiZ_DIR_FRWD { get; set; } = false;

        [DataMember]
        public bool DiZ_DISABLED { get; set; } = false;

        [DataMember]
        public bool DiZ_ENABLED { get; set; } = false;

        [DataMember]
        public bool DiZ_MOVING { get; set; } = false;

        [DataMember]
        public bool DiZ_motor_ALM { get; set; } = false;

        [DataMember]
        public bool DiZ_AT_Down_Pos { get; set; } = false;

        [DataMember]
        public bool DiZ_AT_HomePos { get; set; } = false;

        [DataMember]
        public bool DiZ_AT_TeachPos { get; set; } = false;

        [DataMember]
        public bool DiR_HOME_CPLT { get; set; } = false;

        [DataMember]
        public bool DiR_CPLT { get; set; } = false;

        [DataMember]
        public bool DiR_DIR_BKWD { get; set; } = false;

        [DataMember]
        public bool DiR_DIR_FRWD { get; set; } = false;

        [DataMember]
        public bool DiR_DISABLED { get; set; } = false;

        [DataMember]
        public bool DiR_ENABLED { get; set; } = false;

        [DataMember]
        public bool DiR_MOVING { get; set; } = false;

        [DataMember]
        public bool DiR_motor_ALM { get; set; } = false;

        /// <summary>
        /// This member carries the Z prefix although it sits among the R members; it is separate
        /// from every DiR_ property.
        /// </summary>
        [DataMember]
        public bool DiZ_AT_RightPos { get; set; } = false;

        [DataMember]
        public bool DiR_AT_Home_Pos { get; set; } = false;

        [DataMember]
        public bool DiR_AT_TeachPos { get; set; } = false;

        /// <summary>
        /// Each Do valve member matches by name a Di ...ValveStarted member above, for example
        /// DoDrying_On_Valve with DiDrying_On_ValveStarted, and the working coolwater OFF partner
        /// is spelled DiWorking_Coolwater_OFF_ValveStated. The class never copies one member of
        /// such a pair into the other.
        /// </summary>
        [DataMember]
        public bool DoWorking_Coolwater_On_Valve { get; set; } = false;
        [DataMember]
        public bool DoWorking_Coolwater_OFF_Valve { get; set; } = false;
        [DataMember]
        public bool DoNoWorking_Coolwater_On_Valve { get; set; } = false;
        [DataMember]
        public bool DoNoWorking_Coolwater_OFF_Valve { get; set; } = false;
        [DataMember]
        public bool DoDrying_On_Valve { get; set; } = false;
        [DataMember]
        public bool DoDrying_Off_Valve { get; set; } = false;
        [DataMember]
        public bool DoDust_Proof_On_Valve { get; set; } = false;
        [DataMember]
        public bool DoDust_Proof_Off_Valve { get; set; } = false;

        /// <summary>
        /// The DoZ_ and DoR_ groups have the same eleven members each. The Z home member is spelled
        /// DoZ__HOME_START, with two underscores, and that exact spelling is its serialized name.
        /// </summary>
        [DataMember]
        public bool DoZ_TO_TEACHPOS { get; set; } = false;

        [DataMember]
        public bool DoZ_VEL_START { get; set; } = false;

        [DataMember]
        public bool DoZ_ALRM_RESET { get; set; } = false;
        [DataMember]
        public bool DoZ_DISABLE { get; set; } = false;
        [DataMember]
        public bool DoZ_ENABLE { get; set; } = false;
        [DataMember]
        public bool DoZ__HOME_START { get; set; } = false;
        [DataMember]
        public bool DoZ_VEL_BKWD { get; set; } = false;
        [DataMember]
        public bool DoZ_VEL_FRWD { get; set; } = false;
        [DataMember]
        public bool DoZ_STOP { get; set; } = false;
        [DataMember]
        public bool DoZ_JOG_BKWD { get; set; } = false;
        [DataMember]
        public bool DoZ_JOG_FRWD { get; set; } = false;

        [DataMember]
        public bool DoR_TO_TEACHPOS { get; set; } = false;

        [DataMember]
        public bool DoR_VEL_START { get; set; } = false;

        [DataMember]
        public bool DoR_ALRM_RESET { get; set; } = false;
        [DataMember]
        public bool DoR_DISABLE { get; set; } = false;
        [DataMember]
        public bool DoR_ENABLE { get; set; } = false;
        [DataMember]
        public bool DoR_HOME_START { get; set; } = false;
        [DataMember]
        public bool DoR_VEL_BKWD { get; set; } = false;
        [DataMember]
        public bool DoR_VEL_FRWD { get; set; } = false;
        [DataMember]
        public bool DoR_STOP { get; set; } = false;
        [DataMember]
        public bool DoR_JOG_BKWD { get; set; } = false;
        [DataMember]
        public bool DoR_JOG_FRWD { get; set; } = false;

        #endregion;

        #region Inpput_Analog

        /// <summary>
        /// The analog members are doubles that start at 0, so a fresh instance cannot tell an unset
        /// value from a real zero. The Ai members come in sets of four per axis (alarm code,
        /// position, torque, velocity), the Ao members in sets of five, and AiBOX_Pressure_Monitor
        /// has no axis partner.
        /// </summary>
        [DataMember]
        public double AiBOX_Pressure_Monitor { get; set; } = 0;

        /// <summary>
        /// Alarm codes are held as double; whole numbers compare exactly, but nothing here rounds
        /// or validates the value.
        /// </summary>
        [DataMember]
        public double AiZ_ALRM_CODE { get; set; } = 0;

        [DataMember]
        public double AiZ_POS { get; set; } = 0;

        [DataMember]
        public double AiZ_TRQ { get; set; } = 0;

        [DataMember]
        public double AiZ_VEL { get; set; } = 0;

        [DataMember]
        public double AiR_ALRM_CODE { get; set; } = 0;

        [DataMember]
        public double AiR_POS { get; set; } = 0;

        [DataMember]
        public double AiR_TRQ { get; set; } = 0;

        [DataMember]
        public double AiR_VEL { get; set; } = 0;

        [DataMember]
        public double AoZ_ACC_SET { get; set; } = 0;

        [DataMember]
        public double AoZ_DEC_SET { get; set; } = 0;

        [DataMember]
        public double AoZ_POS_SET { get; set; } = 0;

        [DataMember]
        public double AoZ_VEL_SET { get; set; } = 0;

        [DataMember]
        public double AoZ_JOG_DISTANCE { get; set; } = 0;

        [DataMember]
        public double AoR_ACC_SET { get; set; } = 0;

        [DataMember]
        public double AoR_DEC_SET { get; set; } = 0;

        [DataMember]
        public double AoR_POS_SET { get; set; } = 0;

        [DataMember]
        public double AoR_VEL_SET { get; set; } = 0;

        [DataMember]
        public double AoR_JOG_DISTANCE { get; set; } = 0;

        #endregion;

        #region TTV
        /// <summary>
        /// Each flag in this region shares a target name with a position and a velocity setpoint
        /// below, for example DiZ_AT_WorkingStart_POS with AoZ_To_WorkingStart_POS_SET and
        /// AoZ_To_WorkingStart_VEL_SET. The class does not check any flag against its setpoint.
        /// </summary>
        [DataMember]
        public bool DiZ_AT_Initial_POS { get; set; } = false;
        [DataMember]
        public bool DiZ_AT_WorkingStart_Buffer_POS { get; set; } = false;
        [DataMember]
        public bool DiZ_AT_WorkingStart_POS { get; set; } = false;
        [DataMember]
        public bool DiZ_AT_Working_Finished_POS { get; set; } = false;
        [DataMember]
        public bool DiR_AT_Initial_POS { get; set; } = false;
        [DataMember]
        public bool DiR_AT_Wafer_Edge_Pos { get; set; } = false;
        [DataMember]
        public bool DiR_AT_Wafer_Point1_Pos { get; set; } = false;
        [DataMember]
        public bool DiR_AT_Wafer_Point2_Pos { get; set; } = false;
        [DataMember]
        public bool DiR_AT_Wafer_Point3_Pos { get; set; } = false;
        [DataMember]
        public bool DiR_AT_Wafer_Center_Pos { get; set; } = false;
        [DataMember]
        public bool DiR_AT_Wafer_Measure_Pos { get; set; } = false;
        /// <summary>
        /// These start members have no automatic reset: once set true they stay true until
        /// something assigns false.
        /// </summary>
        [DataMember]
        public bool DoZ_To_Target_Pos_Start { get; set; } = false;
        [DataMember]
        public bool DoR_To_Target_Pos_Start { get; set; } = false;
        [DataMember]
        public bool DoMeasure_Start { get; set; } = false;
        [DataMember]
        public bool DoTTV_Start { get; set; } = false;

        /// <summary>
        /// The two Target_Pos_SET members have no velocity partner, unlike the named targets listed
        /// after them.
        /// </summary>
        [DataMember]
        public double AoZ_Target_Pos_SET { get; set; } = 0;
        [DataMember]
        public double AoZ_To_Initial_POS_SET { get; set; } = 0;
        [DataMember]
        public double AoZ_To_Initial_VEL_SET { get; set; } = 0;
        [DataMember]
        public double AoZ_To_WorkingStart_Buffer_POS_SET { get; set; } = 0;
        [DataMember]
        public double AoZ_To_WorkingStart_Buffer_VEL_SET { get; set; } = 0;
        [DataMember]
        public double AoZ_To_WorkingStart_POS_SET { get; set; } = 0;
        [DataMember]
        public double AoZ_To_WorkingStart_VEL_SET { get; set; } = 0;
        [DataMember]
        public double AoZ_To_Working_Finished_POS_SET { get; set; } = 0;
        [DataMember]
        public double AoZ_To_Working_Finished_VEL_SET { get; set; } = 0;
        /// <summary>
        /// The R setpoints use mixed-case suffixes (_Pos_Set, _Vel_Set) where the Z ones use
        /// _POS_SET and _VEL_SET. Data-contract names are case-sensitive, so changing this casing
        /// breaks exchange with existing data.
        /// </summary>
        [DataMember]
        public double AoR_Target_Pos_SET { get; set; } = 0;
        [DataMember]
        public double AoR_To_Initial_Pos_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Initial_VEL_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Edge_Pos_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Edge_Vel_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Point1_Pos_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Point1_Vel_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Point2_Pos_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Point2_Vel_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Point3_Pos_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Point3_Vel_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Center_Pos_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Center_Vel_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Measure_Pos_Set { get; set; } = 0;
        [DataMember]
        public double AoR_To_Wafer_Measure_Vel_Set { get; set; } = 0;
        #endregion

        #region Thick
        /// <summary>
        /// The Thick region pairs three Di record-start flags with three Do record-done flags
        /// (Before, Middle, Finish), each held separately.
        /// </summary>
        [DataMember]
        public bool DiBefore_TTV_DateRecord_Start { get; set; } = false;
        [DataMember]
        public bool DiMiddle_TTV_DateRecord_Start { get; set; } = false;
        [DataMember]
        public bool DiFinish_TTV_DateRecord_Start { get; set; } = false;

        [DataMember]
        public bool DiSystem_AT_WorKing_Pos { get; set; } = false;
        [DataMember]
        public bool DoBefore_TTV_DateRecord_Done { get; set; } = false;
        [DataMember]
        public bool DoMiddle_TTV_DateRecord_Done { get; set; } = false;
        [DataMember]
        public bool DoFinish_TTV_DateRecord_Done { get; set; } = false;

        /// <summary>
        /// The offset, refraction index and actual value are stored as given; no code here derives
        /// AoActual_Value_Get from the other two.
        /// </summary>
        [DataMember]
        public double AoValueOffset { get; set; } = 0;
        [DataMember]
        public double AoRefraction_Index { get; set; } = 0;
        [DataMember]
        public double AoActual_Value_Get { get; set; } = 0;
        #endregion
        /// <summary>
        /// These members sit outside every region but serialize like the rest, since only
        /// [DataMember] decides what is included.
        /// </summary>
        [DataMember]
        public bool DiNCG_To_Initial_Done { get; set; } = false;

        [DataMember]
        public bool DoNCG_To_Initial_Start { get; set; } = false;
        [DataMember]
        public double AiNCG_System_Code { get; set; } = 0;
        [DataMember]
        public double AiNCG_System_STEP { get; set; } = 0;
        [DataMember]
        public double AiNCG_Actual_Value_Get { get; set; } = 0;
        #region 函数
        /// <summary>
        /// The body is empty: data is not read, null is accepted without error and every property
        /// stays as it was, so copying state between instances takes direct property assignment.
        /// </summary>
        public void Update(IDeviceData data)
        {

        }
     
        #endregion;
    }

}
