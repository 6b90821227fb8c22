/*
 * Holds one device's state as a flat bag of serializable values: true/false flags and double
 * numbers, split by name prefix into R, S and D groups, plus a few members outside that pattern.
 * Every member except Update is an auto-property marked DataMember, so a DataContractSerializer
 * round-trip carries each value under its exact property name. Nothing in the class computes,
 * checks or links one value to another, so callers own consistency between a flag and its matching
 * setpoint. The auto-property setters only store the value and never call into the NotifiableItem
 * base, so changing a property here raises no notification from this class.
 */
namespace Torrozo.Core.Common.DeviceData2
{
    using System;

    using Torrozo.Core.Common.DeviceData;

    using MIDEVO.Framework.Common.CommonData;

    /// <summary>
    /// Both Serializable and DataContract are applied; with DataContract present,
    /// DataContractSerializer writes only members marked DataMember. Each DataMember has no Name,
    /// so the property name is the data name. Renaming a property, even just changing its case,
    /// breaks reading data that was stored or sent earlier. With no Order given, members are
    /// written alphabetically after any base members, not in source order.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute]
    public class AITCTAData : NotifiableItem , IDeviceData
    {
        /// <summary>
        /// This has no initializer, so it is null on a new instance. DataContractSerializer does
        /// not run constructors or initializers, so it also stays null after deserializing data
        /// that lacks it. Check for null before calling string methods on it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string Module { get; set; }

        /// <summary>
        /// Each bool already defaults to false, so the explicit "= false" on this and later flags
        /// changes nothing. Because deserialization skips initializers, a flag missing from the
        /// incoming data also ends up false, matching a fresh instance.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_DIR_BKWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_DIR_FRWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_DISABLED { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_ENABLED { get; set; } = false;
        /// <summary>
        /// Unlike its neighbours this flag has no initializer, yet it still starts false.
        /// DiS_MOVING and DiD_MOVING below behave the same way, so adding or removing an
        /// initializer here changes nothing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_MOVING { get; set; }
        /// <summary>
        /// The casing differs from the same-purpose names in the other groups (DiR_motor_ALM here,
        /// DiS_Motor_ALM and DiD_Motor_ALM below). Data names are case-sensitive, so code that
        /// builds names by swapping the group letter will not find this one.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_motor_ALM { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_AT_TeachPOS { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_VEL_Reached { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_DIR_BKWD_Moving { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_DIR_FRWD_Moving { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_home_complete { get; set; } = false;
        /// <summary>
        /// The S group's flag set is not a copy of the R group's. It adds level, limit-sensor and
        /// system-alarm flags, and it has HOME_CPLT where R has home_complete. It has no
        /// VEL_Reached or direction-moving flags. Code that handles groups alike must allow for the
        /// members that differ.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_DIR_BKWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_DIR_FRWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_DISABLED { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_ENABLED { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_MOVING { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_Motor_ALM { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_AT_TeachPOS { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_AT_LevelPOS { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_AT_UpLim_Sensor { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_AT_DownLim_Sensor { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_HOME_CPLT { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_Motor_SystemALM { get; set; } = false;
        /// <summary>
        /// The D group repeats the S group's twelve flags one for one, in the same order and with
        /// the same suffixes. A change to one of these two groups usually needs the same change in
        /// the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_DIR_BKWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_DIR_FRWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_DISABLED { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_ENABLED { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_MOVING { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_Motor_ALM { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_AT_TeachPOS { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_AT_LevelPOS { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_AT_UpLim_Sensor { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_AT_DownLim_Sensor { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_HOME_CPLT { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_Motor_SystemALM { get; set; } = false;
        /// <summary>
        /// These two R flags sit after the D group rather than with the other R flags. Source order
        /// has no effect on serialization here, so members can be moved or regrouped without
        /// changing the output. Renaming them still matters.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiRATFront { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiR_AT_HomePos { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_AT_Initial_Pos { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_AT_Initial_Pos { get; set; } = false;
        /// <summary>
        /// The S and D groups each get an Initial_Pos flag and an unReached_Alarm flag as pairs. No
        /// R counterparts exist.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiS_unReached_Alarm { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiD_unReached_Alarm { get; set; } = false;
        /// <summary>
        /// These two flags do not follow the R/S/D prefix pattern, so loops or lookups keyed on
        /// "DiR_", "DiS_" or "DiD_" will skip them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiAuto_TTV_S_Done { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DiAuto_TTV_D_Done { get; set; } = false;

        //Arm
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_TO_TEACHPOS { get; set; } = false;
        /// <summary>
        /// DoR_TO_VEL_Start and DoR_VEL_START are two separate properties with separate values.
        /// Setting one does not touch the other, and both are serialized under their own names.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_TO_VEL_Start { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_VEL_START { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_ALRM_RESET { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_DISABLE { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_ENABLE { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_HOME_START { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_VEL_BKWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_VEL_FRWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_STOP { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_JOG_BKWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoR_JOG_FRWD { get; set; } = false;
        /// <summary>
        /// The S command group adds TO_InitialPos and TO_LevelPos and a property named just DoS. It
        /// lacks the R group's TO_VEL_Start and VEL_START. Setting any of these only stores the
        /// flag, and clearing it again is up to the caller.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_TO_TEACHPOS { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_TO_InitialPos { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_TO_LevelPos { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_ALRM_RESET { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_DISABLE { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_ENABLE { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_HOME_START { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_VEL_BKWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_VEL_FRWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_STOP { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_JOG_BKWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoS_JOG_FRWD { get; set; } = false;
        /// <summary>
        /// The D command group matches the S command group member for member, all thirteen,
        /// including a property named just DoD. Keep the two groups in step when adding or renaming
        /// commands.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_TO_TEACHPOS { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_TO_InitialPos { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_TO_LevelPos { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_ALRM_RESET { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_DISABLE { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_ENABLE { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_HOME_START { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_VEL_BKWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_VEL_FRWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_STOP { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_JOG_BKWD { get; set; } = false;
        [System.Runtime.Serialization.DataMemberAttribute]
        public bool DoD_JOG_FRWD { get; set; } = false;

        /// <summary>
        /// Codes are held as double, not as an integer type. A double holds every whole number up
        /// to 2^53 exactly, so a code such as 1234 round-trips unchanged. Converting with an (int)
        /// cast truncates toward zero, so a stored 12.7 reads back as 12.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiR_SystemError_CODE { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiR_ALRM_CODE { get; set; } = 0;

        /// <summary>
        /// Each reading accepts any double, including negative values, NaN and infinity. No range
        /// is enforced here, so consumers must apply their own limits.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiR_POS { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiR_TRQ { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiR_VEL { get; set; } = 0;

        //Swap and Dummpy
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiS_SystemError_CODE { get; set; } = 0;
        
        /// <summary>
        /// The S group carries the same five readings as the R group, with the same suffixes.
        /// Values are copied in only by whatever code assigns them.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiS_ALRM_CODE { get; set; } = 0;
        
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiS_POS { get; set; } = 0;
        
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiS_TRQ { get; set; } = 0;
        
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiS_VEL { get; set; } = 0;


        /// <summary>
        /// The D group again carries the same five readings. Together the three groups give fifteen
        /// Ai values that differ only by the group letter.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiD_SystemError_CODE { get; set; } = 0;
        
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiD_ALRM_CODE { get; set; } = 0;
        
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiD_POS { get; set; } = 0;
        
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiD_TRQ { get; set; } = 0;
        
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiD_VEL { get; set; } = 0;

        //Arm
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoR_POS_SET { get; set; } = 0;

        /// <summary>
        /// The R setpoint group has five values: position, velocity, jog distance, acceleration and
        /// deceleration. They are only stored, never checked against each other or against the
        /// matching readings.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoR_VEL_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoR_JOG_DISTANCE { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoR_ACC_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoR_DEC_SET { get; set; } = 0;

        /// <summary>
        /// The S setpoints repeat the R group's five suffixes. Writing them here does not update
        /// the R or D values.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_POS_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_VEL_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_JOG_DISTANCE { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_ACC_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_DEC_SET { get; set; } = 0;

        /// <summary>
        /// The D setpoints repeat the same five suffixes, so each setpoint exists three times, once
        /// per group letter.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_POS_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_VEL_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_JOG_DISTANCE { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_ACC_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_DEC_SET { get; set; } = 0;

        /// <summary>
        /// This reading sits among the setpoints and has no group letter. Placement does not affect
        /// serialization, so it can be moved freely.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AiDischargeFlow { get; set; } = 0;

        /// <summary>
        /// The level position and velocity setpoints exist only for S and D, as pairs. No R
        /// versions exist.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_LEVEL_Pos_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_To_Level_VEL_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_LEVEL_Pos_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_To_Level_VEL_SET { get; set; } = 0;

        /// <summary>
        /// The S and D groups each have their own initial-position setpoint. Nothing here copies
        /// one to the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_Initial_Pos_SET { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_Initial_Pos_SET { get; set; } = 0;

        /// <summary>
        /// Z1 and Z4 hold one value per group, while Z2 and Z3 hold Now and Next pairs. Nothing
        /// here advances Next into Now, so any such shift must be done by the caller.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_Z1_Pos { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_Z1_Pos { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_Z2_Pos_Now { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_Z2_Pos_Next { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_Z2_Pos_Now { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_Z2_Pos_Next { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_Z3_Pos_Now { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_Z3_Pos_Next { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_Z3_Pos_Now { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_Z3_Pos_Next { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoS_Z4_Pos { get; set; } = 0;
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoD_Z4_Pos { get; set; } = 0;

        /// <summary>
        /// These are separate properties from AoS_Z4_Pos and AoD_Z4_Pos above. They start at 0 on
        /// their own and are never synchronised with those values by this class.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoZ4_CT_S_Z4_Pos { get; set; } = 0;

        [System.Runtime.Serialization.DataMemberAttribute]
        public double AoZ4_CT_D_Z4_Pos { get; set; } = 0;


        public void Update(IDeviceData data)
        {
        }
    }
}
