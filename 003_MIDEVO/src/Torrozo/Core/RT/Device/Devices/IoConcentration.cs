/*
 * Publishes three analog inputs of one device (concentration, pressure and temperature) as a
 * single data item named `{Module}.{Name}.ConcentrationData`. The inputs are bound from attributes
 * of the device XML node.
 */
using System.Xml;
using MIDEVO.Framework.Common.Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.Util;

namespace  Torrozo.Core.RT.Device.Devices
{
    using Torrozo.Core.RT.Device;
    using Torrozo.Core.RT.Log;

    public class IoConcentration : BaseDevice, IDevice
    {
        protected readonly AIAccessor _aiTCSConcentration;
        protected readonly AIAccessor _aiTCSPressure;
        protected readonly AIAccessor _aiTCSTemp;

        AIConcentrationData _aiConcentration;
        /// <summary>
        /// Each read copies the current values of the three inputs into _aiConcentration before
        /// returning it, so the published item reflects the inputs at the moment the data center
        /// queries it.
        /// </summary>
        private AIConcentrationData AIConcentration
        {
            get {
                _aiConcentration.Concentration = _aiTCSConcentration.Value;
                _aiConcentration.Pressure = _aiTCSPressure.Value;
                _aiConcentration.Temp = _aiTCSTemp.Value;
                return _aiConcentration;
            }
        }

        public IoConcentration(string module, XmlElement node, string ioModule = "") : base(module, node, ioModule)
        {
            _aiTCSConcentration = ParseAiNode("aiTCSConcentration", node, ioModule);
            _aiTCSPressure = ParseAiNode("aiTCSPressure", node, ioModule);
            _aiTCSTemp = ParseAiNode("aiTCSTemp", node, ioModule);
            _aiConcentration = new AIConcentrationData();
        }

        #region IDevice Methods
        public bool Initialize()
        {
            DATA.Subscribe($"{this.Module}.{this.Name}.ConcentrationData", () => this.AIConcentration);
            return true;
        }

        public void Reset() { }

        public void Terminate()
        {
        }

        #endregion
    }

}
