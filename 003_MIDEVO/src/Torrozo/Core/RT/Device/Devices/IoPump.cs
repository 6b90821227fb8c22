using System.Xml;
using MIDEVO.Framework.Common.Device.Bases;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;

namespace Torrozo.Core.RT.Device.Devices
{
    /// <summary>
    /// A pump switched by one output (doPowerOn), running as its running input says (diRunning;
    /// the output where it has none), in error while its error input (diError) is on.
    /// </summary>
    public class IoPump : PumpBase
    {
        private readonly DOAccessor _doPowerOn;
        private readonly DIAccessor _diRunning;
        private readonly DIAccessor _diError;

        public IoPump(string module, XmlElement node, string ioModule = "") : base(module, node, ioModule)
        {
            _doPowerOn = ParseDoNode("doPowerOn", node, ioModule);
            _diRunning = ParseDiNode("diRunning", node, ioModule);
            _diError = ParseDiNode("diError", node, ioModule);
        }

        public override bool IsRunning => _diRunning?.Value ?? _doPowerOn.Value;

        public override bool IsError => _diError != null && _diError.Value;

        public override bool SetPumpOnOff(bool isOn, out string reason)
        {
            if (!_doPowerOn.SetValue(isOn, out reason))
                return false;
            EV.PostInfoLog(Module, $"{Display} {(isOn ? "on" : "off")}");
            return true;
        }
    }
}
