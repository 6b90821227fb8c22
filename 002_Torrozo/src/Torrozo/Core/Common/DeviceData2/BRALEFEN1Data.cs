/*
 * Carries one vacuum pressure reading as a double plus T1-named bool flags prefixed Di and Do. All
 * are [DataMember] auto-properties under a [DataContract], so each is serialized under its
 * property name, with no logic, checks or links between members.
 */
using System;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;
using Torrozo.Core.Common.DeviceData;
namespace Torrozo.Core.Common.DeviceData2
{
    [Serializable, DataContract]
    public class BRALEFEN1Data : NotifiableItem, IDeviceData
    {
        [DataMember]
        public string Module { get; set; }
        /// <summary>
        /// This is the only double. It starts at 0.0 and accepts any value, including a negative
        /// value or NaN.
        /// </summary>
        [DataMember]
        public double AiArm_Vacuum_PressureGet { get; set; }
        /// <summary>
        /// Each Di flag starts false and is set from the payload independently of the others.
        /// </summary>
        [DataMember]
        public bool DiT1_Arm_Moving { get; set; }
        [DataMember]
        public bool DiT1_Arm_Working { get; set; }
        [DataMember]
        public bool DiT1_Arm_AlARM { get; set; }
        [DataMember]
        public bool DiT1_Arm_EMO { get; set; }
        [DataMember]
        public bool DiT1_PT_DIR_BKWD { get; set; }
        [DataMember]
        public bool DiT1_PT_DIR_FRWD { get; set; }
        [DataMember]
        public bool DiT1_Wafer_Clamped { get; set; }
        [DataMember]
        public bool DiT1_Reset_Clamplete { get; set; }
        [DataMember]
        public bool DiT1_Enabled { get; set; }
        [DataMember]
        public bool DiT1_PT_Rotate_Complete { get; set; }
        /// <summary>
        /// The Do commands are independent bools. Setting DoT1_ARM_Stop does not clear
        /// DoT1_ARM_Program_Start or any other member.
        /// </summary>
        [DataMember]
        public bool DoT1_ARM_Reset { get; set; }
        [DataMember]
        public bool DoT1_ARM_Enable { get; set; }
        [DataMember]
        public bool DoT1_ARM_CleanAlarm { get; set; }
        [DataMember]
        public bool DoT1_ARM_Program_Start { get; set; }
        [DataMember]
        public bool DoT1_ARM_Stop { get; set; }
        public void Update(IDeviceData data)
        {
        }
    }
}
