/*
 * Carries one module's signal values as a flat set of serializable properties: a Module string,
 * bool members prefixed Di and Do, and double members prefixed Ai and Ao. Every property is marked
 * [DataMember] under a [DataContract], so DataContractSerializer writes and reads all of them, and
 * [Serializable] lets binary formatters carry their compiler-generated backing fields as well. The
 * properties are plain auto-properties with no logic, so no value is checked, clamped or related
 * to another, and setting one runs no code from this class. Update is the only method and is there
 * to fulfil IDeviceData.
 */
using System;
using System.Runtime.Serialization;
using MIDEVO.Framework.Common.CommonData;
using Torrozo.Core.Common.DeviceData;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// No DataMember sets Name or Order, so each member is written under its property name and
    /// ordered alphabetically after any base contract members. Reordering declarations leaves the
    /// payload unchanged, but renaming a property makes data written under the old name be skipped
    /// on read, leaving the property at its default.
    /// </summary>
    [Serializable, DataContract]
    public class AITTTData : NotifiableItem, IDeviceData
    {
        /// <summary>
        /// This is the only string member. It starts null, and nothing here requires or checks a
        /// value, so consumers must allow an instance with no Module.
        /// </summary>
        [DataMember]
        public string Module { get; set; }
        /// <summary>
        /// Every bool here starts false. DataContractSerializer creates instances without running a
        /// constructor, so a member absent from the incoming payload also stays at that default.
        /// </summary>
        [DataMember]
        public bool DiTurnTable_Air_VacuumSwitch_OnValueStarted { get; set; }
        [DataMember]
        public bool DiTurnTable_Air_VacuumSwitch_OffValueStarted { get; set; }
        /// <summary>
        /// On and Off are two separate bools for each of CTA through CTD. Nothing keeps a pair
        /// exclusive, so both can be true, or both false, at the same time.
        /// </summary>
        [DataMember]
        public bool DiCTA_CoolingWater_OnValveStarted { get; set; }
        [DataMember]
        public bool DiCTA_CoolingWater_OffValveStarted { get; set; }
        [DataMember]
        public bool DiCTB_CoolingWater_OnValveStarted { get; set; }
        [DataMember]
        public bool DiCTB_CoolingWater_OffValveStarted { get; set; }
        [DataMember]
        public bool DiCTC_CoolingWater_OnValveStarted { get; set; }
        [DataMember]
        public bool DiCTC_CoolingWater_OffValveStarted { get; set; }
        [DataMember]
        public bool DiCTD_CoolingWater_OnValveStarted { get; set; }
        [DataMember]
        public bool DiCTD_CoolingWater_OffValveStarted { get; set; }
        [DataMember]
        public bool DiTurnTable_Flow_AlarmPadA { get; set; }
        [DataMember]
        public bool DiTurnTable_Flow_AlarmPadB { get; set; }
        [DataMember]
        public bool DiTurnTable_Flow_AlarmPadC { get; set; }
        [DataMember]
        public bool DiTurnTable_FlowPressure_ALM { get; set; }
        [DataMember]
        public bool DiHOME_CPLT { get; set; }
        [DataMember]
        public bool DiAT_HomePos { get; set; }
        /// <summary>
        /// DIR_BKWD and DIR_FRWD, like DISABLED and ENABLED, are independent flags that the class
        /// does not reconcile.
        /// </summary>
        [DataMember]
        public bool DiDIR_BKWD { get; set; }
        [DataMember]
        public bool DiDIR_FRWD { get; set; }
        [DataMember]
        public bool DiDISABLED { get; set; }
        [DataMember]
        public bool DiENABLED { get; set; }
        [DataMember]
        public bool DiMOVING { get; set; }
        [DataMember]
        public bool Dimotor_ALM { get; set; }
        [DataMember]
        public bool DiR_CTA_AT_Front { get; set; }
        [DataMember]
        public bool DiR_CTB_AT_Front { get; set; }
        [DataMember]
        public bool DiR_CTC_AT_Front { get; set; }
        [DataMember]
        public bool DiR_CTD_AT_Front { get; set; }
        [DataMember]
        public bool DiR_CTE_AT_Front { get; set; }
        [DataMember]
        public bool DiAT_PositivePos { get; set; }
        [DataMember]
        public bool DiAT_NegLimPos { get; set; }
        /// <summary>
        /// The five flags at 0, 72, 144, 216 and 288 are 72 apart, so one more step of 72 after 288
        /// reaches 360, a full turn back to 0. Each is a separate bool, and nothing ensures that
        /// only one is true.
        /// </summary>
        [DataMember]
        public bool DiAT_0Degree_Pos { get; set; }
        [DataMember]
        public bool DiAT_72Degree_Pos { get; set; }
        [DataMember]
        public bool DiAT_144Degree_Pos { get; set; }
        [DataMember]
        public bool DiAT_216Degree_Pos { get; set; }
        [DataMember]
        public bool DiAT_288Degree_Pos { get; set; }
        [DataMember]
        public bool DiAT_TeachPos { get; set; }
        /// <summary>
        /// The Do-prefixed bools start here. Several mirror Di names, such as
        /// DoCTA_CoolingWater_OnValve beside DiCTA_CoolingWater_OnValveStarted, but no member
        /// copies one into the other.
        /// </summary>
        [DataMember]
        public bool DoTurnTable_Air_VacuumSwitch_OnValue { get; set; }
        [DataMember]
        public bool DoTurnTable_Air_VacuumSwitch_OffValue { get; set; }
        [DataMember]
        public bool DoCTA_CoolingWater_OnValve { get; set; }
        [DataMember]
        public bool DoCTA_CoolingWater_OffValve { get; set; }
        [DataMember]
        public bool DoCTB_CoolingWater_OnValve { get; set; }
        [DataMember]
        public bool DoCTB_CoolingWater_OffValve { get; set; }
        [DataMember]
        public bool DoCTC_CoolingWater_OnValve { get; set; }
        [DataMember]
        public bool DoCTC_CoolingWater_OffValve { get; set; }
        [DataMember]
        public bool DoCTD_CoolingWater_OnValve { get; set; }
        [DataMember]
        public bool DoCTD_CoolingWater_OffValve { get; set; }
        /// <summary>
        /// These two CTE members carry the Di prefix without the Started suffix used by the CTA to
        /// CTD entries. Since names are the contract keys, any binding or payload must use them
        /// exactly as written.
        /// </summary>
        [DataMember]
        public bool DiTT_CTE_CoolingWater_OnValve { get; set; }
        [DataMember]
        public bool DiTT_CTE_CoolingWater_OffValve { get; set; }
        [DataMember]
        public bool DoTT_CTE_CoolingWater_OnValve { get; set; }
        [DataMember]
        public bool DoTT_CTE_CoolingWater_OffValve { get; set; }
        [DataMember]
        public bool DoTO_TeachPos { get; set; }
        [DataMember]
        public bool DoCTA_To_Front_Start { get; set; }
        [DataMember]
        public bool DoCTB_To_Front_Start { get; set; }
        [DataMember]
        public bool DoCTC_To_Front_Start { get; set; }
        [DataMember]
        public bool DoCTD_To_Front_Start { get; set; }
        [DataMember]
        public bool DoCTE_To_Front_Start { get; set; }
        /// <summary>
        /// DoVEL_FRWD and DoVEL_BKWD, like DoJOG_FRWD and DoJOG_BKWD, are independent bools, so
        /// setting one does not clear its counterpart.
        /// </summary>
        [DataMember]
        public bool DoVEL_START { get; set; }
        [DataMember]
        public bool DoALRM_RESET { get; set; }
        [DataMember]
        public bool DoDISABLE { get; set; }
        [DataMember]
        public bool DoENABLE { get; set; }
        [DataMember]
        public bool DoHOME_START { get; set; }
        [DataMember]
        public bool DoVEL_BKWD { get; set; }
        [DataMember]
        public bool DoVEL_FRWD { get; set; }
        [DataMember]
        public bool DoSTOP { get; set; }
        [DataMember]
        public bool DoJOG_BKWD { get; set; }
        [DataMember]
        public bool DoJOG_FRWD { get; set; }

        /// <summary>
        /// Doubles start at 0.0, so an unset value cannot be told apart from a real zero reading by
        /// value alone.
        /// </summary>
        [DataMember]
        public double AiTurnTable_A_Flow_Get { get; set; }
        [DataMember]
        public double AiTurnTable_B_Flow_Get { get; set; }
        [DataMember]
        public double AiTurnTable_C_Flow_Get { get; set; }
        [DataMember]
        public double AiTurnTable_FlowPressureGet { get; set; }
        /// <summary>
        /// The error and alarm codes are stored as double, like every Ai member. A whole-number
        /// code such as 12 round-trips exactly, because a double holds every integer up to 2^53.
        /// </summary>
        [DataMember]
        public double AiSystem_Error_CODE { get; set; }
        [DataMember]
        public double AiMotor_ALRM_CODE { get; set; }
        [DataMember]
        public double AiAT_Front { get; set; }
        [DataMember]
        public double AiPOS { get; set; }
        [DataMember]
        public double AiTRQ { get; set; }
        [DataMember]
        public double AiVEL { get; set; }
        [DataMember]
        public double AiState { get; set; }
        /// <summary>
        /// No range or unit is enforced on the Ao setpoints. Any double, including a negative
        /// value, NaN or infinity, is accepted by the setter and serialized as is.
        /// </summary>
        [DataMember]
        public double AoTurnTable_Flow_NummerSetPadA { get; set; }
        [DataMember]
        public double AoTurnTable_Flow_NummerSetPadB { get; set; }
        [DataMember]
        public double AoTurnTable_Flow_NummerSetPadC { get; set; }
        [DataMember]
        public double AoTurnTable_FlowPressureSet { get; set; }
        [DataMember]
        public double AoACC_SET { get; set; }
        [DataMember]
        public double AoDEC_SET { get; set; }
        [DataMember]
        public double AoPOS_SET { get; set; }
        [DataMember]
        public double AoVEL_SET { get; set; }
        [DataMember]
        public double AoJOG_DISTANCE { get; set; }
        /// <summary>
        /// The five To_Front position setpoints use the same CTA to CTE letters as the
        /// DoCTx_To_Front_Start flags, but the class does not link a setpoint to its flag.
        /// </summary>
        [DataMember]
        public double AoTT_CTA_To_Front_Pos_Set { get; set; }
        [DataMember]
        public double AoTT_CTB_To_Front_Pos_Set { get; set; }
        [DataMember]
        public double AoTT_CTC_To_Front_Pos_Set { get; set; }
        [DataMember]
        public double AoTT_CTD_To_Front_Pos_Set { get; set; }
        [DataMember]
        public double AoTT_CTE_To_Front_Pos_Set { get; set; }
        [DataMember]
        public double AoTT_Auto_To_Front_VEL_Set { get; set; }

        public void Update(IDeviceData data)
        {
        }
    }
}
