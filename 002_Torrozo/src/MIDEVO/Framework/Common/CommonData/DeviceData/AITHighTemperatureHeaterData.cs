/*
 * Serializable state of one high-temperature heater identified by Module, DeviceName and
 * DisplayName. Position, temperature and ratio each come as a set point and feedback pair. It also
 * holds an on flag, N2 flow, lift and heater alarm flags and an auto-ratio flag. Position values
 * are strings, while temperature, ratio and flow are floats. It derives from NotifiableItem, but
 * these auto-properties raise no change notification themselves.
 */
using MIDEVO.Framework.Common.CommonData;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MIDEVO.Framework.Common.CommonData.DeviceData
{
    [Serializable]
    [DataContract]
    public class AITHighTemperatureHeaterData : NotifiableItem
    {
        [DataMember]
        public string Module { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string HighTemperatureHeaterPositionFeedBack { get; set; }

        [DataMember]
        public string HighTemperatureHeaterPositionSetPoint { get; set; }

        [DataMember]
        public bool HighTemperatureHeaterIsonFeedBack { get; set; }

        [DataMember]
        public float HighTemperatureHeaterTemperatureFeedBack { get; set; }

        [DataMember]
        public float HighTemperatureHeaterTemperatureSetPoint { get; set; }

        [DataMember]
        public float HighTemperatureHeaterRatioFeedBack { get; set; }

        [DataMember]
        public float HighTemperatureHeaterRatioSetPoint { get; set; }

        [DataMember]
        public bool LiftIsAlarm { get; set; }

        [DataMember]
        public float HighTemperatureHeaterN2Flow { get; set; }

        [DataMember]
        public bool HeaterIsAlarm { get; set; }

        [DataMember]
        public bool IsAutoRatio { get; set; }
    }
}
