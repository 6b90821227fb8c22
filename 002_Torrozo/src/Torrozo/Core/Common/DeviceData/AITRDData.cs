/*
 * Holds one snapshot of named values for two numbered axes, RD_1 and RD_2, and the GZ1, GZ2 and
 * SUBT lines, as public properties that a serializer can move as a unit. The class carries both
 * [Serializable] and [DataContract], and every property is a [DataMember], so either route carries
 * the same values. Names starting Di or Do are bool, and names starting Ai or Ao are double. Each
 * property is a plain auto-property, so nothing in the class checks a value or ties one property
 * to another.
 */
using System;
using System.Runtime.Serialization;
using Torrozo.Core.RT.SCCore;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.Common.Equipment;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// No DataMember sets Name or Order, so DataContractSerializer writes each member under its
    /// property name in alphabetical order; renaming a property changes that name, and older data
    /// then no longer fills it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITRDData : NotifiableItem, IDeviceData
    {

        #region QT

        /// <summary>
        /// Starts as null and nothing here requires a value, so readers must allow for null or
        /// empty.
        /// </summary>
        [DataMember]
        public string Module { get; set; }

        /// <summary>
        /// The bools start false, and since no member is IsRequired a payload lacking one also
        /// leaves it false; a missing flag and a false one look the same.
        /// </summary>
        [DataMember]
        public bool DiGZ1_RD_Deg_Sensor_1 { get; set; }
        [DataMember]
        public bool DiGZ1_RD_Deg_Sensor_2 { get; set; }
        [DataMember]
        public bool DiGZ2_RD_Deg_Sensor_1 { get; set; }
        [DataMember]
        public bool DiGZ2_RD_Deg_Sensor_2 { get; set; }
        /// <summary>
        /// The RD_1 status flags are stored separately, so pairs such as DIR_BKWD and DIR_FRWD, or
        /// ENABLED and DISABLED, can both be true at once.
        /// </summary>
        [DataMember]
        public bool DiRD_1_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiRD_1_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiRD_1_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiRD_1_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiRD_1_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiRD_1_DISABLED { get; set; }
        [DataMember]
        public bool DiRD_1_ENABLED { get; set; }
        [DataMember]
        public bool DiRD_1_MOVING { get; set; }
        [DataMember]
        public bool DiRD_1_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiRD_1_POS_LIMIT { get; set; }
        /// <summary>
        /// RD_2 repeats the RD_1 names one for one, but the two sets share no code, so each must be
        /// edited on its own.
        /// </summary>
        [DataMember]
        public bool DiRD_2_AT_TEACHPOS { get; set; }
        [DataMember]
        public bool DiRD_2_HOME_CPLT { get; set; }
        [DataMember]
        public bool DiRD_2_INIT_CPLT { get; set; }
        [DataMember]
        public bool DiRD_2_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiRD_2_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiRD_2_DISABLED { get; set; }
        [DataMember]
        public bool DiRD_2_ENABLED { get; set; }
        [DataMember]
        public bool DiRD_2_MOVING { get; set; }
        [DataMember]
        public bool DiRD_2_NEG_LIMIT { get; set; }
        [DataMember]
        public bool DiRD_2_POS_LIMIT { get; set; }
        /// <summary>
        /// Each valve has separate ON and OFF bools; setting one does not clear the other, so a
        /// reader has to check both.
        /// </summary>
        [DataMember]
        public bool DoGZ2_RD_VacBreak_ValveON { get; set; }
        [DataMember]
        public bool DoGZ2_RD_VacBreak_ValveOFF { get; set; }
        [DataMember]
        public bool DoGZ1_RD_VacBreak_ValveON { get; set; }
        [DataMember]
        public bool DoGZ1_RD_VacBreak_ValveOFF { get; set; }
        [DataMember]
        public bool DoSUBT_VacBreak_ValveON { get; set; }
        [DataMember]
        public bool DoSUBT_VacBreak_ValveOFF { get; set; }
        [DataMember]
        public bool DoGZ2_RD_Vac_ValveON { get; set; }
        [DataMember]
        public bool DoGZ2_RD_Vac_ValveOFF { get; set; }
        [DataMember]
        public bool DoGZ1_RD_Vac_ValveON { get; set; }
        [DataMember]
        public bool DoGZ1_RD_Vac_ValveOFF { get; set; }
        [DataMember]
        public bool DoSUBT_Vac_ValveON { get; set; }
        [DataMember]
        public bool DoSUBT_Vac_ValveOFF { get; set; }
        /// <summary>
        /// The command bools are plain stored values: setting DoRD_1_STOP, for example, leaves
        /// DoRD_1_JOG_FRWD as it was.
        /// </summary>
        [DataMember]
        public bool DoRD_1_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoRD_1_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoRD_1_DISABLE { get; set; }
        [DataMember]
        public bool DoRD_1_ENABLE { get; set; }
        [DataMember]
        public bool DoRD_1_HOME_START { get; set; }
        [DataMember]
        public bool DoRD_1_INIT_START { get; set; }
        [DataMember]
        public bool DoRD_1_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoRD_1_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoRD_1_STOP { get; set; }
        [DataMember]
        public bool DoRD_1_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoRD_1_JOG_FRWD { get; set; }
        [DataMember]
        public bool DoRD_2_TO_TEACHPOS { get; set; }
        [DataMember]
        public bool DoRD_2_ALRM_RESET { get; set; }
        [DataMember]
        public bool DoRD_2_DISABLE { get; set; }
        [DataMember]
        public bool DoRD_2_ENABLE { get; set; }
        [DataMember]
        public bool DoRD_2_HOME_START { get; set; }
        [DataMember]
        public bool DoRD_2_INIT_START { get; set; }
        [DataMember]
        public bool DoRD_2_VEL_BKWD { get; set; }
        [DataMember]
        public bool DoRD_2_VEL_FRWD { get; set; }
        [DataMember]
        public bool DoRD_2_STOP { get; set; }
        [DataMember]
        public bool DoRD_2_JOG_BKWD { get; set; }
        [DataMember]
        public bool DoRD_2_JOG_FRWD { get; set; }
        /// <summary>
        /// Doubles start at 0.0, so an unset pressure or position reads as zero, not as absent.
        /// </summary>
        [DataMember]
        public double AiSUBT_PressureGET { get; set; }
        [DataMember]
        public double AiGZ2_RD_VAC_PressureGET { get; set; }
        [DataMember]
        public double AiGZ1_RD_VAC_PressureGET { get; set; }
        /// <summary>
        /// Codes are held as double; a reader turning one into an integer has to decide how to
        /// handle fractions, NaN or infinity.
        /// </summary>
        [DataMember]
        public double AiRD_1_ALRM_CODE { get; set; }
        [DataMember]
        public double AiRD_1_ERROR_CODE { get; set; }
        [DataMember]
        public double AiRD_1_POS { get; set; }
        [DataMember]
        public double AiRD_1_TRQ { get; set; }
        [DataMember]
        public double AiRD_1_VEL { get; set; }
        [DataMember]
        public double AiRD_2_ALRM_CODE { get; set; }
        [DataMember]
        public double AiRD_2_ERROR_CODE { get; set; }
        [DataMember]
        public double AiRD_2_POS { get; set; }
        [DataMember]
        public double AiRD_2_TRQ { get; set; }
        [DataMember]
        public double AiRD_2_VEL { get; set; }
        /// <summary>
        /// Set values accept any double, including negative numbers, NaN and infinity; no range is
        /// enforced here.
        /// </summary>
        [DataMember]
        public double AoRD_1_ACC_SET { get; set; }
        [DataMember]
        public double AoRD_1_DEC_SET { get; set; }
        [DataMember]
        public double AoRD_1_POS_SET { get; set; }
        [DataMember]
        public double AoRD_1_VEL_SET { get; set; }
        [DataMember]
        public double AoRD_1_JOG_DISTANCE_SET { get; set; }
        [DataMember]
        public double AoRD_2_ACC_SET { get; set; }
        [DataMember]
        public double AoRD_2_DEC_SET { get; set; }
        [DataMember]
        public double AoRD_2_POS_SET { get; set; }
        [DataMember]
        public double AoRD_2_VEL_SET { get; set; }
        [DataMember]
        public double AoRD_2_JOG_DISTANCE_SET { get; set; }
        /// <summary>
        /// These four carry no RD_1 or RD_2 in their names and have no match in either axis block.
        /// </summary>
        [DataMember]
        public double AoDress_VEL_SET { get; set; }
        [DataMember]
        public double AoDress_Depth_SET { get; set; }
        [DataMember]
        public double AoTestcut_VEL_SET { get; set; }
        [DataMember]
        public double AoTestcut_Depth_SET { get; set; }
        #endregion

        public void Update(IDeviceData data)
        {
        }
    }

}
