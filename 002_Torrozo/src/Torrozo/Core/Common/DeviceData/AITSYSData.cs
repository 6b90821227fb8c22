using System;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;

namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    ///  Device "SYS" detailed description
    /// </summary>
    [Serializable]
    [DataContract] // Change to [DataContract(IsReference=true)] if there are circular references
    public class AITSYSData : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Get or Set the module name
        /// </summary>
        [DataMember]
        public string Module { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_CO2_Injector_Leak_Sensor_ALRM" 
        /// This value indicates whether a leak is detected on the CO2 computer passivity.
        /// True indicates leaking, otherwise false.
        /// </summary>
        [DataMember]
        public bool DiSYS_CO2_Injector_Leak_Sensor_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_Gantry_Leak_Sensor_ALRM" 
        /// This value indicates whether a leak is detected on the Gantry passivity.
        /// True indicates leaking, otherwise false.
        /// </summary>
        [DataMember]
        public bool DiSYS_Gantry_Leak_Sensor_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_CO2_Injector1_Resistivity_Low_ALRM" 
        /// give the Alarm status
        /// true:Alram is ON
        /// false:Alram is OFF
        /// </summary>
        [DataMember]
        public bool DiSYS_CO2_Injector1_Resistivity_Low_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_CO2_Injector1_Resistivity_High_ALRM" 
        /// give the Alarm status
        /// true:Alram is ON
        /// false:Alram is OFF
        /// </summary>
        [DataMember]
        public bool DiSYS_CO2_Injector1_Resistivity_High_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_CO2_Injector1_POWER_ON" 
        /// give the Power ON Feedback
        /// true: Injector ON
        /// false: Injector OFF
        /// </summary>
        [DataMember]
        public bool DiSYS_CO2_Injector1_POWER_ON { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_Gantry_Window_Door_Closed" 
        /// Get the Gantry window closed signal
        /// </summary>
        [DataMember]
        public bool DiSYS_Gantry_Window_Door_Closed { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_Service_Port_Door_Closed" 
        /// Get the Service port door closed signal
        /// </summary>
        [DataMember]
        public bool DiSYS_Service_Port_Door_Closed { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_PT_Leak_Sensor_ALRM" 
        /// give the Leak sensor of PT alarm.
        /// True means alarm, false means leaking nothing.
        /// </summary>
        [DataMember]
        public bool DiSYS_PT_Leak_Sensor_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_T2_Leak_Sensor_ALRM" 
        /// give the Leak sensor of T2 alarm.
        /// True means alarm, false means leaking nothing.
        /// </summary>
        [DataMember]
        public bool DiSYS_T2_Leak_Sensor_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_Factory1_Leak_Sensor_ALRM" 
        /// give the Leak sensor of chip alarm.
        /// True means alarm, false means leaking nothing.
        /// </summary>
        [DataMember]
        public bool DiSYS_Factory1_Leak_Sensor_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_Factory2_Leak_Sensor_ALRM" 
        /// give the Leak sensor of Toxic Gas Detector alarm.
        /// True means alarm, false means leaking nothing.
        /// </summary>
        [DataMember]
        public bool DiSYS_Factory2_Leak_Sensor_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_Backside_Cleaning_Leak_Sensor_ALRM" 
        /// give the Leak sensor of Backside Cleaning alarm.
        /// True means alarm, false means leaking nothing.
        /// </summary>
        [DataMember]
        public bool DiSYS_Backside_Cleaning_Leak_Sensor_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_PRV_Leak_Sensor_ALRM" 
        /// give the Leak sensor of Computer alarm.
        /// True means alarm, false means leaking nothing.
        /// </summary>
        [DataMember]
        public bool DiSYS_PRV_Leak_Sensor_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_ST_Leak_Sensor_ALRM" 
        /// give the Leak sensor of ST alarm.
        /// True means alarm, false means leaking nothing.
        /// </summary>
        [DataMember]
        public bool DiSYS_ST_Leak_Sensor_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_O3_Leak_Sensor_ALRM" 
        /// give the Leak sensor of O3 alarm.
        /// True means alarm, false means leaking nothing.
        /// </summary>
        [DataMember]
        public bool DiSYS_O3_Leak_Sensor_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_INIT_Input" 
        /// give the INIT input status
        /// true: input
        /// false: no input
        /// </summary>
        [DataMember]
        public bool DiSYS_INIT_Input { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_STOP_Input" 
        /// give the STOP input status
        /// true: input
        /// false: no input
        /// </summary>
        [DataMember]
        public bool DiSYS_STOP_Input { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_UPS_ERROR" 
        /// give the UPS error status
        /// true: UPS error
        /// false: UPS normal
        /// </summary>
        [DataMember]
        public bool DiSYS_UPS_ERROR { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_UPS_ALRM" 
        /// give the UPS alarm status
        /// true: UPS alarm
        /// false: UPS normal
        /// </summary>
        [DataMember]
        public bool DiSYS_UPS_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_UPS_Voltage_Low" 
        /// give the UPS voltage low status
        /// true: Voltage too low
        /// false: Voltage normal
        /// </summary>
        [DataMember]
        public bool DiSYS_UPS_Voltage_Low { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_CT_Level_ALRM" 
        /// give the CT tank liquid level alarm status
        /// true: CT tank liquid level alarm
        /// false: CT tank liquid level normal
        /// </summary>
        [DataMember]
        public bool DiSYS_CT_Level_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_CO2_Injector2_POWER_ON" 
        /// give the CO2 Injector2 power ON status
        /// true: CO2 Injector2 power ON
        /// false: CO2 Injector2 power OFF
        /// </summary>
        [DataMember]
        public bool DiSYS_CO2_Injector2_POWER_ON { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_CO2_Injector1_Drain_Full_ALRM" 
        /// give the CO2 Injector1 drain full alarm status
        /// true: Drain full alarm
        /// false: no alarm
        /// </summary>
        [DataMember]
        public bool DiSYS_CO2_Injector1_Drain_Full_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_CO2_Injector2_Drain_Full_ALRM" 
        /// give the CO2 Injector2 drain full alarm status
        /// true: Drain full alarm
        /// false: no alarm
        /// </summary>
        [DataMember]
        public bool DiSYS_CO2_Injector2_Drain_Full_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_CO2_Injector2_Resistivity_Low_ALRM" 
        /// give the Alarm status
        /// true:Alram is ON
        /// false:Alram is OFF
        /// </summary>
        [DataMember]
        public bool DiSYS_CO2_Injector2_Resistivity_Low_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_CO2_Injector2_Resistivity_High_ALRM" 
        /// give the Alarm status
        /// true:Alram is ON
        /// false:Alram is OFF
        /// </summary>
        [DataMember]
        public bool DiSYS_CO2_Injector2_Resistivity_High_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_Gantry_Window_Door_Latch_Opened" 
        /// Get the Gantry window latch opened signal
        /// </summary>
        [DataMember]
        public bool DiSYS_Gantry_Window_Door_Latch_Opened { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_Gantry_Window_Door_Latch_Closed" 
        /// Get the Gantry window latch closed signal
        /// </summary>
        [DataMember]
        public bool DiSYS_Gantry_Window_Door_Latch_Closed { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_SAVE_CPLE" 
        /// Get the SAVE CPLE status
        /// </summary>
        [DataMember]
        public bool DiSYS_SAVE_CPLE { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_Gantry_Drip_Pan_ALRM" 
        /// Get the Gantry drip pan alarm signal
        /// </summary>
        [DataMember]
        public bool DiSYS_Gantry_Drip_Pan_ALRM { get; set; }

        /// <summary>
        /// Get or Set digital input "DiSYS_Clean_Drip_Pan_ALRM" 
        /// Get the Clean drip pan alarm signal
        /// </summary>
        [DataMember]
        public bool DiSYS_Clean_Drip_Pan_ALRM { get; set; }


        /// <summary>
        /// Get or Set digital output "DoSYS_LED_Light_ON" 
        /// </summary>
        [DataMember]
        public bool DoSYS_LED_Light_ON { get; set; }

        /// <summary>
        /// Get or Set digital output "DoSYS_LED_Light_OFF" 
        /// </summary>
        [DataMember]
        public bool DoSYS_LED_Light_OFF { get; set; }

        /// <summary>
        /// Get or Set digital output "DoSYS_Gantry_Window_Door_Latch_ValveON" 
        /// Set the Gantry window latch valve ON
        /// </summary>
        [DataMember]
        public bool DoSYS_Gantry_Window_Door_Latch_ValveON { get; set; }

        /// <summary>
        /// Get or Set digital output "DoSYS_Gantry_Window_Door_Latch_ValveOFF" 
        /// Set the Gantry window latch valve OFF
        /// </summary>
        [DataMember]
        public bool DoSYS_Gantry_Window_Door_Latch_ValveOFF { get; set; }

        /// <summary>
        /// Get or Set digital output "DoSYS_Teach_SAVE" 
        /// </summary>
        [DataMember]
        public bool DoSYS_Teach_SAVE { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_N2_10Valver_PressureGET" 
        /// Get the N2 10Valver pressure
        /// </summary>
        [DataMember]
        public double AiSYS_N2_10Valver_PressureGET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_Vac_Generator_PressureGET" 
        /// Get the Vac Generator pressure
        /// </summary>
        [DataMember]
        public double AiSYS_Vac_Generator_PressureGET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_20Valve_PressureGET" 
        /// Get the 20Valve pressure
        /// </summary>
        [DataMember]
        public double AiSYS_20Valve_PressureGET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_Cooling_water_Thermocouple_GET" 
        /// Get the Cooling water thermocouple
        /// </summary>
        [DataMember]
        public double AiSYS_Cooling_water_Thermocouple_GET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_Facility_Washing_Water_PressureGET" 
        /// Get the Facility Washing water pressure
        /// </summary>
        [DataMember]
        public double AiSYS_Facility_Washing_Water_PressureGET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_Facility_Washing_Water_Thermocouple_GET" 
        /// Get the Facility Washing water thermocouple
        /// </summary>
        [DataMember]
        public double AiSYS_Facility_Washing_Water_Thermocouple_GET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_Facility_Cutting_Water_PressureGET" 
        /// Get the Facility Cutting water pressure
        /// </summary>
        [DataMember]
        public double AiSYS_Facility_Cutting_Water_PressureGET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_Facility_Cuttingg_water_Thermocouple_GET" 
        /// Get the Facility Cuttingg water thermocouple
        /// </summary>
        [DataMember]
        public double AiSYS_Facility_Cuttingg_water_Thermocouple_GET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_Facility_N2_PressureGET" 
        /// Get the Facility N2 pressure
        /// </summary>
        [DataMember]
        public double AiSYS_Facility_N2_PressureGET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_Electric_BOX_EXH_PressureGET" 
        /// Get the Electric BOX EXH pressure
        /// </summary>
        [DataMember]
        public double AiSYS_Electric_BOX_EXH_PressureGET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_Cutting_EXH_PressureGET" 
        /// Get the Cutting EXH pressure
        /// </summary>
        [DataMember]
        public double AiSYS_Cutting_EXH_PressureGET { get; set; }

        /// <summary>
        /// Get or Set analog input "AiSYS_Lonizer_N2_PressureGET" 
        /// Get the Lonizer N2 pressure
        /// </summary>
        [DataMember]
        public double AiSYS_Lonizer_N2_PressureGET { get; set; }

        #region Public method

        /// <summary>
        /// This body is empty, so a call leaves every property of this instance as it was and never
        /// reads the argument; even a null argument or one of another IDeviceData type raises no
        /// error here. The snapshot's values therefore come only from direct property sets or from
        /// deserialization. These properties are plain auto-properties, so setting them does not go
        /// through any notification from NotifiableItem. Every property carries [DataMember]
        /// without a Name, so the property name is the wire name: renaming one, or changing its
        /// type between bool and double, breaks the exchange unless control and display are rebuilt
        /// together. A member missing from an incoming message keeps its default: false for the
        /// bool inputs and outputs, 0.0 for the analog values, and null for Module.
        /// </summary>
        public void Update(IDeviceData data)
        {
        }
        #endregion
    }

    /// <summary>
    ///  Device "T1_Clamp" detailed description
    /// </summary>
    [Serializable]
    [DataContract] // Change to [DataContract(IsReference=true)] if there are circular references
    public class BRALEFEN1CLAMPData : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// Get or Set the module name
        /// </summary>
        [DataMember]
        public string Module { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1Clamp_Clamp_Limit_1" 
        /// </summary>
        [DataMember]
        public bool DiT1Clamp_Clamp_Limit_1 { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1Clamp_Open_Limit_1" 
        /// </summary>
        [DataMember]
        public bool DiT1Clamp_Open_Limit_1 { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1Clamp_Clamp_Limit_2" 
        /// </summary>
        [DataMember]
        public bool DiT1Clamp_Clamp_Limit_2 { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1Clamp_Open_Limit_2" 
        /// </summary>
        [DataMember]
        public bool DiT1Clamp_Open_Limit_2 { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1Clamp_Clamp_Limit_3" 
        /// </summary>
        [DataMember]
        public bool DiT1Clamp_Clamp_Limit_3 { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1Clamp_Open_Limit_3" 
        /// </summary>
        [DataMember]
        public bool DiT1Clamp_Open_Limit_3 { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_AT_TEACHPOS" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_AT_TEACHPOS { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_HOME_CPLT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_HOME_CPLT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_INIT_CPLT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_INIT_CPLT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_DIR_BKWD" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_DIR_BKWD { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_DIR_FRWD" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_DIR_FRWD { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_DISABLED" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_DISABLED { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_ENABLED" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_ENABLED { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_MOVING" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_MOVING { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_NEG_LIMIT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_NEG_LIMIT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_POS_LIMIT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_POS_LIMIT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_AT_TEACHPOS" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_AT_TEACHPOS { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_HOME_CPLT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_HOME_CPLT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_INIT_CPLT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_INIT_CPLT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_DIR_BKWD" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_DIR_BKWD { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_DIR_FRWD" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_DIR_FRWD { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_DISABLED" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_DISABLED { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_ENABLED" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_ENABLED { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_MOVING" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_MOVING { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_NEG_LIMIT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_NEG_LIMIT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_POS_LIMIT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_POS_LIMIT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_AT_TEACHPOS" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_AT_TEACHPOS { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_HOME_CPLT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_HOME_CPLT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_INIT_CPLT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_INIT_CPLT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_DIR_BKWD" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_DIR_BKWD { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_DIR_FRWD" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_DIR_FRWD { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_DISABLED" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_DISABLED { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_ENABLED" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_ENABLED { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_MOVING" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_MOVING { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_NEG_LIMIT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_NEG_LIMIT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_POS_LIMIT" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_POS_LIMIT { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_T1_CF_Coupled" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_T1_CF_Coupled { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_T1_CF_Coupled" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_T1_CF_Coupled { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_AT_Close_POS" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_AT_Close_POS { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_AT_Close_POS" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_AT_Close_POS { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_AT_Close_POS" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_AT_Close_POS { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_Move_TO_TargetPOS" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_Move_TO_TargetPOS { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_Move_TO_TargetPOS" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_Move_TO_TargetPOS { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CF_AT_Open_POS" 
        /// </summary>
        [DataMember]
        public bool DiT1_CF_AT_Open_POS { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CR_AT_Open_POS" 
        /// </summary>
        [DataMember]
        public bool DiT1_CR_AT_Open_POS { get; set; }

        /// <summary>
        /// Get or Set digital input "DiT1_CL_AT_Open_POS" 
        /// </summary>
        [DataMember]
        public bool DiT1_CL_AT_Open_POS { get; set; }


        /// <summary>
        /// Get or Set digital output "DoT1_CF_TO_TEACHPOS" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_TO_TEACHPOS { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_ALRM_RESET" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_ALRM_RESET { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_DISABLE" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_DISABLE { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_ENABLE" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_ENABLE { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_HOME_START" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_HOME_START { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_INIT_START" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_INIT_START { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_VEL_BKWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_VEL_BKWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_VEL_FRWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_VEL_FRWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_STOP" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_STOP { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_JOG_BKWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_JOG_BKWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_JOG_FRWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_JOG_FRWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_TO_TEACHPOS" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_TO_TEACHPOS { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_ALRM_RESET" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_ALRM_RESET { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_DISABLE" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_DISABLE { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_ENABLE" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_ENABLE { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_HOME_START" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_HOME_START { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_INIT_START" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_INIT_START { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_VEL_BKWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_VEL_BKWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_VEL_FRWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_VEL_FRWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_STOP" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_STOP { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_JOG_BKWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_JOG_BKWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_JOG_FRWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_JOG_FRWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_TO_TEACHPOS" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_TO_TEACHPOS { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_ALRM_RESET" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_ALRM_RESET { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_DISABLE" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_DISABLE { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_ENABLE" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_ENABLE { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_HOME_START" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_HOME_START { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_INIT_START" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_INIT_START { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_VEL_BKWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_VEL_BKWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_VEL_FRWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_VEL_FRWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_STOP" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_STOP { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_JOG_BKWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_JOG_BKWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_JOG_FRWD" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_JOG_FRWD { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_CF_Couplin" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_CF_Couplin { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CR_CF_Couplout" 
        /// </summary>
        [DataMember]
        public bool DoT1_CR_CF_Couplout { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_CF_Couplin" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_CF_Couplin { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CL_CF_Couplout" 
        /// </summary>
        [DataMember]
        public bool DoT1_CL_CF_Couplout { get; set; }

        /// <summary>
        /// Get or Set digital output "DoT1_CF_Move_TO_TargetPOS" 
        /// </summary>
        [DataMember]
        public bool DoT1_CF_Move_TO_TargetPOS { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CF_ALRM_CODE" 
        /// </summary>
        [DataMember]
        public double AiT1_CF_ALRM_CODE { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CF_ERROR_CODE" 
        /// </summary>
        [DataMember]
        public double AiT1_CF_ERROR_CODE { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CF_POS" 
        /// </summary>
        [DataMember]
        public double AiT1_CF_POS { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CF_TRQ" 
        /// </summary>
        [DataMember]
        public double AiT1_CF_TRQ { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CF_VEL" 
        /// </summary>
        [DataMember]
        public double AiT1_CF_VEL { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CR_ALRM_CODE" 
        /// </summary>
        [DataMember]
        public double AiT1_CR_ALRM_CODE { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CR_ERROR_CODE" 
        /// </summary>
        [DataMember]
        public double AiT1_CR_ERROR_CODE { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CR_POS" 
        /// </summary>
        [DataMember]
        public double AiT1_CR_POS { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CR_TRQ" 
        /// </summary>
        [DataMember]
        public double AiT1_CR_TRQ { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CR_VEL" 
        /// </summary>
        [DataMember]
        public double AiT1_CR_VEL { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CL_ALRM_CODE" 
        /// </summary>
        [DataMember]
        public double AiT1_CL_ALRM_CODE { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CL_ERROR_CODE" 
        /// </summary>
        [DataMember]
        public double AiT1_CL_ERROR_CODE { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CL_POS" 
        /// </summary>
        [DataMember]
        public double AiT1_CL_POS { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CL_TRQ" 
        /// </summary>
        [DataMember]
        public double AiT1_CL_TRQ { get; set; }

        /// <summary>
        /// Get or Set analog input "AiT1_CL_VEL" 
        /// </summary>
        [DataMember]
        public double AiT1_CL_VEL { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CF_ACC_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CF_ACC_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CF_DEC_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CF_DEC_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CF_POS_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CF_POS_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CF_VEL_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CF_VEL_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CF_JOG_DISTANCE_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CF_JOG_DISTANCE_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CR_ACC_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CR_ACC_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CR_DEC_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CR_DEC_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CR_POS_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CR_POS_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CR_VEL_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CR_VEL_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CR_JOG_DISTANCE_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CR_JOG_DISTANCE_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CL_ACC_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CL_ACC_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CL_DEC_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CL_DEC_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CL_POS_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CL_POS_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CL_VEL_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CL_VEL_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CL_JOG_DISTANCE_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CL_JOG_DISTANCE_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CF_Close_POS_Teach" 
        /// </summary>
        [DataMember]
        public double AoT1_CF_Close_POS_Teach { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CF_Close_VEL_Teach" 
        /// </summary>
        [DataMember]
        public double AoT1_CF_Close_VEL_Teach { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CF_TargetPOS_SET" 
        /// </summary>
        [DataMember]
        public double AoT1_CF_TargetPOS_SET { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CF_Offset" 
        /// </summary>
        [DataMember]
        public double AoT1_CF_Offset { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CR_Offset" 
        /// </summary>
        [DataMember]
        public double AoT1_CR_Offset { get; set; }

        /// <summary>
        /// Get or Set analog output "AoT1_CL_Offset" 
        /// </summary>
        [DataMember]
        public double AoT1_CL_Offset { get; set; }

        #region Public method

        /// <summary>
        /// As with the system snapshot, this body is empty: the argument is never read, so null or
        /// any other IDeviceData is accepted and nothing here is copied. The three axes CF, CR and
        /// CL use parallel sets of inputs, commands, readings and setpoints, and each is a separate
        /// data member named by its property. Adding an axis field or renaming one changes the
        /// contract that both sides must share. Values set on these auto-properties raise no change
        /// notification from NotifiableItem. Absent members deserialize to false, 0.0 or null. The
        /// analog alarm and error codes arrive as double, so any comparison with a whole-number
        /// code depends on the exact value sent.
        /// </summary>
        public void Update(IDeviceData data)
        {
        }
        #endregion

    }
}
