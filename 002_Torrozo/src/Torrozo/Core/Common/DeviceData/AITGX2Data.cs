/*
 * Holds a second device signal snapshot with the same prefix groups as AITGX1Data: Di and Do
 * bools, Ai and Ao doubles, and a Module string. Every signal name here carries X2, and there is
 * no INIT teach pair and no offset member. All properties are [DataMember] auto-properties, so
 * DataContractSerializer carries each one under its own name. Because those names do not line up
 * with AITGX1Data's, values cannot be matched between the two classes by name. Setters only store
 * values and call nothing in NotifiableItem.
 */
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// No [DataMember] gives an Order, so DataContractSerializer writes members alphabetically
    /// rather than in declaration order. Reordering these lines leaves the serialized form
    /// unchanged, but renaming a property changes it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITGX2Data : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Module stays null until set; it is the only member without a value-type default.
        /// </summary>
        [DataMember]
        public string Module { get; set; }

       

        /// <summary>
        /// Every bool here starts false and every double starts at 0, so a new instance looks like
        /// a device reporting false and zero on all signals.
        /// </summary>
        [DataMember]
        public bool DiX2_Limit_Sensor { get; set; }

        [DataMember]
        public bool DiX2_AT_TEACHPOS { get; set; }


        [DataMember]
        public bool DiX2_HOME_CPLT { get; set; }

        [DataMember]
        public bool DiX2_INIT_CPLT { get; set; }

        [DataMember]
        public bool DiX2_DIR_BKWD { get; set; }

        [DataMember]
        public bool DiX2_DIR_FRWD { get; set; }

        [DataMember]
        public bool DiX2_DISABLED { get; set; }

        [DataMember]
        public bool DiX2_ENABLED { get; set; }

        [DataMember]
        public bool DiX2_MOVING { get; set; }

        [DataMember]
        public bool DiX2_NEG_LIMIT { get; set; }

        [DataMember]
        public bool DiX2_POS_LIMIT { get; set; }

        [DataMember]
        public bool DiX2_AT_RD_START_POS { get; set; }

        [DataMember]
        public bool DiX2_AT_RD_STOP_POS { get; set; }

        [DataMember]
        public bool DiX2_AT_NCS_POS { get; set; }

        [DataMember]
        public bool DiX2_AT_CUT_POS { get; set; }

        [DataMember]
        public bool DiX2_AT_SUBTClean_START_POS { get; set; }

        [DataMember]
        public bool DiX2_AT_SUBTClean_STOP_POS { get; set; }

        [DataMember]
        public bool DiX2_AT_CTClean_POS { get; set; }

        /// <summary>
        /// Nothing in this class ties a DoX2_ flag to any DiX2_ flag; each one is stored and
        /// serialized independently.
        /// </summary>
        [DataMember]
        public bool DoX2_TO_TEACHPOS { get; set; }

        [DataMember]
        public bool DoX2_ALRM_RESET { get; set; }

        [DataMember]
        public bool DoX2_DISABLE { get; set; }

        [DataMember]
        public bool DoX2_ENABLE { get; set; }

        [DataMember]
        public bool DoX2_HOME_START { get; set; }

        [DataMember]
        public bool DoX2_INIT_START { get; set; }

        [DataMember]
        public bool DoX2_VEL_BKWD { get; set; }

        [DataMember]
        public bool DoX2_VEL_FRWD { get; set; }

        [DataMember]
        public bool DoX2_STOP { get; set; }

        [DataMember]
        public bool DoX2_JOG_BKWD { get; set; }

        [DataMember]
        public bool DoX2_JOG_FRWD { get; set; }

        [DataMember]
        public bool DoX2_Move_TO_TargetPOS { get; set; }

        [DataMember]
        public double AiX2_ALRM_CODE { get; set; }

        [DataMember]
        public double AiX2_ERROR_CODE { get; set; }

     
        [DataMember]
        public double AiX2_POS { get; set; }

        [DataMember]
        public double AiX2_TRQ { get; set; }

        [DataMember]
        public double AiX2_VEL { get; set; }

        [DataMember]
        public double AoX2_ACC_SET { get; set; }

        [DataMember]
        public double AoX2_DEC_SET { get; set; }

        [DataMember]
        public double AoX2_POS_SET { get; set; }

        [DataMember]
        public double AoX2_VEL_SET { get; set; }

        [DataMember]
        public double AoX2_JOG_DISTANCE_SET { get; set; }

        [DataMember]
        public double AoX2_TargetPOS_SET { get; set; }

        /// <summary>
        /// POS/VEL teach pairs share their point names with the DiX2_AT_ flags above. Only the
        /// names link them, and no value is checked against the live AiX2_POS or AiX2_VEL.
        /// </summary>
        [DataMember]
        public double AoX2_RD_START_POS_Teach { get; set; }

        [DataMember]
        public double AoX2_RD_START_VEL_Teach { get; set; }

        [DataMember]
        public double AoX2_RD_STOP_POS_Teach { get; set; }

        [DataMember]
        public double AoX2_RD_STOP_VEL_Teach { get; set; }

        [DataMember]
        public double AoX2_NCS_POS_Teach { get; set; }

        [DataMember]
        public double AoX2_NCS_VEL_Teach { get; set; }

        [DataMember]
        public double AoX2_Cut_POS_Teach { get; set; }

        [DataMember]
        public double AoX2_Cut_VEL_Teach { get; set; }

        [DataMember]
        public double AoX2_SUBTClean_START_POS_Teach { get; set; }

        [DataMember]
        public double AoX2_SUBTClean_START_VEL_Teach { get; set; }

        [DataMember]
        public double AoX2_SUBTClean_STOP_POS_Teach { get; set; }

        [DataMember]
        public double AoX2_SUBTClean_STOP_VEL_Teach { get; set; }

        [DataMember]
        public double AoX2_CTClean_POS_Teach { get; set; }

        [DataMember]
        public double AoX2_CTClean_VEL_Teach { get; set; }

        /// <summary>
        /// Update leaves this instance unchanged for any argument, null included, so state changes
        /// only through the setters.
        /// </summary>
        public void Update(IDeviceData data)
        {
            
        }
    }
}
