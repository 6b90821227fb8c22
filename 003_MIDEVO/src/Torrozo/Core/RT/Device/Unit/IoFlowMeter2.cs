/*
 * Reads one analog flow input described by an XML element and publishes it as a logical flow
 * value. The constructor takes the logical range from "scale", the physical range from "physical"
 * and the read mode from "aioType". On each read, Feedback clamps the raw input to the physical
 * range and converts it to the logical range. Initialize hands both Feedback and a snapshot object
 * to the data center.
 */
using System;

using System.Xml;

using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using Torrozo.Core.RT.Tolerance;

namespace Torrozo.Core.RT.Device.Unit
{
    public class IoFlowMeter2 : BaseDevice, IDevice
    {
        private AIAccessor _aiFlowValue;
        private double _scaleMin;
        private double _scaleMax;
        private double _phyScaleMin;
        private double _phyScaleMax;
        private bool _isFloatAioType = false;

        /// <summary>
        /// Clamping first means an over- or undershooting signal converts as the nearest range end.
        /// For example, with physical 0,10 a reading of 12 is treated as 10. Returns 0 when no
        /// input was configured.
        /// </summary>
        public double Feedback
        {
            get
            {
                if (_aiFlowValue != null)
                {
                    float phyVal = _aiFlowValue == null ? 0 : _isFloatAioType ? _aiFlowValue.FloatValue : _aiFlowValue.Value;
                    if (phyVal < _phyScaleMin) phyVal = (float)_phyScaleMin;
                    else if (phyVal > _phyScaleMax) phyVal = (float)_phyScaleMax;
                    return Converter.Phy2Logic(phyVal, _scaleMin, _scaleMax, _phyScaleMin, _phyScaleMax);
                }
                return 0;
            }
        }
		
		public string Unit { get; set; }

        private AITWaterFlowMeterData DeviceData
        {
            get
            {
                AITWaterFlowMeterData data = new AITWaterFlowMeterData()
                {
                    DeviceName = Name,
                    DeviceSchematicId = DeviceID,
                    DisplayName = Display,
                    FeedBack = Feedback,
					Unit = Unit,
                };

                return data;
            }
        }

        public IoFlowMeter2(string module, XmlElement node, string ioModule = "")
        {
            string moduleAttribute = node.GetAttribute("module");
            Module = string.IsNullOrEmpty(moduleAttribute) ? module : moduleAttribute;
            Name = node.GetAttribute("id");
            Display = node.GetAttribute("display");
            DeviceID = node.GetAttribute("schematicId");

            Unit = node.GetAttribute("unit");
            //parse ai
            _aiFlowValue = ParseAiNode("aiFeedback", node, ioModule);

            // A single number is taken as the maximum with a minimum of 0, so "100" gives 0..100
            // and "10,200" gives 10..200. A missing attribute splits into one empty element,
            // TryParse fails and the maximum stays 0.
            string[] range = node.GetAttribute("scale").Split(',');
            if (range.Length > 1)
            {
                double.TryParse(range[0], out _scaleMin);
                double.TryParse(range[1], out _scaleMax);
            }
            else
            {
                _scaleMin = 0;
                double.TryParse(range[0], out _scaleMax);
            }

            // Parsed the same way as scale; this is the range Feedback clamps to.
            string[] phyRange = node.GetAttribute("physical").Split(',');
            if (phyRange.Length > 1)
            {
                double.TryParse(phyRange[0], out _phyScaleMin);
                double.TryParse(phyRange[1], out _phyScaleMax);
            }
            else
            {
                _phyScaleMin = 0;
                double.TryParse(phyRange[0], out _phyScaleMax);
            }

            // Only the exact value "float" selects FloatValue; anything else reads the integer
            // Value.
            _isFloatAioType = !string.IsNullOrEmpty(node.GetAttribute("aioType")) && node.GetAttribute("aioType") == "float";
        }

        public bool Initialize()
        {
            // The getters are passed as lambdas, so the values are computed when the data center
            // reads them rather than once here.
            DATA.Subscribe(Module + "." + Name + ".DeviceData", () => DeviceData, SubscriptionAttribute.FLAG.IgnoreSaving);
            DATA.Subscribe(Module + "." + Name + ".Feedback", () => Feedback, SubscriptionAttribute.FLAG.IgnoreSaving);

            return true;
        }

        public void Terminate()
        {

        }

        public void Monitor()
        {

        }

        public void Reset()
        {

        }
    }
}
