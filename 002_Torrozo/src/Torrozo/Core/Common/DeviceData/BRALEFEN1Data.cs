/*
 * Holds one snapshot of the first transfer unit's signals as a flat set of serializable
 * properties. The Di and Do members are booleans for the X and Z axes and the transfer steps. The
 * Ai and Ao members are doubles for readings, set points and taught values. Every value is a plain
 * auto-property, so the class stores only what a producer writes and derives nothing. Each member
 * is tagged for the data contract, so its property name is its name on the wire.
 */
using System;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// DataContractSerializer follows [DataContract] and writes only [DataMember] members.
    /// [Serializable]-based formatters instead read the compiler-generated backing fields, whose
    /// names come from the property names. Renaming a property therefore changes both serialized
    /// forms.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BRALEFEN1Data : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Module is the only reference-typed member, so it reads null when a payload leaves it
        /// out; every other member falls back to false or 0.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        //Transfer_DI
        [DataMember]
        public bool DiT1_Wafer_Exist { get; set; }

        //Transfer_X_DI
        [DataMember]
        public bool DiT1_X_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiT1_X_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiT1_X_INIT_CPLT { get; set; }
        /// <summary>
        /// DIR_BKWD and DIR_FRWD are independent booleans, and nothing here keeps them exclusive. A
        /// snapshot can hold both true or both false, so readers must handle either case.
        /// </summary>
        [DataMember]
        public bool DiT1_X_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiT1_X_DIR_FRWD { get; set; }
        /// <summary>
        /// DISABLED and ENABLED are two stored flags, not one state. Check the flag you need rather
        /// than inferring it from the other.
        /// </summary>
        [DataMember]
        public bool DiT1_X_DISABLED { get; set; }
        [DataMember]
        public bool DiT1_X_ENABLED { get; set; }
        [DataMember]
        public bool DiT1_X_MOVING { get; set; }
        [DataMember]
        public bool DiT1_X_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiT1_X_POS_LIMIT { get; set; }
        //Transfer_Z_DI
        [DataMember]
        public bool DiT1_Z_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiT1_Z_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiT1_Z_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiT1_Z_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiT1_Z_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiT1_Z_DISABLED { get; set; }
        [DataMember]
        public bool DiT1_Z_ENABLED { get; set; }
        [DataMember]
        public bool DiT1_Z_MOVING { get; set; }
        [DataMember]
        public bool DiT1_Z_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiT1_Z_POS_LIMIT { get; set; }
        //Transfer_X

        [DataMember]
        public bool DiT1_X_AT_PT_POS { get; set; }
        [DataMember]
        public bool DiT1_X_AT_CT_POS { get; set; }
        //Transfer_Z

        [DataMember]
        public bool DiT1_Z_AT_PT_POS { get; set; }
        [DataMember]
        public bool DiT1_Z_AT_CT_POS { get; set; }

        /// <summary>
        /// This is the crash-position flag toward the second transfer unit. BRALEFEN2Data carries
        /// the mirrored DiT2_AT_T1_Crash_POS, so the two snapshots must be read together.
        /// </summary>
        [DataMember]
        public bool DiT1_AT_T2_Crash_POS { get; set; }

        /// <summary>
        /// The four completion flags match the four GET and PUT commands further down by name only.
        /// The class keeps no link between them, so setting a command never clears or sets its
        /// completion flag.
        /// </summary>
        [DataMember]
        public bool DiT1_GETWafer_1_CPL { get; set; }
        [DataMember]
        public bool DiT1_GETWafer_2_CPL { get; set; }
        [DataMember]
        public bool DiT1_PUTWafer_1_CPL { get; set; }
        [DataMember]
        public bool DiT1_PUTWafer_2_CPL { get; set; }
        //Transfer_X_DO
        [DataMember]
        public bool DoT1_X_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoT1_X_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoT1_X_DISABLE { get; set; }
        [DataMember]
        public bool DoT1_X_ENABLE { get; set; }
        [DataMember]
        public bool DoT1_X_HOME_START { get; set; }
        [DataMember]
        public bool DoT1_X_INIT_START { get; set; }
        [DataMember]
        public bool DoT1_X_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoT1_X_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoT1_X_STOP { get; set; }
        [DataMember]
        public bool DoT1_X_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoT1_X_JOG_FRWD { get; set; }
        //Transfer_Z_DO
        [DataMember]
        public bool DoT1_Z_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoT1_Z_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoT1_Z_DISABLE { get; set; }
        [DataMember]
        public bool DoT1_Z_ENABLE { get; set; }
        [DataMember]
        public bool DoT1_Z_HOME_START { get; set; }
        [DataMember]
        public bool DoT1_Z_INIT_START { get; set; }
        [DataMember]
        public bool DoT1_Z_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoT1_Z_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoT1_Z_STOP { get; set; }
        [DataMember]
        public bool DoT1_Z_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoT1_Z_JOG_FRWD { get; set; }
        //Transfer_Do
        [DataMember]
        public bool DoT1_X_Move_TO_TargetPOS { get; set; }
        /// <summary>
        /// The target-move commands pair by name with AoT1_X_TargetPOS_SET and
        /// AoT1_Z_TargetPOS_SET. Writing a command neither checks nor copies the target value.
        /// </summary>
        [DataMember]
        public bool DoT1_Z_Move_TO_TargetPOS { get; set; }
        [DataMember]
        public bool DoT1_GETWafer_1 { get; set; }
        [DataMember]
        public bool DoT1_GETWafer_2 { get; set; }
        [DataMember]
        public bool DoT1_PUTWafer_1 { get; set; }
        [DataMember]
        public bool DoT1_PUTWafer_2 { get; set; }

        /// <summary>
        /// This bool and AoT1_Z_AT_Above_CT_POS further down differ only in prefix and type, so
        /// they are two separate members on the wire.
        /// </summary>
        [DataMember]
        public bool DiT1_Z_AT_Above_CT_POS { get; set; }


        //Transfer_X_Ai
        [DataMember]
        public double AiT1_X_ALRM_CODE { get; set; }
        /// <summary>
        /// The alarm and error codes are stored as double like every other Ai value, so a consumer
        /// that needs an integer code must convert it.
        /// </summary>
        [DataMember]
        public double AiT1_X_ERROR_CODE { get; set; }
        [DataMember]
        public double AiT1_X_POS { get; set; }
        [DataMember]
        public double AiT1_X_TRQ { get; set; }
        [DataMember]
        public double AiT1_X_VEL { get; set; }
        //Transfer_Z_Ai
        [DataMember]
        public double AiT1_Z_ALRM_CODE { get; set; }
        [DataMember]
        public double AiT1_Z_ERROR_CODE { get; set; }
        [DataMember]
        public double AiT1_Z_POS { get; set; }
        [DataMember]
        public double AiT1_Z_TRQ { get; set; }
        [DataMember]
        public double AiT1_Z_VEL { get; set; }
        //Transfer_X_AO
        [DataMember]
        public double AoT1_X_ACC_SET { get; set; }
        [DataMember]
        public double AoT1_X_DEC_SET { get; set; }
        [DataMember]
        public double AoT1_X_POS_SET { get; set; }
        [DataMember]
        public double AoT1_X_VEL_SET { get; set; }
        [DataMember]
        public double AoT1_X_JOG_DISTANCE_SET { get; set; }
        //Transfer_Z_AO
        [DataMember]
        public double AoT1_Z_ACC_SET { get; set; }
        [DataMember]
        public double AoT1_Z_DEC_SET { get; set; }
        [DataMember]
        public double AoT1_Z_POS_SET { get; set; }
        [DataMember]
        public double AoT1_Z_VEL_SET { get; set; }
        [DataMember]
        public double AoT1_Z_JOG_DISTANCE_SET { get; set; }
        //Transfer_X/Z_AO
        [DataMember]
        public double AoT1_X_TargetPOS_SET { get; set; }
        [DataMember]
        public double AoT1_Z_TargetPOS_SET { get; set; }

        //Transfer_PT_Teach_Pos
        [DataMember]
        public double AoT1_X_PT_POS_Teach { get; set; }
        /// <summary>
        /// Taught values come as POS and VEL pairs per axis and station. Z also has an INIT pair,
        /// which X lacks in this class.
        /// </summary>
        [DataMember]
        public double AoT1_X_PT_VEL_Teach { get; set; }
        [DataMember]
        public double AoT1_X_CT_POS_Teach { get; set; }
        [DataMember]
        public double AoT1_X_CT_VEL_Teach { get; set; }
        [DataMember]
        public double AoT1_Z_PT_POS_Teach { get; set; }
        [DataMember]
        public double AoT1_Z_PT_VEL_Teach { get; set; }
        [DataMember]
        public double AoT1_Z_CT_POS_Teach { get; set; }
        [DataMember]
        public double AoT1_Z_CT_VEL_Teach { get; set; }
        [DataMember]
        public double AoT1_Z_INIT_POS_Teach { get; set; }
        [DataMember]
        public double AoT1_Z_INIT_VEL_Teach { get; set; }

        /// <summary>
        /// AoT1_X_Offset has no counterpart in BRALEFEN2Data.
        /// </summary>
        [DataMember]
        public double AoT1_X_Offset { get; set; }

        /// <summary>
        /// The retry command and its completion flag pair by name only, and the two names place the
        /// 2 differently: DoT1_RETRY2 against DiT1_RETRY_CPL2.
        /// </summary>
        [DataMember]
        public bool DiT1_RETRY_CPL2 { get; set; }
        [DataMember]
        public bool DoT1_RETRY2 { get; set; }

        /// <summary>
        /// The above-CT position and speed are doubles that sit beside the bool
        /// DiT1_Z_AT_Above_CT_POS. None of the three has a counterpart in BRALEFEN2Data.
        /// </summary>
        [DataMember]
        public double AoT1_Z_AT_Above_CT_POS { get; set; }

        [DataMember]
        public double AoT1_Z_AT_Above_CT_Vel { get; set; }
        
        
        

        public void Update(IDeviceData data)
        {
        }
    }
}
