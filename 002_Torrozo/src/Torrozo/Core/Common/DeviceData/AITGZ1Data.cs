/*
 * Holds a snapshot of flags and numeric values as plain auto-properties, grouped by name prefix,
 * for data contract serialization and for use wherever an IDeviceData is expected. No member has
 * logic: each setter only stores its value, and no value is checked or tied to another. Update
 * ignores its argument, so values enter and leave only by setting properties directly or by
 * serializing and deserializing the object. The class derives from NotifiableItem, but none of
 * these setters calls into it.
 */
using MIDEVO.Framework.Common.CommonData;
using System;
using System.Runtime.Serialization;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// With DataContract, the data contract serializer writes only the members marked DataMember.
    /// None of them sets a Name, so each property's own name is its serialized name, and renaming a
    /// property changes which stored data maps onto it.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class AITGZ1Data : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Module is the only reference-typed member. It starts as null, and it stays null after
        /// deserialization if the incoming data omits it.
        /// </summary>
        [DataMember] public string Module { get; set; }
        [DataMember] public bool DiZ_Positive_Limit_Sensor { get; set; }
        [DataMember] public bool DiZ_Home_Sensor { get; set; }
        [DataMember] public bool DiZ_Negative_Limit_Sensor { get; set; }
        [DataMember] public bool DiGZ_Wheel_Cover_Opened { get; set; }
        [DataMember] public bool DiGZ_Wheel_Cover_Closed { get; set; }
        [DataMember] public bool DiGZ_CT_Atomizing_N2_Flow_ALRM { get; set; }
        [DataMember] public bool DiSPMD_Coolant_Flow_ALRM { get; set; }
        [DataMember] public bool DiGZ_CT_Atomizing_DIW_Flow_ALRM { get; set; }



        /// <summary>
        /// The Z block and the SPMD block that follows use the same ten suffixes in the same order,
        /// and the Do and Ao blocks further down repeat this pairing, so code written for one axis
        /// by name can mirror the other.
        /// </summary>
        [DataMember] public bool DiZ_AT_TEACHPOS { get; set; }
        [DataMember] public bool DiZ_HOME_CPLT { get; set; }
        [DataMember] public bool DiZ_INIT_CPLT { get; set; }
        [DataMember] public bool DiZ_DIR_BKWD { get; set; }
        [DataMember] public bool DiZ_DIR_FRWD { get; set; }
        [DataMember] public bool DiZ_DISABLED { get; set; }
        [DataMember] public bool DiZ_ENABLED { get; set; }
        [DataMember] public bool DiZ_MOVING { get; set; }
        [DataMember] public bool DiZ_NEG_LIMIT { get; set; }
        [DataMember] public bool DiZ_POS_LIMIT { get; set; }

        [DataMember] public bool DiSPMD_AT_TEACHPOS { get; set; }
        [DataMember] public bool DiSPMD_HOME_CPLT { get; set; }
        [DataMember] public bool DiSPMD_INIT_CPLT { get; set; }
        [DataMember] public bool DiSPMD_DIR_BKWD { get; set; }
        [DataMember] public bool DiSPMD_DIR_FRWD { get; set; }
        [DataMember] public bool DiSPMD_DISABLED { get; set; }
        [DataMember] public bool DiSPMD_ENABLED { get; set; }
        [DataMember] public bool DiSPMD_MOVING { get; set; }
        [DataMember] public bool DiSPMD_NEG_LIMIT { get; set; }
        [DataMember] public bool DiSPMD_POS_LIMIT { get; set; }

        /// <summary>
        /// These six position flags match, by name, the six POS_Teach and VEL_Teach pairs further
        /// down. The class does not link them, so no flag is derived from a taught value.
        /// </summary>
        [DataMember] public bool DiZ_AT_Cut_POS { get; set; }
        [DataMember] public bool DiZ_AT_RD_POS { get; set; }
        [DataMember] public bool DiZ_AT_CCS_INIT_POS { get; set; }
        [DataMember] public bool DiZ_AT_NCS_POS { get; set; }
        [DataMember] public bool DiZ_AT_SUBTClean_POS { get; set; }
        [DataMember] public bool DiZ_AT_CTClean_POS { get; set; }

        /// <summary>
        /// Each Ready or CPLT flag here has a Standby or Start counterpart among the Do members
        /// below, and NSD has only Ready and Standby. The class stores each one independently and
        /// imposes no handshake order between them.
        /// </summary>
        [DataMember] public bool DiNSD_Ready { get; set; }
        [DataMember] public bool DiNCS_Ready { get; set; }
        [DataMember] public bool DiNCS_CPLT { get; set; }
        [DataMember] public bool DiRD_Ready { get; set; }
        [DataMember] public bool DiRD_CPLT { get; set; }
        [DataMember] public bool DiTestcut_Ready { get; set; }
        [DataMember] public bool DiTestcut_CPLT { get; set; }

        /// <summary>
        /// Like the flags above, this one has its own Do counterpart, DoNCS_ORG_Start, stored
        /// separately.
        /// </summary>
        [DataMember] public bool DiNCS_ORG_CPLT { get; set; }// NCS Origen cut Done

        [DataMember] public bool DoNSD_Standby { get; set; }
        [DataMember] public bool DoNCS_Standby { get; set; }
        [DataMember] public bool DoNCS_Start { get; set; }
        [DataMember] public bool DoRD_Standby { get; set; }
        [DataMember] public bool DoRD_Start { get; set; }
        [DataMember] public bool DoTestcut_Standby { get; set; }
        [DataMember] public bool DoTestcut_Start { get; set; }

        [DataMember] public bool DoNCS_ORG_Start { get; set; }// NCS Origen cut Start

        [DataMember] public bool DiCarbon_Brush_Input { get; set; }// Carbon Brush Input Sensor

        /// <summary>
        /// Here the three Contact groups, CT, RD and SUBT, each carry Ready and CPLT flags
        /// alongside their own Standby and Start members, all kept as unrelated booleans.
        /// </summary>
        [DataMember] public bool DiCT_Contact_Ready { get; set; }
        [DataMember] public bool DiCT_Contact_CPLT { get; set; }
        [DataMember] public bool DiRD_Contact_Ready { get; set; }
        [DataMember] public bool DiRD_Contact_CPLT { get; set; }
        [DataMember] public bool DiSUBT_Contact_Ready { get; set; }
        [DataMember] public bool DiSUBT_Contact_CPLT { get; set; }
        [DataMember] public bool DoCT_Contact_Standby { get; set; }
        [DataMember] public bool DoCT_Contact_Start { get; set; }
        [DataMember] public bool DoRD_Contact_Standby { get; set; }
        [DataMember] public bool DoRD_Contact_Start { get; set; }
        [DataMember] public bool DoSUBT_Contact_Standby { get; set; }
        [DataMember] public bool DoSUBT_Contact_Start { get; set; }




        /// <summary>
        /// ON and OFF for the same valve, and Open and Close for the wheel cover, are separate
        /// booleans. Nothing here stops both members of a pair from being true at once, so any
        /// exclusivity must be kept by whoever sets them.
        /// </summary>
        [DataMember] public bool DoSPMD_Lock_ValveON { get; set; }
        [DataMember] public bool DoSPMD_Lock_ValveOFF { get; set; }
        [DataMember] public bool DoGZ_Blade_Cutting_Water_ValveON { get; set; }
        [DataMember] public bool DoGZ_Blade_Cutting_Water_ValveOFF { get; set; }
        [DataMember] public bool DoGZ_Blade_Setup_Blow_N2_ValveON { get; set; }
        [DataMember] public bool DoGZ_Blade_Setup_Blow_N2_ValveOFF { get; set; }
        [DataMember] public bool DoGZ_Low_Microscope_Beside_N2_ValveON { get; set; }
        [DataMember] public bool DoGZ_Low_Microscope_Beside_N2_ValveOFF { get; set; }
        [DataMember] public bool DoGZ_Low_Microscope_Middle_N2_ValveON { get; set; }
        [DataMember] public bool DoGZ_Low_Microscope_Middle_N2_ValveOFF { get; set; }
        [DataMember] public bool DoGZ_Height_Microscope_Beside_N2_ValveON { get; set; }
        [DataMember] public bool DoGZ_Height_Microscope_Beside_N2_ValveOFF { get; set; }
        [DataMember] public bool DoGZ_Height_Microscope_Middle_N2_ValveON { get; set; }
        [DataMember] public bool DoGZ_Height_Microscope_Middle_N2_ValveOFF { get; set; }
        [DataMember] public bool DoGZ_Wheel_Cover_Open { get; set; }
        [DataMember] public bool DoGZ_Wheel_Cover_Close { get; set; }

        /// <summary>
        /// A boolean that is absent from incoming data is left at its default of false, so a partly
        /// filled payload reads as every missing command being off.
        /// </summary>
        [DataMember] public bool DoZ_TO_TEACHPOS { get; set; }
        [DataMember] public bool DoZ_ALRM_RESET { get; set; }
        [DataMember] public bool DoZ_DISABLE { get; set; }
        [DataMember] public bool DoZ_ENABLE { get; set; }
        [DataMember] public bool DoZ_HOME_START { get; set; }
        [DataMember] public bool DoZ_INIT_START { get; set; }
        [DataMember] public bool DoZ_VEL_BKWD { get; set; }
        [DataMember] public bool DoZ_VEL_FRWD { get; set; }
        [DataMember] public bool DoZ_STOP { get; set; }
        [DataMember] public bool DoZ_JOG_BKWD { get; set; }
        [DataMember] public bool DoZ_JOG_FRWD { get; set; }

        [DataMember] public bool DoSPMD_TO_TEACHPOS { get; set; }
        [DataMember] public bool DoSPMD_ALRM_RESET { get; set; }
        [DataMember] public bool DoSPMD_DISABLE { get; set; }
        [DataMember] public bool DoSPMD_ENABLE { get; set; }
        [DataMember] public bool DoSPMD_HOME_START { get; set; }
        [DataMember] public bool DoSPMD_INIT_START { get; set; }
        [DataMember] public bool DoSPMD_VEL_BKWD { get; set; }
        [DataMember] public bool DoSPMD_VEL_FRWD { get; set; }
        [DataMember] public bool DoSPMD_STOP { get; set; }
        [DataMember] public bool DoSPMD_JOG_BKWD { get; set; }
        [DataMember] public bool DoSPMD_JOG_FRWD { get; set; }

        [DataMember] public bool DoZ_Move_TO_TargetPOS { get; set; }

        /// <summary>
        /// Double members accept any value, including negative numbers, NaN or infinity. No range
        /// or unit is enforced here.
        /// </summary>
        [DataMember] public double AiZ_ALRM_CODE { get; set; }
        [DataMember] public double AiZ_ERROR_CODE { get; set; }
        [DataMember] public double AiZ_POS { get; set; }
        [DataMember] public double AiZ_TRQ { get; set; }
        [DataMember] public double AiZ_VEL { get; set; }
        [DataMember] public double AiSPMD_ALRM_CODE { get; set; }
        [DataMember] public double AiSPMD_ERROR_CODE { get; set; }
        [DataMember] public double AiSPMD_POS { get; set; }
        [DataMember] public double AiSPMD_TRQ { get; set; }
        [DataMember] public double AiSPMD_VEL { get; set; }

        [DataMember] public double AiGZ_Atomizing_DIW_Flow_GET { get; set; }
        [DataMember] public double AiGZ_Drench_Water_FLOW_GET { get; set; }
        [DataMember] public double AiGZ_Blade_Cutting_Water_FLOW_GET { get; set; }
        /// <summary>
        /// This member and AiGZ_Blade_Cutting_Water_FLOW_GET are distinct properties with distinct
        /// serialized names, and nothing in the class copies one into the other. The same holds for
        /// the Ao pairs with similar names further down.
        /// </summary>
        [DataMember] public double AiZBladeCuttingWaterFLOW_GET { get; set; }
        [DataMember] public double AiZShowerWaterFLOWGET { get; set; }
        [DataMember] public double AiZSprayWaterFlowGET { get; set; }


        [DataMember] public double AiNCS_POS_GET { get; set; }//NCS Tilt Sensor get value

        [DataMember] public double AiNCS_ORG_POS_GET { get; set; }//NCS Z-axis Origen Cut

        [DataMember] public double AoZ_ACC_SET { get; set; }
        [DataMember] public double AoZ_DEC_SET { get; set; }
        [DataMember] public double AoZ_POS_SET { get; set; }
        [DataMember] public double AoZ_VEL_SET { get; set; }
        [DataMember] public double AoZ_JOG_DISTANCE_SET { get; set; }

        [DataMember] public double AoSPMD_ACC_SET { get; set; }
        [DataMember] public double AoSPMD_DEC_SET { get; set; }
        [DataMember] public double AoSPMD_POS_SET { get; set; }
        [DataMember] public double AoSPMD_VEL_SET { get; set; }
        [DataMember] public double AoSPMD_JOG_DISTANCE_SET { get; set; }

        [DataMember] public double AoGZ_Atomizing_DIW_Flow_SET { get; set; }
        [DataMember] public double AoGZ_Rain_Water_FLOW_SET { get; set; }
        [DataMember] public double AoGZ_Blade_Cutting_Water_FLOW_SET { get; set; }

        /// <summary>
        /// AoZ_TargetPOS_SET is separate from AoZ_POS_SET. Setting one leaves the other untouched,
        /// and DoZ_Move_TO_TargetPOS is tied to neither by this class.
        /// </summary>
        [DataMember] public double AoZ_TargetPOS_SET { get; set; } //manual move target position

        /// <summary>
        /// Each taught position has a velocity with the same stem. Both are plain stored numbers,
        /// so a position whose velocity was never set still reads 0.
        /// </summary>
        [DataMember] public double AoZ_Cut_POS_Teach { get; set; } //Cut Position teach
        [DataMember] public double AoZ_Cut_VEL_Teach { get; set; } //Cut velocity teach

        [DataMember] public double AoZ_RD_POS_Teach { get; set; }
        [DataMember] public double AoZ_RD_VEL_Teach { get; set; }

        [DataMember] public double AoZ_CCS_INIT_POS_Teach { get; set; }
        [DataMember] public double AoZ_CCS_INIT_VEL_Teach { get; set; }

        [DataMember] public double AoZ_NCS_POS_Teach { get; set; }
        [DataMember] public double AoZ_NCS_VEL_Teach { get; set; }

        [DataMember] public double AoZ_SUBTClean_POS_Teach { get; set; }
        [DataMember] public double AoZ_SUBTClean_VEL_Teach { get; set; }

        [DataMember] public double AoZ_CTClean_POS_Teach { get; set; }
        [DataMember] public double AoZ_CTClean_VEL_Teach { get; set; }



        /// <summary>
        /// These three flow setpoints stand alongside the similarly named GZ setpoints, and each
        /// one keeps its own value.
        /// </summary>
        [DataMember] public double AoZSprayWaterFlowSET { get; set; }
        [DataMember] public double AoZShowerWaterFLOW_SET { get; set; }
        [DataMember] public double AoZBladeCuttingWaterFLOW_SET { get; set; }


        [DataMember] public double AoINIT_POS_Teach { get; set; }
        [DataMember] public double AoINIT_VEL_Teach { get; set; }

        /// <summary>
        /// Both offsets are stored as given. Nothing here adds them to any taught position.
        /// </summary>
        [DataMember] public double AoNCS_Offset { get; set; }//NCS Z-axis Contact Offset

        [DataMember] public double AoCCS_Offset { get; set; }//CCS Z-axis Contact Offset

        /// <summary>
        /// Each Do member in this group has a Di member whose name matches with CPLT appended. As
        /// elsewhere, the two sides are stored independently.
        /// </summary>
        [DataMember] public bool DiGZ_NCS_UP_CPLT { get; set; }
        [DataMember] public bool DiGZ_NCS_Finish_CPLT { get; set; }
        [DataMember] public bool DoGZ_NCS_UP { get; set; }
        [DataMember] public bool DoGZ_NCS_Finish { get; set; }

        [DataMember] public double AoGZ_NCS_Buffer_POS_Teach { get; set; } //Buffer Position teach
        [DataMember] public double AoGZ_NCS_Buffer_VEL_Teach { get; set; } //Buffer velocity teach

        /// <summary>
        /// Update ignores its argument and changes no property, so passing another IDeviceData, of
        /// this type or any other, leaves this instance as it was. Copying values between instances
        /// has to be done property by property.
        /// </summary>
        public void Update(IDeviceData data)
        {
        }
    }
   
}
