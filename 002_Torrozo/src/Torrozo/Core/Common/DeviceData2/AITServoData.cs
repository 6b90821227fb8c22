/*
 * Holds a snapshot of one rotary servo's values: bool members prefixed Di or Do, double members
 * prefixed Ai or Ao, and a Module string. Each member is a plain auto-property serialized by data
 * contract, so setting a Do flag here only stores the bool; this class neither sends nor clears
 * it. With no Order given, members serialize alphabetically: Ai, then Ao, then Di, then Do, then
 * Module.
 */
namespace Torrozo.Core.Common.DeviceData2
{
    using System;
    using System.Runtime.Serialization;

    using Torrozo.Core.Common.DeviceData;

    using MIDEVO.Framework.Common.CommonData;

    /// <summary>
    /// Each property name is its serialized key, so renaming one breaks loading of existing data.
    /// Entries missing from the input leave false, 0.0 or null.
    /// </summary>
    [DataContract, Serializable]
    public class AITServoData : NotifiableItem, IDeviceData
    {
        [DataMember]
        public string Module { get; set; }

        [DataMember]
        public bool DiRotate_Servo_homePOS { get; set; }
        [DataMember]
        public bool DiRotate_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiRotate_CPLT { get; set; }
        [DataMember]
        public bool DiRotate_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiRotate_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiRotate_DISABLED { get; set; }
        /// <summary>
        /// ENABLED and DISABLED are separate bools, so nothing here keeps them opposite. The same
        /// holds for DoRotate_ENABLE and DoRotate_DISABLE.
        /// </summary>
        [DataMember]
        public bool DiRotate_ENABLED { get; set; }
        [DataMember]
        public bool DiRotate_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiRotate_MOVING { get; set; }
        [DataMember]
        public bool Dimotor_ALM { get; set; }
        [DataMember]
        public bool DiAT_Gap_Pos { get; set; }
        [DataMember]
        public bool DiAT_Set_Pos { get; set; }
        [DataMember]
        public bool DoRotate_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoRotate_VEL_START { get; set; }
        [DataMember]
        public bool DoRotate_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoRotate_DISABLE { get; set; }
        [DataMember]
        public bool DoRotate_ENABLE { get; set; }
        [DataMember]
        public bool DoRotate_HOME_START { get; set; }
        [DataMember]
        public bool DoRotate_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoRotate_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoRotate_STOP { get; set; }
        [DataMember]
        public bool DoRotate_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoRotate_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoTO_INIT_POS { get; set; }

        /// <summary>
        /// Alarm and step codes are held as doubles, so any comparison against whole-number codes
        /// works on floating values.
        /// </summary>
        [DataMember]
        public double AiRotateMotor_ALRM_CODE { get; set; }
        [DataMember]
        public double AiSYSTEM_STEP { get; set; }
        [DataMember]
        public double AiSYSTEM_Alarm_Code { get; set; }
        [DataMember]
        public double AiRotate_POS_GET { get; set; }
        [DataMember]
        public double AiRotate_TRQ_GET { get; set; }
        [DataMember]
        public double AiRotate_VEL_GET { get; set; }
        /// <summary>
        /// No limits are applied to these set values, so a zero or negative ACC, DEC, VEL, POS or
        /// JOG_DISTANCE is stored as given.
        /// </summary>
        [DataMember]
        public double AoRotate_ACC_SET { get; set; }
        [DataMember]
        public double AoRotate_DEC_SET { get; set; }
        [DataMember]
        public double AoRotate_POS_SET { get; set; }
        [DataMember]
        public double AoRotate_VEL_SET { get; set; }
        [DataMember]
        public double AoRotate_JOG_DISTANCE { get; set; }
        [DataMember]
        public double AoRotate_TeachPOS { get; set; }
        /// <summary>
        /// update
        /// </summary>
        /// <param name="data"></param>
        public void Update(IDeviceData data)
        {
        }
    }
}
