/*
 * Base class for a two-channel temperature and humidity controller device. It holds the following
 * as plain virtual properties with no logic of their own: channel on, alarm and warning flags,
 * temperature and humidity setpoints and feedbacks, P, I, D and offset terms, water flow,
 * frequency and limits. The XML constructor fixes Module and Name, and Initialize then publishes
 * part of the state to DATA under keys built from them. Derived classes can override any member,
 * since every member is virtual.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.CommonData.DeviceData;
using System.Xml;

namespace MIDEVO.Framework.Common.Device.Bases
{
    public class TempratureHumidityBase : BaseDevice, IDevice
    {
        #region Property

        /// <summary>
        /// Always reports connected unless a derived class overrides it.
        /// </summary>
        public virtual bool IsConnected { get => true; }

        public virtual bool IsCH1On { get; set; }
        public virtual bool IsCH2On { get; set; }

        public virtual float FrequencyFeedBack { get; set; }
        public virtual float FrequencySetPoint { get; set; }

        public virtual bool IsCH1Alarm { get; set; }
        public virtual bool IsCH2Alarm { get; set; } 

        public virtual bool IsCH1Warning { get; set; }
        public virtual bool IsCH2Warning { get; set; }

        public virtual float TemperatureSetpoint { get; set; }
        public virtual float TemperatureFeedback { get; set; }

        public virtual float HumiditySetpoint { get; set; }
        public virtual float HumidityFeedback { get; set; }

        public virtual float TemperaturePFeedback { get; set; }
        public virtual float HumidityPFeedback { get; set; }

        public virtual float TemperatureIFeedback { get; set; }
        public virtual float HumidityIFeedback { get; set; }

        public virtual float TemperatureDFeedback { get; set; }
        public virtual float HumidityDFeedback { get; set; }

        public virtual float TemperatureOffsetFeedback { get; set; }
        public virtual float HumidityOffsetFeedback { get; set; }



        public virtual float TemperaturePSetpoint { get; set; }
        public virtual float HumidityPSetpoint { get; set; }

        public virtual float TemperatureISetpoint { get; set; }
        public virtual float HumidityISetpoint { get; set; }

        public virtual float TemperatureDSetpoint { get; set; }
        public virtual float HumidityDSetpoint { get; set; }

        public virtual float TemperatureOffsetSetpoint { get; set; }
        public virtual float HumidityOffsetSetpoint { get; set; }

        public virtual float CH1WaterFlow { get; set; }
        public virtual float CH2WaterFlow { get; set; }

        public virtual float TemperatureHighLimit { get; set; }
        public virtual float TemperatureLowLimit { get; set; }


        #endregion

        #region DeviceData
        public virtual AITTempratureHumidityData DeviceData { get; set; }

        #endregion
        /// <summary>
        /// Leaves Module and Name unset, so they must be assigned before Initialize builds its keys
        /// from them.
        /// </summary>
        protected TempratureHumidityBase()
        {
        }

        /// <summary>
        /// XmlElement.GetAttribute returns an empty string for a missing attribute, so a node
        /// without "module" falls back to the passed module. For example, module "PM1" and a node
        /// with id "TH1" give Module "PM1" and Name "TH1".
        /// </summary>
        protected TempratureHumidityBase(string module, XmlElement node, string ioModule = "")
        {
            this.Module = string.IsNullOrEmpty(node.GetAttribute("module")) ? module : node.GetAttribute("module");
            this.Name = node.GetAttribute("id");
        }


        #region Interface IDevice

        public virtual bool Initialize()
        {
            // Keys take the form Module.Name.Property, e.g. "PM1.TH1.DeviceData". Each getter is a
            // lambda over this instance, so each read returns the current property value. Only
            // DeviceData, the channel on and alarm flags, the temperature and humidity setpoints
            // and feedbacks, and the water flows are published. All of them carry the SaveDB flag.
            DATA.Subscribe(Module + "." + Name + ".DeviceData", () => DeviceData, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(Module + "." + Name + ".IsCH1On", () => IsCH1On, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(Module + "." + Name + ".IsCH2On", () => IsCH2On, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(Module + "." + Name + ".IsCH1Alarm", () => IsCH1Alarm, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(Module + "." + Name + ".IsCH2Alarm", () => IsCH2Alarm, SubscriptionAttribute.FLAG.SaveDB);

            DATA.Subscribe(Module + "." + Name + ".TemperatureSetpoint", () => TemperatureSetpoint, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(Module + "." + Name + ".HumiditySetpoint", () => HumiditySetpoint, SubscriptionAttribute.FLAG.SaveDB);

            DATA.Subscribe(Module + "." + Name + ".TemperatureFeedback", () => TemperatureFeedback, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(Module + "." + Name + ".HumidityFeedback", () => HumidityFeedback, SubscriptionAttribute.FLAG.SaveDB);

            DATA.Subscribe(Module + "." + Name + ".CH1WaterFlow", () => CH1WaterFlow, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(Module + "." + Name + ".CH2WaterFlow", () => CH2WaterFlow, SubscriptionAttribute.FLAG.SaveDB);

            // Always returns true; no subscription result is checked.
            return true;
        }

        /// <summary>
        /// Monitor, Reset and Terminate do nothing here.
        /// </summary>
        public virtual void Monitor()
        {
            return;
        }

        public virtual void Reset()
        {
            return;
        }
        public virtual void Terminate()
        {
            return;
        }
        #endregion


    }
}
