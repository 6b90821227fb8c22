/*
 * Models an automatic shutter driven by four digital outputs (open, close, up, down) and read back
 * through four digital inputs. The constructor takes the device identity and the signal bindings
 * from an XML element. The two status properties derive each axis state from its input pair, and
 * Initialize publishes both states as strings to the data center. SetOpen and SetUp drive each
 * output pair in opposite directions, while Monitor, Reset and Terminate do no work.
 */
using System;
using System.Xml;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.SCCore;
using MIDEVO.Framework.Common.Equipment;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.Event;
using Torrozo.Core.Util;


namespace Torrozo.Core.RT.Device.Unit
{
    public class IoAutoShutter : BaseDevice, IDevice
    {
        public enum ASOpenCloseStatus
        {
            Unknown,
            Open,
            Close
        }

        public enum ASUpDownStatus
        {
            Unknown,
            Up,
            Down
        }
        private DIAccessor _diOpen;                  //Shutter open DI Signal
        private DIAccessor _diClose;                 //Shutter close DI Signal
        private DIAccessor _diUp;                    //Shutter up DI Signal
        private DIAccessor _diDown;                  //Shutter down DI Signal

        private DOAccessor _doOpen;                  //Shutter open DO Signal
        private DOAccessor _doClose;                 //Shutter close DO Signal
        private DOAccessor _doUp;                    //Shutter up DO Signal
        private DOAccessor _doDown;                  //Shutter down DO Signal

        public IoAutoShutter(string module, XmlElement node, string ioModule = "")
        {
            // A non-empty "module" attribute on the node takes precedence over the module passed
            // in by the caller.
            Module = string.IsNullOrEmpty(node.GetAttribute("module")) ? module : node.GetAttribute("module");
            Name = node.GetAttribute("id");
            Display = node.GetAttribute("display");
            DeviceID = node.GetAttribute("schematicId");

            
            // Each signal is bound by its attribute name within the node, resolved against the
            // optional I/O module.
            _diOpen = ParseDiNode("diOpen", node, ioModule);
            _diClose = ParseDiNode("diClose", node, ioModule);
            _diUp = ParseDiNode("diUp", node, ioModule);
            _diDown = ParseDiNode("diDown", node, ioModule);

            _doOpen = ParseDoNode("doOpen", node, ioModule);
            _doClose = ParseDoNode("doClose", node, ioModule);
            _doUp = ParseDoNode("doUp", node, ioModule);
            _doDown = ParseDoNode("doDown", node, ioModule);
        }

        public AlarmEventItem AutoShutterMoveFailedForInterlock { get; set; }
        public AlarmEventItem AutoShutterOpenTimeOut { get; set; }
        public AlarmEventItem AutoShutterCloseTimeOut { get; set; }
        public AlarmEventItem AutoShutterUpTimeOut { get; set; }
        public AlarmEventItem AutoShutterDownTimeOut { get; set; }
        #region Property
        public ASOpenCloseStatus OpenCloseStatus
        {
            get
            {
                // Open needs the open input on and the close input off, and Close needs the
                // reverse. Both on, both off, or a missing accessor on either side reports
                // Unknown; for example, open=true and close=true gives Unknown.
                if (_diOpen != null && _diClose != null && _diOpen.Value && !_diClose.Value)
                    return ASOpenCloseStatus.Open;

                else if (_diOpen != null && _diClose != null && !_diOpen.Value && _diClose.Value)
                    return ASOpenCloseStatus.Close;

                else
                    return ASOpenCloseStatus.Unknown;
            }
        }

        public ASUpDownStatus UpDownStatus
        {
            get
            {
                // Same rule as the open/close pair: up=false and down=true gives Down, while a
                // missing accessor gives Unknown.
                if (_diUp != null && _diDown != null && _diUp.Value && !_diDown.Value)
                    return ASUpDownStatus.Up;

                else if (_diUp != null && _diDown != null && !_diUp.Value && _diDown.Value)
                    return ASUpDownStatus.Down;

                else
                    return ASUpDownStatus.Unknown;
            }
        }
        #endregion

        #region Interface
        public bool Initialize()
        {
            // The lambdas are evaluated each time the data is read, so subscribers see the current
            // input state rather than a snapshot taken here.
            DATA.Subscribe(this.UniqueName, "OpenCloseStatus", () => this.OpenCloseStatus.ToString());
            DATA.Subscribe(this.UniqueName, "UpDownStatus", () => this.UpDownStatus.ToString());
            return true;
        }

        public void Monitor()
        {
            //Do nothing 
        }

        public void Reset()
        {
            //Do nothing.
        }

        public void Terminate()
        {
            //Do nothing.
        }
        #endregion

        /// <summary>
        /// The opposing output is written before the requested one, so its partner is switched off
        /// before the new direction is driven. SetOpen(false) clears doOpen and then sets doClose
        /// true. The return value and reason come from the second write alone.
        /// </summary>
        public bool SetOpen(bool isOpen, out string reason)
        {
            if (isOpen)
            {
                _doClose.SetValue(!isOpen, out reason);
                return _doOpen.SetValue(isOpen, out reason);
            }
            else
            {
                _doOpen.SetValue(isOpen, out reason);
                return _doClose.SetValue(!isOpen, out reason);
            }
        }

        /// <summary>
        /// Follows the same order as SetOpen: SetUp(true) clears doDown and then sets doUp,
        /// returning only the doUp result.
        /// </summary>
        public bool SetUp(bool isUp, out string reason)
        {
            if (isUp)
            {
                _doDown.SetValue(!isUp, out reason);
                return _doUp.SetValue(isUp, out reason);
            }
            else
            {
                _doUp.SetValue(isUp, out reason);
                return _doDown.SetValue(!isUp, out reason);
            }
        }
    }
}
