/*
 * Holds one snapshot of the second transfer unit in the same flat form as BRALEFEN1Data, with Di
 * and Do booleans first and Ai and Ao doubles after them. Each member is a plain auto-property
 * tagged for the data contract. Nothing in the class computes or checks a value, so a snapshot
 * holds exactly what its producer wrote.
 */
using System;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// This is the second transfer unit's snapshot. It shares the same contract rules as
    /// BRALEFEN1Data: member names are the wire contract, and absent members read as default. It
    /// adds clamp, keep-wet and BB-position signals, and it has a single put command instead of
    /// two.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BRALEFEN2Data : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Module is null when a payload leaves it out. For example, a payload carrying only Module
        /// and DiT2_Wafer_Exist deserializes with every other bool false and every double 0. Those
        /// values match what an idle axis could report, so a zero here does not prove the signal
        /// was sent.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        //Transfer_DI
        [DataMember]
        public bool DiT2_Wafer_Exist { get; set; }
        /// <summary>
        /// Each clamp limit pairs with the open limit of the same number, 1 to 3. The two are
        /// separate flags, so a snapshot can show neither or both set for one clamp, and nothing
        /// here resolves that.
        /// </summary>
        [DataMember]
        public bool DiT2_Clamp_Limit_1 { get; set; }
        [DataMember]
        public bool DiT2_Open_Limit_1 { get; set; }
        [DataMember]
        public bool DiT2_Clamp_Limit_2 { get; set; }
        [DataMember]
        public bool DiT2_Open_Limit_2 { get; set; }
        [DataMember]
        public bool DiT2_Clamp_Limit_3 { get; set; }
        [DataMember]
        public bool DiT2_Open_Limit_3 { get; set; }

        [DataMember]
        public bool DiT2_Keep_Wet_DIW_Flow_ALRM { get; set; }
        //Transfer_X_DI
        [DataMember]
        public bool DiT2_X_AT_TEACHPOS { get; set; }
        /// <summary>
        /// No DataMember sets an Order, so DataContractSerializer writes members alphabetically.
        /// The grouping under these section tags exists only in the source, and moving lines does
        /// not change the wire layout.
        /// </summary>
        [DataMember]
        public bool DiT2_X_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiT2_X_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiT2_X_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiT2_X_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiT2_X_DISABLED { get; set; }
        [DataMember]
        public bool DiT2_X_ENABLED { get; set; }
        [DataMember]
        public bool DiT2_X_MOVING { get; set; }
        [DataMember]
        public bool DiT2_X_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiT2_X_POS_LIMIT { get; set; }
        //Transfer_Z_DI
        [DataMember]
        public bool DiT2_Z_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiT2_Z_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiT2_Z_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiT2_Z_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiT2_Z_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiT2_Z_DISABLED { get; set; }
        [DataMember]
        public bool DiT2_Z_ENABLED { get; set; }
        [DataMember]
        public bool DiT2_Z_MOVING { get; set; }
        [DataMember]
        public bool DiT2_Z_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiT2_Z_POS_LIMIT { get; set; }

        /// <summary>
        /// The BB flags take the place of BRALEFEN1Data's PT flags. CT is the one station suffix
        /// the two classes share.
        /// </summary>
        [DataMember]
        public bool DiT2_X_AT_BB_POS { get; set; }

        [DataMember]
        public bool DiT2_X_AT_CT_POS { get; set; }

        [DataMember]
        public bool DiT2_Z_AT_BB_POS { get; set; }

        [DataMember]
        public bool DiT2_Z_AT_CT_POS { get; set; }

        /// <summary>
        /// This mirrors DiT1_AT_T2_Crash_POS in BRALEFEN1Data, so keep the two in step when
        /// renaming.
        /// </summary>
        [DataMember]
        public bool DiT2_AT_T1_Crash_POS { get; set; }


        /// <summary>
        /// This class has two GET completion flags but only one PUT completion flag, matching the
        /// single DoT2_PUTWafer command below. Code written for the numbered PUT members of
        /// BRALEFEN1Data has no match here.
        /// </summary>
        [DataMember]
        public bool DiT2_GETWafer_1_CPL { get; set; }
        [DataMember]
        public bool DiT2_GETWafer_2_CPL { get; set; }
        [DataMember]
        public bool DiT2_PUTWafer_CPL { get; set; }

        /// <summary>
        /// Unlike DiT2_AT_T1_Crash_POS, this flag has no mirrored member in BRALEFEN1Data.
        /// </summary>
        [DataMember]
        public bool DiT2_AT_T3_Crash_POS { get; set; }

        //Transfer_Do
        [DataMember]
        public bool DoT2_Keep_Wet_DIW_ValveON { get; set; }
        /// <summary>
        /// The valve ON and OFF commands are two flags rather than one state, so both can be set in
        /// the same snapshot. The same holds for DoT2_Clamp_Close and DoT2_Clamp_Open.
        /// </summary>
        [DataMember]
        public bool DoT2_Keep_Wet_DIW_ValveOFF { get; set; }
        [DataMember]
        public bool DoT2_Clamp_Close { get; set; }
        [DataMember]
        public bool DoT2_Clamp_Open { get; set; }
        //Transfer_X_DO
        [DataMember]
        public bool DoT2_X_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoT2_X_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoT2_X_DISABLE { get; set; }
        [DataMember]
        public bool DoT2_X_ENABLE { get; set; }
        [DataMember]
        public bool DoT2_X_HOME_START { get; set; }
        [DataMember]
        public bool DoT2_X_INIT_START { get; set; }
        [DataMember]
        public bool DoT2_X_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoT2_X_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoT2_X_STOP { get; set; }
        [DataMember]
        public bool DoT2_X_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoT2_X_JOG_FRWD { get; set; }
        //Transfer_Z_DO
        [DataMember]
        public bool DoT2_Z_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoT2_Z_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoT2_Z_DISABLE { get; set; }
        [DataMember]
        public bool DoT2_Z_ENABLE { get; set; }
        [DataMember]
        public bool DoT2_Z_HOME_START { get; set; }
        [DataMember]
        public bool DoT2_Z_INIT_START { get; set; }
        [DataMember]
        public bool DoT2_Z_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoT2_Z_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoT2_Z_STOP { get; set; }
        [DataMember]
        public bool DoT2_Z_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoT2_Z_JOG_FRWD { get; set; }
        //Transfer_Do
        [DataMember]
        public bool DoT2_X_Move_TO_TargetPOS { get; set; }
        [DataMember]
        public bool DoT2_Z_Move_TO_TargetPOS { get; set; }
        [DataMember]
        public bool DoT2_GETWafer_1 { get; set; }
        [DataMember]
        public bool DoT2_GETWafer_2 { get; set; }
        /// <summary>
        /// DoT2_PUTWafer pairs by name with DiT2_PUTWafer_CPL, and setting it neither clears nor
        /// sets that flag.
        /// </summary>
        [DataMember]
        public bool DoT2_PUTWafer { get; set; }
        //Transfer_X_Ai
        [DataMember]
        public double AiT2_X_ALRM_CODE { get; set; }
        /// <summary>
        /// The alarm and error codes are doubles like the other Ai values, so convert them before
        /// treating them as integer codes.
        /// </summary>
        [DataMember]
        public double AiT2_X_ERROR_CODE { get; set; }
        [DataMember]
        public double AiT2_X_POS { get; set; }
        [DataMember]
        public double AiT2_X_TRQ { get; set; }
        [DataMember]
        public double AiT2_X_VEL { get; set; }
        //Transfer_Z_Ai
        [DataMember]
        public double AiT2_Z_ALRM_CODE { get; set; }
        [DataMember]
        public double AiT2_Z_ERROR_CODE { get; set; }
        [DataMember]
        public double AiT2_Z_POS { get; set; }
        [DataMember]
        public double AiT2_Z_TRQ { get; set; }
        [DataMember]
        public double AiT2_Z_VEL { get; set; }
        //Transfer_X_AO
        [DataMember]
        public double AoT2_X_ACC_SET { get; set; }
        [DataMember]
        public double AoT2_X_DEC_SET { get; set; }
        /// <summary>
        /// Each axis has both a POS_SET and a TargetPOS_SET member. The class keeps them separate
        /// and never copies one into the other.
        /// </summary>
        [DataMember]
        public double AoT2_X_POS_SET { get; set; }
        [DataMember]
        public double AoT2_X_VEL_SET { get; set; }
        [DataMember]
        public double AoT2_X_JOG_DISTANCE_SET { get; set; }
        //Transfer_Z_AO
        [DataMember]
        public double AoT2_Z_ACC_SET { get; set; }
        [DataMember]
        public double AoT2_Z_DEC_SET { get; set; }
        [DataMember]
        public double AoT2_Z_POS_SET { get; set; }
        [DataMember]
        public double AoT2_Z_VEL_SET { get; set; }
        [DataMember]
        public double AoT2_Z_JOG_DISTANCE_SET { get; set; }
        //Transfer_X/Z_AO
        [DataMember]
        public double AoT2_X_TargetPOS_SET { get; set; }
        [DataMember]
        public double AoT2_Z_TargetPOS_SET { get; set; }

        //Transfer_BB_Teach_Pos
        [DataMember]
        public double AoT2_X_BB_POS_Teach { get; set; }
        [DataMember]
        public double AoT2_X_BB_VEL_Teach { get; set; }
        [DataMember]
        public double AoT2_X_CT_POS_Teach { get; set; }
        [DataMember]
        public double AoT2_X_CT_VEL_Teach { get; set; }
        [DataMember]
        public double AoT2_Z_BB_POS_Teach { get; set; }
        [DataMember]
        public double AoT2_Z_BB_VEL_Teach { get; set; }
        [DataMember]
        public double AoT2_Z_CT_POS_Teach { get; set; }
        [DataMember]
        public double AoT2_Z_CT_VEL_Teach { get; set; }
        /// <summary>
        /// Unlike BRALEFEN1Data, this class stores INIT teach values for X as well as for Z.
        /// </summary>
        [DataMember]
        public double AoT2_X_INIT_POS_Teach { get; set; }
        [DataMember]
        public double AoT2_X_INIT_VEL_Teach { get; set; }
        [DataMember]
        public double AoT2_Z_INIT_POS_Teach { get; set; }
        /// <summary>
        /// The members end here. This class has no X offset, retry pair or above-CT values, all of
        /// which BRALEFEN1Data carries.
        /// </summary>
        [DataMember]
        public double AoT2_Z_INIT_VEL_Teach { get; set; }



        public void Update(IDeviceData data)
        {
        }
    }
}
