/*
 * Exposes a process-abort digital input as data and registers two operations that each pulse one
 * digital output. The output is set true, then set false again about two seconds later on a
 * delayed task continuation.
 */
using System.Threading.Tasks;
using System.Xml;
using Torrozo.Core.RT.IOCore;

namespace Torrozo.Core.RT.Device.Devices
{
    using Torrozo.Core.RT.DataCenter;
    using Torrozo.Core.RT.OperationCenter;

    public class IoPlcProcessAbort : BaseDevice, IDevice
    {
        protected readonly DIAccessor _diAbortProcessRun;
        protected readonly DOAccessor _doAbortProcessInterrupt;
        protected readonly DOAccessor _doAbortProcessBuzzerOFF;

        public IoPlcProcessAbort(string module, XmlElement node, string ioModule = "")
            : base(module, node, ioModule)
        {
            _diAbortProcessRun = ParseDiNode("diAbortProcessRun", node, ioModule);
            _doAbortProcessInterrupt = ParseDoNode("doAbortProcessInterrupt", node, ioModule);
            _doAbortProcessBuzzerOFF = ParseDoNode("doAbortProcessBuzzerOFF", node, ioModule);
        }

        #region IDevice Methods
        public bool Initialize()
        {
            DATA.Subscribe($"{Module}.AbortProcessRun", () => _diAbortProcessRun.Value);
            // The handler returns true as soon as the output is set, without waiting for the
            // delayed reset. The ?. skips the write when the accessor is null. Calling the
            // operation again within the two seconds sets the output true again and schedules a
            // second reset.
            OP.Subscribe($"{Module}.AbortProcessInterrupt", (string function, object[] args) =>
            {
                _doAbortProcessInterrupt?.SetValue(true, out var reason);
                Task.Delay(2000).ContinueWith(a=>
                {
                    _doAbortProcessInterrupt?.SetValue(false, out reason);
                });

                return true;
            });
            OP.Subscribe($"{Module}.AbortProcessBuzzerOFF", (string function, object[] args) =>
            {
                _doAbortProcessBuzzerOFF?.SetValue(true, out var reason);
                Task.Delay(2000).ContinueWith(a =>
                {
                    _doAbortProcessBuzzerOFF?.SetValue(false, out reason);
                });

                return true;
            });
            return true;
        }

        public void Terminate()
        {
        }

        public void Reset()
        {

        }
        #endregion
    }
}
