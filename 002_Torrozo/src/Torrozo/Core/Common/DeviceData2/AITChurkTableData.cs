/*
 * Carries one module's set of input and output values as a plain serializable object. It holds a
 * Module string, Di- and Do-prefixed bool flags laid out per air, A to E and front-nozzle entries,
 * and Ai- and Ao-prefixed doubles. Every property is an auto-property marked DataMember in a
 * DataContract class, so a DataContractSerializer round trip carries all of them. The setters only
 * store values and call nothing from NotifiableItem, so no change notification fires from these
 * properties.
 */
using System;
using System.Runtime.Serialization;
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;


namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Because DataContract is present, DataContractSerializer writes only the DataMember
    /// properties. Each one is written under its property name, and since no Order is given, in
    /// alphabetical order after any base-class members. Serializable matters instead to formatters
    /// that copy fields, where each auto-property's compiler-generated backing field is what gets
    /// stored. Renaming a property therefore changes the serialized form under both schemes, and a
    /// DataContractSerializer leaves unmatched members of older payloads at their defaults.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITChurkTableData : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// This is the only reference-typed member, so it is the only one that can arrive null;
        /// nothing here checks it.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        /// <summary>
        /// On and Off valve flags are independent bools, so both can be true, or both false, at
        /// once. Nothing in this class keeps a pair consistent, and the same holds for every On/Off
        /// pair below.
        /// </summary>
        [DataMember]
        public bool DiAir_HighBlow_OnValveStarted { get; set; }
        [DataMember]
        public bool DiAir_HighBlow_OffValveStarted { get; set; }
        [DataMember]
        public bool DiAir_HighBlow_ALARM { get; set; }
        [DataMember]
        public bool DiAir_LowBlow_ALARM { get; set; }
        [DataMember]
        public bool DiTableA_Motor_Cooling_FlowALARM { get; set; }
        [DataMember]
        public bool DiFront_CleanningNozzle_FlowALARM { get; set; }
        /// <summary>
        /// The A to E groups repeat one shape per letter: Blow_AirAndWater and Vacuum, each with an
        /// On and an Off flag. The Do-prefixed set below mirrors these groups, but the two sets
        /// line up by name only.
        /// </summary>
        [DataMember]
        public bool DiA_Blow_AirAndWater_OnValveStarted { get; set; }
        [DataMember]
        public bool DiA_Blow_AirAndWater_OffValveStarted { get; set; }
        [DataMember]
        public bool DiB_Blow_AirAndWater_OnValveStarted { get; set; }
        [DataMember]
        public bool DiB_Blow_AirAndWater_OffValveStarted { get; set; }
        [DataMember]
        public bool DiC_Blow_AirAndWater_OnValveStarted { get; set; }
        [DataMember]
        public bool DiC_Blow_AirAndWater_OffValveStarted { get; set; }
        [DataMember]
        public bool DiD_Blow_AirAndWater_OnValveStarted { get; set; }
        [DataMember]
        public bool DiD_Blow_AirAndWater_OffValveStarted { get; set; }
        [DataMember]
        public bool DiE_Blow_AirAndWater_OnValveStarted { get; set; }
        [DataMember]
        public bool DiE_Blow_AirAndWater_OffValveStarted { get; set; }
        [DataMember]
        public bool DiA_Vacuum_OnValveStarted { get; set; }
        [DataMember]
        public bool DiA_Vacuum_OffValveStarted { get; set; }
        [DataMember]
        public bool DiB_Vacuum_OnValveStarted { get; set; }
        [DataMember]
        public bool DiB_Vacuum_OffValveStarted { get; set; }
        [DataMember]
        public bool DiC_Vacuum_OnValveStarted { get; set; }
        [DataMember]
        public bool DiC_Vacuum_OffValveStarted { get; set; }
        [DataMember]
        public bool DiD_Vacuum_OnValveStarted { get; set; }
        [DataMember]
        public bool DiD_Vacuum_OffValveStarted { get; set; }
        [DataMember]
        public bool DiE_Vacuum_OnValveStarted { get; set; }
        [DataMember]
        public bool DiE_Vacuum_OffValveStarted { get; set; }
        [DataMember]
        public bool DiFront_CleanningNozzle_OnValveStarted { get; set; }
        [DataMember]
        public bool DiFront_CleanningNozzle_OffValveStarted { get; set; }
        [DataMember]
        public bool DiA_CoolingFlow_Alarm { get; set; }
        [DataMember]
        public bool DiB_CoolingFlow_Alarm { get; set; }
        [DataMember]
        public bool DiC_CoolingFlow_Alarm { get; set; }
        [DataMember]
        public bool DiD_CoolingFlow_Alarm { get; set; }
        [DataMember]
        public bool DiE_CoolingFlow_Alarm { get; set; }

        /// <summary>
        /// Do-prefixed flags share names with the Di-prefixed ones minus the Started suffix, but no
        /// code links them. Setting a Do value leaves its Di counterpart unchanged, and the reverse
        /// is also true.
        /// </summary>
        [DataMember]
        public bool DoAir_HighBlow_OnValve { get; set; }
        [DataMember]
        public bool DoAir_HighBlow_OffValve { get; set; }

        [DataMember]
        public bool DoA_Blow_AirAndWater_OnValve { get; set; }
        [DataMember]
        public bool DoA_Blow_AirAndWater_OffValve { get; set; }
        [DataMember]
        public bool DoB_Blow_AirAndWater_OnValve { get; set; }
        [DataMember]
        public bool DoB_Blow_AirAndWater_OffValve { get; set; }
        [DataMember]
        public bool DoC_Blow_AirAndWater_OnValve { get; set; }
        [DataMember]
        public bool DoC_Blow_AirAndWater_OffValve { get; set; }
        [DataMember]
        public bool DoD_Blow_AirAndWater_OnValve { get; set; }
        [DataMember]
        public bool DoD_Blow_AirAndWater_OffValve { get; set; }
        [DataMember]
        public bool DoE_Blow_AirAndWater_OnValve { get; set; }
        [DataMember]
        public bool DoE_Blow_AirAndWater_OffValve { get; set; }
        [DataMember]
        public bool DoA_Vacuum_OnValve { get; set; }
        [DataMember]
        public bool DoA_Vacuum_OffValve { get; set; }
        [DataMember]
        public bool DoB_Vacuum_OnValve { get; set; }
        [DataMember]
        public bool DoB_Vacuum_OffValve { get; set; }
        [DataMember]
        public bool DoC_Vacuum_OnValve { get; set; }
        [DataMember]
        public bool DoC_Vacuum_OffValve { get; set; }
        [DataMember]
        public bool DoD_Vacuum_OnValve { get; set; }
        [DataMember]
        public bool DoD_Vacuum_OffValve { get; set; }
        [DataMember]
        public bool DoE_Vacuum_OnValve { get; set; }
        [DataMember]
        public bool DoE_Vacuum_OffValve { get; set; }
        [DataMember]
        public bool DoFront_CleanningNozzle_OnValve { get; set; }
        [DataMember]
        public bool DoFront_CleanningNozzle_OffValve { get; set; }
        /// <summary>
        /// Doubles start at 0.0 and accept any value, NaN and infinities included, with no range or
        /// unit check. A stored zero therefore cannot be told apart from a value that was never
        /// set.
        /// </summary>
        [DataMember]
        public double AiA_PressureGet { get; set; }
        [DataMember]
        public double AiB_PressureGet { get; set; }
        [DataMember]
        public double AiC_PressureGet { get; set; }
        [DataMember]
        public double AiD_PressureGet { get; set; }
        [DataMember]
        public double AiE_PressureGet { get; set; }

        [DataMember]
        public double AiA_Discharge_FlowGet { get; set; }
        [DataMember]
        public double AiB_Discharge_FlowGet { get; set; }
        [DataMember]
        public double AiC_Discharge_FlowGet { get; set; }
        [DataMember]
        public double AiD_Discharge_FlowGet { get; set; }
        [DataMember]
        public double AiE_Discharge_FlowGet { get; set; }

        [DataMember]
        public double AiBlow_Water_FlowGet { get; set; }
        /// <summary>
        /// Ao-prefixed values follow the same rules as the Ai-prefixed ones: they default to 0.0,
        /// are not clamped, and have no link to any Ai reading.
        /// </summary>
        [DataMember]
        public double AoWaterBlow_Control { get; set; }
        [DataMember]
        public double AoCTA_R_Initial_Pos_Set { get; set; }
        [DataMember]
        public double AoCTB_R_Initial_Pos_Set { get; set; }
        [DataMember]
        public double AoCTC_R_Initial_Pos_Set { get; set; }
        [DataMember]
        public double AoCTD_R_Initial_Pos_Set { get; set; }
        [DataMember]
        public double AoCTE_R_Initial_Pos_Set { get; set; }

        public void Update(IDeviceData data)
        {
        }
    }
}
