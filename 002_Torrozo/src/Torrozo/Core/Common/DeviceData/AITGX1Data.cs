/*
 * Holds one snapshot of a device's signals as a flat bag of auto-properties grouped by prefix: Di
 * and Do members are bool flags, Ai and Ao members are doubles, and Module is a string. Every
 * property carries [DataMember], so DataContractSerializer carries all of them, each under its own
 * property name. The setters only store the value and call nothing in the NotifiableItem base, so
 * setting a property raises nothing from this class. The class keeps no other state and needs no
 * particular call order.
 */
using MIDEVO.Framework.Common.CommonData;
using System;
using Torrozo.Core.Common.DeviceData;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// Both attributes are set, but DataContractSerializer follows the [DataContract]/[DataMember]
    /// opt-in, so a new property added without [DataMember] would not travel with the object.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITGX1Data : NotifiableItem, IDeviceData
    {

        /// <summary>
        /// Module is the only reference-typed member and stays null until it is set.
        /// </summary>
        [DataMember]
        public string Module { get; set; }


		/// <summary>
		/// Bool members start as false and double members start as 0 on a new instance, so a fresh
		/// object cannot tell a signal that was never read from one that reads false or zero.
		/// </summary>
		[DataMember]
        public bool DiX_Limit_Sensor { get; set; }

        [DataMember]
        public bool DiX_AT_TEACHPOS { get; set; }

        [DataMember]
        public bool DiX_HOME_CPLT { get; set; }

        [DataMember]
        public bool DiX_INIT_CPLT { get; set; }

        [DataMember]
        public bool DiX_DIR_BKWD { get; set; }

        [DataMember]
        public bool DiX_DIR_FRWD { get; set; }

        [DataMember]
        public bool DiX_DISABLED { get; set; }

        [DataMember]
        public bool DiX_ENABLED { get; set; }

        [DataMember]
        public bool DiX_MOVING { get; set; }

        [DataMember]
        public bool DiX_NEG_LIMIT { get; set; }

        [DataMember]
        public bool DiX_POS_LIMIT { get; set; }

        [DataMember]
        public bool DiX_AT_RD_START_POS { get; set; }

        [DataMember]
        public bool DiX_AT_RD_STOP_POS { get; set; }

        [DataMember]
        public bool DiX_AT_NCS_POS { get; set; }

        [DataMember]
        public bool DiX_AT_CUT_POS { get; set; }

        [DataMember]
        public bool DiX_AT_SUBTClean_START_POS { get; set; }

        [DataMember]
        public bool DiX_AT_SUBTClean_STOP_POS { get; set; }

        [DataMember]
        public bool DiX_AT_CTClean_POS { get; set; }

        [DataMember]
        public bool DoX_TO_TEACHPOS { get; set; }

        [DataMember]
        public bool DoX_ALRM_RESET { get; set; }

        [DataMember]
        public bool DoX_DISABLE { get; set; }

        [DataMember]
        public bool DoX_ENABLE { get; set; }

        [DataMember]
        public bool DoX_HOME_START { get; set; }

        [DataMember]
        public bool DoX_INIT_START { get; set; }

        [DataMember]
        public bool DoX_VEL_BKWD { get; set; }

        [DataMember]
        public bool DoX_VEL_FRWD { get; set; }

        [DataMember]
        public bool DoX_STOP { get; set; }

		[DataMember]
		public bool DoX_JOG_BKWD { get; set; }

		[DataMember]
		public bool DoX_JOG_FRWD { get; set; }


		[DataMember]
        public bool DoX_Move_TO_TargetPOS { get; set; }

        [DataMember]
        public double AiX_ALRM_CODE { get; set; }

        [DataMember]
        public double AiX_ERROR_CODE { get; set; }

      
        [DataMember]
        public double AiX_POS { get; set; }

        [DataMember]
        public double AiX_TRQ { get; set; }

        [DataMember]
        public double AiX_VEL { get; set; }

        [DataMember]
        public double AoX_ACC_SET { get; set; }

        [DataMember]
        public double AoX_DEC_SET { get; set; }

        [DataMember]
        public double AoX_POS_SET { get; set; }

        [DataMember]
        public double AoX_VEL_SET { get; set; }

        [DataMember]
        public double AoX_JOG_DISTANCE_SET { get; set; }

        [DataMember]
        public double AoX_TargetPOS_SET { get; set; }

        /// <summary>
        /// Teach values come in POS/VEL pairs named after the same points as the DiX_AT_ flags
        /// (RD_START, RD_STOP, NCS, Cut, SUBTClean START/STOP, CTClean). The pairing is by name
        /// only, and nothing in this class enforces it.
        /// </summary>
        [DataMember]
        public double AoX_RD_START_POS_Teach { get; set; }

        [DataMember]
        public double AoX_RD_START_VEL_Teach { get; set; }

        [DataMember]
        public double AoX_RD_STOP_POS_Teach { get; set; }

        [DataMember]
        public double AoX_RD_STOP_VEL_Teach { get; set; }

        [DataMember]
        public double AoX_NCS_POS_Teach { get; set; }

        [DataMember]
        public double AoX_NCS_VEL_Teach { get; set; }

        [DataMember]
        public double AoX_Cut_POS_Teach { get; set; }

        [DataMember]
        public double AoX_Cut_VEL_Teach { get; set; }

        [DataMember]
        public double AoX_SUBTClean_START_POS_Teach { get; set; }

        [DataMember]
        public double AoX_SUBTClean_START_VEL_Teach { get; set; }

        [DataMember]
        public double AoX_SUBTClean_STOP_POS_Teach { get; set; }

        [DataMember]
        public double AoX_SUBTClean_STOP_VEL_Teach { get; set; }

        [DataMember]
        public double AoX_CTClean_POS_Teach { get; set; }

        [DataMember]
        public double AoX_CTClean_VEL_Teach { get; set; }

        [DataMember]
        public double AoINIT_POS_Teach { get; set; }

        [DataMember]
        public double AoINIT_VEL_Teach { get; set; }

        /// <summary>
        /// Offsets and teach values are stored exactly as given, with no range or sign check.
        /// </summary>
        [DataMember]
        public double AoTestcut_Offset { get; set; }

		[DataMember]
		public double AoCCS_Offset { get; set; }

		/// <summary>
		/// Update leaves this instance unchanged whatever it is passed, null included, so values
		/// here change only through the property setters.
		/// </summary>
		public void Update(IDeviceData data)
        {
         
        }
    }
}
