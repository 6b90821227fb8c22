/*
 * Base for the pump devices. A derived class supplies IsRunning and SetPumpOnOff, and Initialize
 * publishes the pump's state and maps the UI's On and Off operations onto SetPumpOnOff. None of
 * the keys exist until Initialize runs. Terminate and Reset do nothing unless overridden.
 */
using System.Xml;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.OperationCenter;

namespace MIDEVO.Framework.Common.Device.Bases
{
    /// <summary>
    /// Base of the pumps: publishes Module.Name.DeviceData (AITPumpData, what AITDryPump shows) and
    /// takes the UI's operations Module.Name.On and Module.Name.Off (AITPumpOperation).
    /// </summary>
    public abstract class PumpBase : BaseDevice, IDevice
    {
        protected PumpBase()
        {
        }

        protected PumpBase(string module, XmlElement node, string ioModule = "") : base(module, node, ioModule)
        {
        }

        public abstract bool IsRunning { get; }

        /// <summary>
        /// False unless a derived pump overrides it; it feeds DeviceData.IsError.
        /// </summary>
        public virtual bool IsError => false;

        public abstract bool SetPumpOnOff(bool isOn, out string reason);

        /// <summary>
        /// Builds a new AITPumpData on each read, so a subscriber gets IsRunning and IsError as
        /// they stand at that read.
        /// </summary>
        public AITPumpData DeviceData => new AITPumpData
        {
            DeviceModule = Module,
            DeviceName = Name,
            DisplayName = Display,
            DeviceSchematicId = DeviceID,
            IsOn = IsRunning,
            IsError = IsError,
        };

        /// <summary>
        /// An override that skips base.Initialize leaves these keys and operations unsubscribed.
        /// </summary>
        public virtual bool Initialize()
        {
            DATA.Subscribe($"{Module}.{Name}.DeviceData", () => DeviceData, SubscriptionAttribute.FLAG.IgnoreSaving);
            DATA.Subscribe($"{Module}.{Name}.IsRunning", () => IsRunning);
            // The handlers ignore the time and param arguments; the operation's result and reason
            // are SetPumpOnOff's.
            OP.Subscribe($"{Module}.{Name}.{AITPumpOperation.On}", (out string reason, int time, object[] param) => SetPumpOnOff(true, out reason));
            OP.Subscribe($"{Module}.{Name}.{AITPumpOperation.Off}", (out string reason, int time, object[] param) => SetPumpOnOff(false, out reason));
            return true;
        }

        public virtual void Terminate()
        {
        }

        public virtual void Reset()
        {
        }
    }
}
