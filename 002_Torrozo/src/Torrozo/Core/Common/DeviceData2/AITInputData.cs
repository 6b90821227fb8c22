/*
 * Records a module's state as one serializable snapshot: a string Module, twenty-four bool flags
 * and three doubles, each a [DataMember] auto-property. Flags that come in pairs, such as extend
 * and retract or on and off, are separate bools. Values enter only through the setters or
 * deserialization, and the class has no logic that links one property to another.
 */
using System;
using System.Runtime.Serialization;
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Because these are plain auto-properties, assigning one runs no NotifiableItem code. Nothing
    /// keeps paired flags exclusive: DiDI_InPut_FrontDoor_AT_extendedPOS and
    /// DiDI_InPut_FrontDoor_AT_RetractPOS can both be true or both be false, and readers must
    /// handle either case. DataContractSerializer runs no constructor, so members missing from the
    /// input stay false, 0.0 or null.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITInputData :NotifiableItem, IDeviceData
    {
        #region PM Module
        //Module REALTIME Data
        ///Module Name
        [DataMember]
        public string Module { get; set; }

        ///Tank_Door_TrayExtend_Valve_OK
        [DataMember]
        public bool DiDI_Input_Tank_TrayExtend_ValveStarted { get; set; }

        ///Tank_Door_Retract_Valve_OK
        [DataMember]
        public bool DiDI_Input_Tank_Retract_ValveStarted { get; set; }

        ///Lower_Door_extended_Valve_OK
        [DataMember]
        public bool DiDI_InPut_FrontDoor_extended_ValveStarted { get; set; }

        ///Lower_Door_Retract_Valve_OK
        [DataMember]
        public bool DiDI_InPut_FrontDoor_Retract_ValveStarted { get; set; }

        ///Up_Door_Extended_Valve_OK
        [DataMember]
        public bool DiDI_InPut_UpDoor_Extended_ValveStarted { get; set; }

        ///Up_Door_Retract_Valve_OK
        [DataMember]
        public bool DiDI_InPut_UpDoor_Retract_ValveStarted { get; set; }

        ///Spray_DIW_On_Valve_OK
        [DataMember]
        public bool DiDI_InPut_SprayDIW_OnValveStarted { get; set; }

        ///Spray_DIW_Off_Valve_OK
        [DataMember]
        public bool DiDI_InPut_SprayDIW_OffValveStarted { get; set; }

        ///Tank_Door_TrayExtend_Sensor1_OK
        [DataMember]
        public bool DiDI_InPut_Tray_AT_ExtendPOS { get; set; }

        ///Tank_Door_TrayExtend_Sensor2_OK
        [DataMember]
        public bool DiDI_InPut_Tray_AT_RetractPOS { get; set; }

        ///Lower_Door_extended_Sensor1_OK
        [DataMember]
        public bool DiDI_InPut_FrontDoor_AT_extendedPOS { get; set; }

        ///Lower_Door_Retract_Sensor1_OK
        [DataMember]
        public bool DiDI_InPut_FrontDoor_AT_RetractPOS { get; set; }

        ///Up_Door_Extended_Sensor_OK
        [DataMember]
        public bool DiDI_InPut_UpDoor_AT_ExtendedPOS { get; set; }

        ///Up_Door_Retract_Sensor_OK
        [DataMember]
        public bool DiDI_InPut_UpDoor_AT_Retract_POS { get; set; }

        ///Wafer_Exist_Sensor_OK
        [DataMember]
        public bool DiDI_InPut_Wafer_Exist { get; set; }

        ///Bank_Liquid_LeveL_Alarm
        [DataMember]
        public bool DiDI_InPut_Bank_Liquid_LeveL_Alarm { get; set; }

        ///Lower_Door_extended_Valve_OUT
        [DataMember]
        public bool DoDO_InPut_FrontDoor_extended_Valve { get; set; }

        ///Lower_Door_Retract_Valve_OUT
        [DataMember]
        public bool DoDO_InPut_FrontDoor_Retract_Valve { get; set; }

        ///Up_Door_Extended_Valve_OUT
        [DataMember]
        public bool DoDO_InPut_UpDoor_Extended_Valve { get; set; }

        ///Up_Door_Retract_Valve_OUT
        [DataMember]
        public bool DoDO_InPut_UpDoor_Retract_Valve { get; set; }

        ///Spray_DIW_On_Valve_OUT
        [DataMember]
        public bool DoDO_InPut_SprayDIW_OnValve { get; set; }

        ///Spray_DIW_Off_Valve_OUT
        [DataMember]
        public bool DoDO_InPut_SprayDIW_OffValve { get; set; }

        ///Spray_DIW_Flow_SIGA_INFACT
        [DataMember]
        public double AiAI_InPut_Spary_DIW_Flow_GET { get; set; }

        ///Spray_DIW_Flow_Pressure_READ
        [DataMember]
        public double AiAI_InPut_Spary_DIW_Flow_PressureGET { get; set; }

              ///Spray_DIW_Flow_Pressure_Write
        [DataMember]
        public double AoAO_InPut_Spary_DIW_Flow_PressureSet { get; set; }

        ///System_Start
        [DataMember]
        public bool DoSystemStart { get; set; }

              ///Door of buffer brush done flag
        [DataMember]
        public bool DoBrushDone { get; set; }

        #endregion

        /// <summary>
        /// The body is empty, so data is not read, even when it is null, and nothing changes. Every
        /// value, including the double AoAO_InPut_Spary_DIW_Flow_PressureSet, changes only through
        /// direct assignment or deserialization.
        /// </summary>
        public void Update(IDeviceData data)
        {
        }
    }
}
