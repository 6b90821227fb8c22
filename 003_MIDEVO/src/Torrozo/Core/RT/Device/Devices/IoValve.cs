using System;
using System.Xml;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.OperationCenter;

namespace Torrozo.Core.RT.Device.Devices
{
    /// <summary>
    /// A valve driven by its open output (doOpen), with an optional open sensor (diOpen). Takes the
    /// UI's Module.Name.GVTurnValve (true opens) and publishes Module.Name.DeviceData and
    /// Module.Name.Status.
    /// </summary>
    public class IoValve : BaseDevice, IDevice, IValve
    {
        private readonly DOAccessor _doOpen;
        private readonly DIAccessor _diOpen;

        public IoValve(string module, XmlElement node, string ioModule = "") : base(module, node, ioModule)
        {
            _doOpen = ParseDoNode("doOpen", node, ioModule);
            _diOpen = ParseDiNode("diOpen", node, ioModule);
        }

        /// <summary>
        /// Open: the open sensor where the valve has one, else its output.
        /// </summary>
        public bool Status => _diOpen?.Value ?? _doOpen.Value;

        private AITValveData DeviceData => new AITValveData
        {
            UniqueName = UniqueName,
            DeviceName = Name,
            DisplayName = Display,
        };

        public bool Initialize()
        {
            DATA.Subscribe($"{UniqueName}.DeviceData", () => DeviceData, SubscriptionAttribute.FLAG.IgnoreSaving);
            DATA.Subscribe($"{UniqueName}.Status", () => Status);
            OP.Subscribe($"{UniqueName}.GVTurnValve", (out string reason, int time, object[] param) => TurnValve(Convert.ToBoolean(param[0]), out reason));
            return true;
        }

        public bool TurnValve(bool isOn, out string reason)
        {
            if (!_doOpen.SetValue(isOn, out reason))
                return false;
            EV.PostInfoLog(Module, $"{Display} {(isOn ? "open" : "close")}");
            return true;
        }

        public void Terminate()
        {
        }

        public void Reset()
        {
        }
    }
}
