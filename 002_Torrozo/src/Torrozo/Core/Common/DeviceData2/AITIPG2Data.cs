/*
 * Has the same shape as AITIPG1Data, with a string Module, eleven bool flags and three doubles,
 * each a [DataMember] auto-property. It is filled through its setters and passed around whole,
 * with no logic of its own.
 */
using System;
using System.Runtime.Serialization;
using Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.CommonData;

namespace Torrozo.Core.Common.DeviceData2
{
    /// <summary>
    /// Element names follow the property spellings, which differ from AITIPG1Data in
    /// DiUP_ValveStarted against DiUp_ValveStarted, DiDOWN_ValveStarted against
    /// DiDown_ValveStarted, and AiZ2 against AiZ1, so the two contracts do not share those members.
    /// A member absent from incoming data keeps its default: false, 0.0, or null for Module.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AITIPG2Data :NotifiableItem, IDeviceData
    {
        #region PM Module
        //Module REALTIME Data
        ///Module Name
        [DataMember]
        public string Module { get; set; }

        ///Coolwater_Flowswitch_out
        [DataMember]
        public bool DiCoolwaterFlow_LowLimALM { get; set; }

        ///COOL_Alarm_in
        [DataMember]
        public bool DiALM { get; set; }

        ///Coolwater_Valve_ON_out
        [DataMember]
        public bool DiCoolwater_Valve_STARTED { get; set; }

        ///Coolwater_Valve_OFF_out
        [DataMember]
        public bool DiCoolwater_Valve_STOPPED { get; set; }

        ///UP_Valve_in
        [DataMember]
        public bool DiUP_ValveStarted { get; set; }

        ///DOWN_Valve_in
        [DataMember]
        public bool DiDOWN_ValveStarted { get; set; }

        ///Coolwater_Valve_ON
        [DataMember]
        public bool DoCoolwater_On_Valve { get; set; }

        ///Coolwater_Valve_OFF
        [DataMember]
        public bool DoCoolwater_OFF_Valve { get; set; }


        ///DOWN_Valve_
        [DataMember]
        public bool DoDOWN_Valve { get; set; }

        ///UP_Valve_
        [DataMember]
        public bool DoUP_Valve { get; set; }

        ///System_Start
        [DataMember]
        public bool DoSystemStart { get; set; }

        //analog input
        ///Up_to_Wafer_Gauge
        [DataMember]
        public double AiZ2_TO_wafer_GaugeGET { get; set; }

        ///Up_to_CT_Gauge
        [DataMember]
        public double AiZ2_TO_CT_GaugeGET { get; set; }

        ///WaferParallelism_offset
        [DataMember]
        public double AoValueOffset { get; set; }


        #endregion

        /// <summary>
        /// The body is empty, so the argument is ignored and every property keeps its value; values
        /// change only through the setters or deserialization.
        /// </summary>
        public void Update(IDeviceData data)
        {
        }
    }
}
