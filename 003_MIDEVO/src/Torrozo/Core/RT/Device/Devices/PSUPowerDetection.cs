/*
 * Watches a power-supply analog input and posts a warning when its output stays above a configured
 * percentage of maximum power for a 2 second hold time. Both limits are read from configuration at
 * Initialize and follow later changes. Each monitor pass computes the current percentage and
 * starts the timer on the first pass above the limit. Once the timer times out, the warning is
 * posted through an edge trigger, so it appears once per excursion.
 */
using System;
using System.Xml;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;

namespace Torrozo.Core.RT.Device.Devices
{
    public class PSUPowerDetection : BaseDevice, IDevice
    {
        #region Fields

        private readonly AIAccessor _aiPower;
        private readonly string _scMaxPower;

        private double _maxPower;

        private readonly string _scMaxHighPowerPercent;
        private double _maxHighPowerPercent;

        private readonly R_TRIG _trigMaxPower = new R_TRIG();

        private readonly DeviceTimer _timer = new DeviceTimer();

        #endregion

        #region Constructed

        public PSUPowerDetection(string module, XmlElement node, string ioModule = "")
            : base(module, node, ioModule)
        {
            _aiPower = ParseAiNode("aiPower", node, ioModule);
            _scMaxPower = $"{ScBasePath}.{Name}.MaxPower";
            _scMaxHighPowerPercent = $"{ScBasePath}.{Name}.MaxHighPowerPercent";
        }

        #endregion

        #region implements of BaseDevice

        protected override void HandleMonitor()
        {
            PowerOutput(_aiPower);
        }

        #endregion

        #region private function

        private void PowerOutput(AIAccessor power)
        {
            // A limit of 0 turns checking off entirely.
            if (_maxHighPowerPercent == 0) return;

            // Example: MaxPower 5000 and a reading of 4750 give 95 percent, so with a limit of 90
            // the hold timer starts. With the default MaxPower of positive infinity, the
            // percentage is 0 and never exceeds the limit.
            var percent = power.Value / _maxPower;
            var scale = percent * 100;

            if (scale > _maxHighPowerPercent)
            {
                if(_timer.IsIdle()) _timer.Start(2000);
                if (scale <= _maxHighPowerPercent)
                {
                    _timer.Stop();
                }
                else if (_timer.IsTimeout())
                {
                    PostWarning(power);
                }
            }
            else
            {
                // Dropping back to the limit or below clears the trigger and the timer, so the
                // next excursion must again last 2 seconds before a new warning can be posted.
                _trigMaxPower.RST = true;
                _timer.Stop();
            }
        }

        private void PostWarning(AIAccessor power)
        {
            _trigMaxPower.CLK = true;
            if (_trigMaxPower.Q)
            {
                EV.PostWarningLog(Module,
                    $"{Display} {power.Name} {power.Value} over maxPower {_maxPower}");
            }
        }

        #endregion

        #region implemnets of IDevice

        public bool Initialize()
        {
            _maxPower = SC.SafeGetValue<double>(_scMaxPower, Double.PositiveInfinity);
            SC.RegisterValueChangedCallback(_scMaxPower, v => _maxPower = (double)v);
            _maxHighPowerPercent = SC.SafeGetValue<double>(_scMaxHighPowerPercent, 100);
            SC.RegisterValueChangedCallback(_scMaxHighPowerPercent,
                v => _maxHighPowerPercent = (double)v);
            return true;
        }

        public void Terminate()
        {
        }

        public void Reset()
        {
            _trigMaxPower.RST = true;
            _timer.Stop();
        }
        #endregion
    }
}
