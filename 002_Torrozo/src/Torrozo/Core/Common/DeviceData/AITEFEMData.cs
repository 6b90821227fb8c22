/*
 * Holds one snapshot of a second module's signals as public auto-properties. The bool members
 * carry Di and Do flags for shutters, the LP1 and LP2 ports, the robot, lamps, buzzer and door
 * alarms, and three double members carry Ai readings. Like AITCTData, it inherits NotifiableItem,
 * implements IDeviceData, carries [DataContract] and [Serializable], and marks every property
 * [DataMember]. The setters only store values, so any coordination between flags is left to the
 * code that fills and reads the object.
 */
using System;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// No [DataMember] in this class gives a Name, so DataContractSerializer uses each property
    /// name as its element name. Renaming a property stops data written under the old name from
    /// loading into it.
    /// </summary>
    [DataContract]
    [Serializable]
    public class AITEFEMData : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Module is the only string member, and it is null until set. Every other member is a bool
        /// defaulting to false or a double defaulting to 0.0.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        #region DiPM
        /// <summary>
        /// This alarm, the DoEFEM_Ionizer_N2_ValveON/OFF pair and AiLonizer_N2_flow_Monitoring
        /// share a subject by name only. None is derived from the others.
        /// </summary>
        [DataMember]
        public bool DiEFEM_Ionizer_N2_Flow_ALRM { get; set; }

        /// <summary>
        /// Clamped and Released are two separate flags, as are Upped and Downed below. Both can be
        /// false or both true, so readers must handle all four combinations.
        /// </summary>
        [DataMember]
        public bool DiBB_Shutter_Clamped { get; set; }

        [DataMember]
        public bool DiBB_Shutter_Released { get; set; }

        [DataMember]
        public bool DiEFEM_Shutter_Clamped { get; set; }

        [DataMember]
        public bool DiEFEM_Shutter_Released { get; set; }

        [DataMember]
        public bool DiBB_Shutter_Upped { get; set; }

        [DataMember]
        public bool DiBB_Shutter_Downed { get; set; }

        [DataMember]
        public bool DiEFEM_Shutter_Upped { get; set; }

        [DataMember]
        public bool DiEFEM_Shutter_Downed { get; set; }

        [DataMember]
        public bool DiRobot_VAC_OK { get; set; }

        [DataMember]
        public bool DiRobot_Moving { get; set; }

        [DataMember]
        public bool DiRobot_AT_Home { get; set; }

        /// <summary>
        /// LP1 and LP2 each have the same five status flags and matching Do members. There is no
        /// indexed form, so code for one port must be mirrored by name for the other.
        /// </summary>
        [DataMember]
        public bool DiLP1_Door_Open { get; set; }

        [DataMember]
        public bool DiLP1_Carrier_Port_Ready { get; set; }

        [DataMember]
        public bool DiLP1_Carrier_Presence { get; set; }

        [DataMember]
        public bool DiLP1_Operational_Status { get; set; }

        [DataMember]
        public bool DiLP1_Carrier_Placement { get; set; }

        [DataMember]
        public bool DiLP2_Door_Open { get; set; }

        [DataMember]
        public bool DiLP2_Carrier_Port_Ready { get; set; }

        [DataMember]
        public bool DiLP2_Carrier_Presence { get; set; }

        [DataMember]
        public bool DiLP2_Operational_Status { get; set; }

        [DataMember]
        public bool DiLP2_Carrier_Placement { get; set; }

        [DataMember]
        public bool DiEFEM_Static_Removal_Ion_ALRM { get; set; }

        [DataMember]
        public bool DiEFEM_Static_Removal_Status_ALRM { get; set; }

        /// <summary>
        /// The three static-removal alarms are independent bools. No combined alarm member exists.
        /// </summary>
        [DataMember]
        public bool DiEFEM_Static_Removal_ALRM { get; set; }
        #endregion 
        #region DoPM


        /// <summary>
        /// Open and close for each port are separate flags, and setting one does not reset the
        /// other.
        /// </summary>
        [DataMember]
        public bool DoLP1_OPEN { get; set; }

        [DataMember]
        public bool DoLP1_Close { get; set; }

        [DataMember]
        public bool DoLP2_OPEN { get; set; }

        [DataMember]
        public bool DoLP2_Close { get; set; }


        [DataMember]
        public bool DoEFEM_Ionizer_N2_ValveON { get; set; }

        [DataMember]
        public bool DoEFEM_Ionizer_N2_ValveOFF { get; set; }

        [DataMember]
        public bool DoLP1_OK_To_Operate { get; set; }

        [DataMember]
        public bool DoLP1_TAS300_Valuable { get; set; }

        [DataMember]
        public bool DoLP2_OK_To_Operate { get; set; }

        [DataMember]
        public bool DoLP2_TAS300_Valuable { get; set; }

        [DataMember]
        public bool DoLight_Buzzer { get; set; }

        [DataMember]
        public bool DoLonizer_EFEM_N2 { get; set; }

        /// <summary>
        /// Each lamp colour has a steady member and a _Flicker member, and the buzzer has plain,
        /// _Continued and _Intermit members. Which one applies when several are true is decided
        /// outside this class.
        /// </summary>
        [DataMember]
        public bool DoLight_Buzzer_Continued { get; set; }

        [DataMember]
        public bool DoLight_Buzzer_Intermit { get; set; }

        [DataMember]
        public bool DoLight_Red_Lamp { get; set; }

        [DataMember]
        public bool DoLight_Yellow_Lamp { get; set; }

        [DataMember]
        public bool DoLight_Green_Lamp { get; set; }

        [DataMember]
        public bool DoLight_Red_Lamp_Flicker { get; set; }

        [DataMember]
        public bool DoLight_Yellow_Lamp_Flicker { get; set; }

        [DataMember]
        public bool DoLight_Green_Lamp_Flicker { get; set; }

        [DataMember]
        public bool DoINIT_Light_ON { get; set; }

        [DataMember]
        public bool DoSTOP_Light_ON { get; set; }

        [DataMember]
        public bool DoEFEM_Shutter_Release { get; set; }

        [DataMember]
        public bool DoEFEM_Shutter_Clamp { get; set; }

        [DataMember]
        public bool DoEFEM_Shutter_Up { get; set; }

        [DataMember]
        public bool DoEFEM_Shutter_Down { get; set; }

        /// <summary>
        /// These BB shutter commands carry an extra ST_ prefix that their status flags
        /// (DiBB_Shutter_*) lack, so a name lookup must use DoST_BB_ and not DoBB_.
        /// </summary>
        [DataMember]
        public bool DoST_BB_Shutter_Release { get; set; }

        [DataMember]
        public bool DoST_BB_Shutter_Clamp { get; set; }

        [DataMember]
        public bool DoST_BB_Shutter_Up { get; set; }

        [DataMember]
        public bool DoST_BB_Shutter_Down { get; set; }
        #endregion 

        #region
        /// <summary>
        /// LP1 LP2 真空压力
        /// </summary>
        [DataMember]
        public double AiLP1_LP2_Vac_PressureGET { get; set; }

        /// <summary>
        /// EFEM 溢出口压力
        /// </summary>
        [DataMember]
        public double AiEFEM_EXH_PressureGET { get; set; }

        /// <summary>
        ///  EFEM N2离子发生器气量
        /// </summary>
        [DataMember]
        public double AiLonizer_N2_flow_Monitoring { get; set; }

        #endregion

        #region KO
        /// <summary>
        /// Each door alarm is a separate bool, 20 in this region. The class offers no any-door
        /// value, so such a check must OR every member.
        /// </summary>
        [DataMember]
        public bool DiROBOT_Right_Up_Door_ALRM { get; set; }
        [DataMember]
        public bool DiROBOT_Right_Down_Door_ALRM { get; set; }
        [DataMember]
        public bool DiPT_Right_Up_Door_ALRM { get; set; }

        [DataMember]
        public bool DiPT_Right_Down_Door_ALRM { get; set; }

        [DataMember]
        public bool DiGantry_Right_Up_Door_ALRM { get; set; }

        [DataMember]
        public bool DiGantry_Right_Down_Door_ALRM { get; set; }

        [DataMember]
        public bool DiFAC_Back_Up_Door_ALRM { get; set; }
        [DataMember]
        public bool DiFAC_Back_Down_Door_ALRM { get; set; }

        [DataMember]
        public bool DiGantry_Back_Up_Door_ALRM { get; set; }

        [DataMember]
        public bool DiGantry_Back_Left_Door_ALRM { get; set; }

        [DataMember]
        public bool DiGantry_Back_Right_Door_ALRM { get; set; }

        [DataMember]
        public bool DiST_Front_Up_Door_ALRM { get; set; }

        [DataMember]
        public bool DiST_Front_Middle_Door_ALRM { get; set; }

        [DataMember]
        public bool DiST_Front_Down_Door_ALRM { get; set; }

        [DataMember]
        public bool DiST_Left_Up_Door_ALRM { get; set; }

        [DataMember]
        public bool DiST_Left_Middle_Door_ALRM { get; set; }
        [DataMember]
        public bool DiST_Left_Down_Door_ALRM { get; set; }

        [DataMember]
        public bool DiBB_Left_Door_ALRM { get; set; }
        [DataMember]
        public bool DiFAC_Left_Up_Door_ALRM { get; set; }

        [DataMember]
        public bool DiFAC_Left_Down_Door_ALRM { get; set; }

        #endregion

        /// <summary>
        /// Required by IDeviceData. Any IDeviceData implementation, including AITCTData, fits the
        /// parameter type.
        /// </summary>
        public void Update(IDeviceData data)
        {

        }
    }
}
