/*
 * Holds a flat snapshot of boolean and double values for a module whose Module string defaults to
 * "AITPT2", as public auto-properties that data-contract serialization carries as one unit. Di and
 * Do booleans come first, then Ai and Ao doubles; booleans start false and doubles start 0.
 * Setters do not call into the NotifiableItem base and Update is empty, so values change only by
 * direct assignment or deserialization.
 */
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// As in AITNCG2Data, only [DataMember] members reach data-contract output, and none sets a
    /// Name, so the property names form the serialized contract.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITPTData : NotifiableItem, Torrozo.Core.Common.DeviceData.IDeviceData
    {
        /// <summary>
        /// The default differs from the class name. During data-contract deserialization this
        /// initializer does not run, so the value comes only from the payload and is null when the
        /// payload lacks it.
        /// </summary>
        [DataMember]
        public string Module { get; set; } = "AITPT2"; //  模块名称

        [DataMember]
        public bool DiWafer_Exists { get; set; } = false;

        /// <summary>
        /// The valve members come in ON/OFF pairs with matching Do valve members further down;
        /// nothing in the class keeps a pair consistent.
        /// </summary>
        [DataMember]
        public bool DiPadVac_ONValve_Opened { get; set; } = false;

        [DataMember]
        public bool DiPadVac_OFFValve_Closed { get; set; } = false;

        [DataMember]
        public bool DiPad_VacBreak_ONValve_Opened { get; set; } = false;

        [DataMember]
        public bool DiPad_VacBreak_OFFValve_Closed { get; set; } = false;

        [DataMember]
        public bool DiRotate_Servo_homePOS { get; set; } = false;

        [DataMember]
        public bool DiRotate_AT_TEACHPOS { get; set; } = false;

        [DataMember]
        public bool DiRotate_VEL_Reached { get; set; } = false;

        [DataMember]
        public bool DiRotate_DIR_BKWD { get; set; } = false;

        [DataMember]
        public bool DiRotate_DIR_FRWD { get; set; } = false;

        [DataMember]
        public bool DiRotate_DISABLED { get; set; } = false;

        [DataMember]
        public bool DiRotate_ENABLED { get; set; } = false;

        [DataMember]
        public bool DiRotate_HOME_CPLT { get; set; } = false;

        [DataMember]
        public bool DiRotate_MOVING { get; set; } = false;

        /// <summary>
        /// This alarm flag belongs to the Rotate group of members but lacks the Rotate prefix in
        /// its name.
        /// </summary>
        [DataMember]
        public bool Dimotor_ALM { get; set; } = false;

        [DataMember]
        public bool DiAT_Gap_Pos { get; set; } = false;

        [DataMember]
        public bool DiPad_VacRease_ONValveStarted { get; set; } = false;
        [DataMember]
        public bool DiPad_VacRease_OFFValveStarted { get; set; } = false;

        [DataMember]
        public bool DiPT_AT_Initial_Pos { get; set; } = false;
        [DataMember]
        public bool DoPadVac_ONValve { get; set; } = false;
        [DataMember]
        public bool DoPadVac_OFFValve { get; set; } = false;
        [DataMember]
        public bool DoPad_VacBreak_ONValve { get; set; } = false;
        [DataMember]
        public bool DoPad_VacBreak_OFFValve { get; set; } = false;
        [DataMember]
        public bool DoRotate_TO_TEACHPOS { get; set; } = false;
        [DataMember]
        public bool DoRotate_VEL_START { get; set; } = false;
        [DataMember]
        public bool DoRotate_ALRM_RESET { get; set; } = false;

        [DataMember]
        public bool DoRotate_DISABLE { get; set; } = false;
        [DataMember]
        public bool DoRotate_ENABLE { get; set; } = false;
        [DataMember]
        public bool DoRotate_HOME_START { get; set; } = false;
        [DataMember]
        public bool DoRotate_VEL_BKWD { get; set; } = false;

        [DataMember]
        public bool DoRotate_VEL_FRWD { get; set; } = false;
        [DataMember]
        public bool DoRotate_STOP { get; set; } = false;
        [DataMember]
        public bool DoRotate_JOG_BKWD { get; set; } = false;
        [DataMember]
        public bool DoRotate_JOG_FRWD { get; set; } = false;
        [DataMember]
        public bool DoTO_INIT_POS { get; set; } = false;

        [DataMember]
        public bool DoPad_VacRease_ONValve { get; set; } = false;
        [DataMember]
        public bool DoPad_VacRease_OFFValve { get; set; } = false;

        /// <summary>
        /// These two flags hold whatever was last assigned; the class never clears them.
        /// </summary>
        [DataMember]
        public bool DoSystemStart { get; set; } = false;
        [DataMember]
        public bool DoBrushDone { get; set; } = false;

        /// <summary>
        /// A value of 0 here also stands for never set. Nothing in the class rounds or range-checks
        /// the step and alarm-code values.
        /// </summary>
        [DataMember]
        public double AiPressure_Vaccuum_GET { get; set; } = 0;

        [DataMember]
        public double AiRotateMotor_ALRM_CODE { get; set; } = 0;

        [DataMember]
        public double AiSYSTEM_STEP { get; set; } = 0;

        [DataMember]
        public double AiSYSTEM_Alarm_Code { get; set; } = 0;

        [DataMember]
        public double AiRotate_POS_GET { get; set; } = 0;

        [DataMember]
        public double AiRotate_TRQ_GET { get; set; } = 0;

        [DataMember]
        public double AiRotate_VEL_GET { get; set; } = 0;

        [DataMember]
        public double AoRotate_ACC_SET { get; set; } = 0;

        [DataMember]
        public double AoRotate_DEC_SET { get; set; } = 0;

        [DataMember]
        public double AoRotate_POS_SET { get; set; } = 0;

        [DataMember]
        public double AoRotate_VEL_SET { get; set; } = 0;

        [DataMember]
        public double AoRotate_JOG_DISTANCE { get; set; } = 0;
        [DataMember]
        public double AoPT_INIT_POS_SET { get; set; } = 0;
        /// <summary>
        /// This minimum is stored only; the class never compares it with AiPressure_Vaccuum_GET.
        /// </summary>
        [DataMember]
        public double AoPT_MinLim_Vaccuum_Set { get; set; } = 0;
        /// <summary>
        /// Update ignores its argument, including null, and changes nothing.
        /// </summary>
        public void Update(IDeviceData data)
        {

        }
    }
}
