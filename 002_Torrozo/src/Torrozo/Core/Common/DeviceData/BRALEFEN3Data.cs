/*
 * Holds one snapshot of a device's signals as a flat serializable object: a Module string, bool
 * flags prefixed DiT3 and DoT3, and double values prefixed AiT3 and AoT3. Most groups come as a
 * Y-axis set and a Z-axis set with matching suffixes. Every property is an auto-property, so
 * reading or writing one only returns or stores the value, with no range check, conversion or
 * cross-field rule applied here. The class implements IDeviceData, derives from NotifiableItem,
 * and is marked both [Serializable] and [DataContract]; under the data contract only members
 * tagged [DataMember] are transferred.
 */
using System;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;


namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// With [DataContract], member names on the wire default to the property names, so renaming a
    /// property here changes the contract, and a peer still using the old name would leave that
    /// value at its default after deserializing.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BRALEFEN3Data : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Module is the only reference-typed member and stays null until assigned, while every
        /// bool starts false and every double starts at 0.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        /// <summary>
        /// This first DiT3 group mixes one alarm flag and a wafer flag with three numbered
        /// Clamp_Limit/Open_Limit pairs and positive, home and negative sensor flags for Y and then
        /// Z. Each flag is independent, so nothing stops both members of a pair being true at once.
        /// </summary>
        [DataMember]
        public bool DiT3_Keep_Wet_DIW_Flow_ALRM { get; set; }
        [DataMember]
        public bool DiT3_Wafer_Exist { get; set; }
        [DataMember]
        public bool DiT3_Clamp_Limit_1 { get; set; }
        [DataMember]
        public bool DiT3_Open_Limit_1 { get; set; }
        [DataMember]
        public bool DiT3_Clamp_Limit_2 { get; set; }
        [DataMember]
        public bool DiT3_Open_Limit_2 { get; set; }
        [DataMember]
        public bool DiT3_Clamp_Limit_3 { get; set; }
        [DataMember]
        public bool DiT3_Open_Limit_3 { get; set; }
        [DataMember]
        public bool DiT3_Y_Positive_Limit_Sensor { get; set; }
        [DataMember]
        public bool DiT3_Y_Home_Sensor { get; set; }
        [DataMember]
        public bool DiT3_Y_Negative_Limit_Sensor { get; set; }
        [DataMember]
        public bool DiT3_Z_Positive_Limit_Sensor { get; set; }
        [DataMember]
        public bool DiT3_Z_Home_Sensor { get; set; }
        [DataMember]
        public bool DiT3_Z_Negative_Limit_Sensor { get; set; }

        /// <summary>
        /// The Y status flags here and the Z status flags below use the same ten suffixes in the
        /// same order, so code handling one axis can address the other by swapping Y for Z in the
        /// name.
        /// </summary>
        [DataMember]
        public bool DiT3_Y_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiT3_Y_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiT3_Y_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiT3_Y_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiT3_Y_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiT3_Y_DISABLED { get; set; }
        [DataMember]
        public bool DiT3_Y_ENABLED { get; set; }
        [DataMember]
        public bool DiT3_Y_MOVING { get; set; }
        [DataMember]
        public bool DiT3_Y_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiT3_Y_POS_LIMIT { get; set; }

        [DataMember]
        public bool DiT3_Z_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiT3_Z_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiT3_Z_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiT3_Z_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiT3_Z_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiT3_Z_DISABLED { get; set; }
        [DataMember]
        public bool DiT3_Z_ENABLED { get; set; }
        [DataMember]
        public bool DiT3_Z_MOVING { get; set; }
        [DataMember]
        public bool DiT3_Z_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiT3_Z_POS_LIMIT { get; set; }

        /// <summary>
        /// These position and completion flags are plain bools like the rest, so whether a GET or
        /// PUT shows as complete is only what the last writer stored.
        /// </summary>
        [DataMember]
        public bool DiT3_Y_AT_BB_POS { get; set; }
        [DataMember]
        public bool DiT3_Y_AT_ST_POS { get; set; }
        [DataMember]
        public bool DiT3_Z_AT_BB_POS { get; set; }
        [DataMember]
        public bool DiT3_Z_AT_ST_POS { get; set; }
        [DataMember]
        public bool DiT3_GETWafer_CPL { get; set; }
        [DataMember]
        public bool DiT3_PUTWafer_CPL { get; set; }
        [DataMember]
        public bool DiT3_AT_T2_Crash_POS { get; set; }


        /// <summary>
        /// ValveON and ValveOFF, Clamp_Close and Clamp_Open, and Shutter_Up and Shutter_Down are
        /// each kept as two separate flags rather than one state, so a writer must set each member
        /// of a pair on its own.
        /// </summary>
        [DataMember]
        public bool DoT3_Keep_Wet_DIW_ValveON { get; set; }
        [DataMember]
        public bool DoT3_Keep_Wet_DIW_ValveOFF { get; set; }
        [DataMember]
        public bool DoT3_GETWafer { get; set; }
        [DataMember]
        public bool DoT3_PUTWafer { get; set; }
        [DataMember]
        public bool DoT3_Clamp_Close { get; set; }
        [DataMember]
        public bool DoT3_Clamp_Open { get; set; }
        [DataMember]
        public bool DoT3_Shutter_Up { get; set; }
        [DataMember]
        public bool DoT3_Shutter_Down { get; set; }


        /// <summary>
        /// The Y command flags here and the Z command flags below share the same eleven suffixes.
        /// </summary>
        [DataMember]
        public bool DoT3_Y_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoT3_Y_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoT3_Y_DISABLE { get; set; }
        [DataMember]
        public bool DoT3_Y_ENABLE { get; set; }
        [DataMember]
        public bool DoT3_Y_HOME_START { get; set; }
        [DataMember]
        public bool DoT3_Y_INIT_START { get; set; }
        [DataMember]
        public bool DoT3_Y_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoT3_Y_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoT3_Y_STOP { get; set; }
        [DataMember]
        public bool DoT3_Y_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoT3_Y_JOG_FRWD { get; set; }

        [DataMember]
        public bool DoT3_Z_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoT3_Z_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoT3_Z_DISABLE { get; set; }
        [DataMember]
        public bool DoT3_Z_ENABLE { get; set; }
        [DataMember]
        public bool DoT3_Z_HOME_START { get; set; }
        [DataMember]
        public bool DoT3_Z_INIT_START { get; set; }
        [DataMember]
        public bool DoT3_Z_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoT3_Z_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoT3_Z_STOP { get; set; }
        [DataMember]
        public bool DoT3_Z_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoT3_Z_JOG_FRWD { get; set; }

        /// <summary>
        /// These two flags pair by name with AoT3_Y_TargetPOS_SET and AoT3_Z_TargetPOS_SET further
        /// down.
        /// </summary>
        [DataMember]
        public bool DoT3_Y_Move_TO_TargetPOS { get; set; }
        [DataMember]
        public bool DoT3_Z_Move_TO_TargetPOS { get; set; }



        /// <summary>
        /// ALRM_CODE, ERROR_CODE, POS, TRQ and VEL readings are all doubles. A default 0 cannot be
        /// told apart from a reported 0, and a code must be converted before it is used as an
        /// integer.
        /// </summary>
        [DataMember]
        public double AiT3_Y_ALRM_CODE { get; set; }
        [DataMember]
        public double AiT3_Y_ERROR_CODE { get; set; }
        [DataMember]
        public double AiT3_Y_POS { get; set; }
        [DataMember]
        public double AiT3_Y_TRQ { get; set; }
        [DataMember]
        public double AiT3_Y_VEL { get; set; }

        [DataMember]
        public double AiT3_Z_ALRM_CODE { get; set; }
        [DataMember]
        public double AiT3_Z_ERROR_CODE { get; set; }
        [DataMember]
        public double AiT3_Z_POS { get; set; }
        [DataMember]
        public double AiT3_Z_TRQ { get; set; }
        [DataMember]
        public double AiT3_Z_VEL { get; set; }

        /// <summary>
        /// These AoT3 values keep whatever is assigned, with no limits or units checked here, so
        /// any validation has to happen where they are written or read.
        /// </summary>
        [DataMember]
        public double AoT3_Y_ACC_SET { get; set; }
        [DataMember]
        public double AoT3_Y_DEC_SET { get; set; }
        [DataMember]
        public double AoT3_Y_POS_SET { get; set; }
        [DataMember]
        public double AoT3_Y_VEL_SET { get; set; }
        [DataMember]
        public double AoT3_Y_JOG_DISTANCE_SET { get; set; }


        [DataMember]
        public double AoT3_Z_ACC_SET { get; set; }
        [DataMember]
        public double AoT3_Z_DEC_SET { get; set; }
        [DataMember]
        public double AoT3_Z_POS_SET { get; set; }
        [DataMember]
        public double AoT3_Z_VEL_SET { get; set; }
        [DataMember]
        public double AoT3_Z_JOG_DISTANCE_SET { get; set; }

        [DataMember]
        public double AoT3_Y_TargetPOS_SET { get; set; }
        [DataMember]
        public double AoT3_Z_TargetPOS_SET { get; set; }


        /// <summary>
        /// Teach values come as BB and ST pairs of POS and VEL for each axis. Z alone also has an
        /// INIT pair, with no Y counterpart.
        /// </summary>
        [DataMember]
        public double AoT3_Y_BB_POS_Teach { get; set; }
        [DataMember]
        public double AoT3_Y_BB_VEL_Teach { get; set; }
        [DataMember]
        public double AoT3_Y_ST_POS_Teach { get; set; }
        [DataMember]
        public double AoT3_Y_ST_VEL_Teach { get; set; }

        [DataMember]
        public double AoT3_Z_BB_POS_Teach { get; set; }
        [DataMember]
        public double AoT3_Z_BB_VEL_Teach { get; set; }
        [DataMember]
        public double AoT3_Z_ST_POS_Teach { get; set; }
        [DataMember]
        public double AoT3_Z_ST_VEL_Teach { get; set; }

        [DataMember]
        public double AoT3_Z_INIT_POS_Teach { get; set; }
        [DataMember]
        public double AoT3_Z_INIT_VEL_Teach { get; set; }


        /// <summary>
        /// These second GETWafer members sit apart from DiT3_GETWafer_CPL and DoT3_GETWafer, but
        /// their placement does not affect serialized order, since data members without an explicit
        /// Order are written alphabetically after base-class members.
        /// </summary>
        [DataMember]
        public bool DiT3_GETWafer_CPL2 { get; set; }
        [DataMember]
        public bool DoT3_GETWafer2 { get; set; }



        public void Update(IDeviceData data)
        {

        }


    }
}
