/*
 * Checks that two analog pressure readings stay within a configured distance of each other. Each
 * monitor pass computes the first reading minus the second and feeds it to a ToleranceChecker with
 * a band of ±threshold. When the checker's Trig is set, it posts either a warning or an alarm,
 * depending on a configuration setting.
 */
using System.Xml;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Device.Devices;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.RT.Tolerance;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.Common.SubstrateTrackings;
using System;

namespace Torrozo.Core.RT.Device.Devices
{
    using global::Torrozo.Core.RT.IOCore;

    public class IoPressureBalanceChecker : BaseDevice, IDevice
    {
        private readonly ToleranceChecker _balanceChecker;

        private readonly AIAccessor _aiValue1 = null;
        private readonly AIAccessor _aiValue2 = null;

        private readonly String _formatString = "0.0";

        /// <summary>
        /// Used only until Initialize replaces it with the
        /// `PM.{Module}.Heater.PressureBalanceDifference` setting.
        /// </summary>
        private double _threshold = 8f;
        private bool _isWarning = true;

        private double _value = 0;
        /// <summary>
        /// The last computed difference as text, by default with one decimal; for example, 3.14
        /// gives "3.1".
        /// </summary>
        public string Value => _value.ToString(_formatString);

        public IoPressureBalanceChecker(string module, XmlElement node, string ioModule = "")
            : base(module, node, ioModule)
        {
            _aiValue1 = ParseAiNode("aiValue1", node, ioModule);
            _aiValue2 = ParseAiNode("aiValue2", node, ioModule);
            _balanceChecker = new ToleranceChecker(5);

            // An empty formatString attribute selects "F5" (five decimals), while no attribute at
            // all keeps "0.0".
            if (node.HasAttribute("formatString"))
                _formatString = string.IsNullOrEmpty(node.GetAttribute("formatString"))
                    ? "F5"
                    : node.GetAttribute("formatString");
        }

        public bool Initialize()
        {
            _threshold = SC.GetValue<double>($"PM.{Module}.Heater.PressureBalanceDifference");

            return true;
        }

        private bool ResetChecker()
        {
            _balanceChecker.Reset(5);
            return true;
        }

        public void Reset()
        {
            _balanceChecker.Reset(5);
        }

        public void Terminate()
        {
            _balanceChecker.Reset(5);
        }

        protected override void HandleMonitor()
        {
            // Example: readings of 102.5 and 93.0 give 9.5, which is outside the ±8 band of the
            // default threshold.
            _value = _aiValue1.Value - _aiValue2.Value;
            _balanceChecker.Monitor(_value, -_threshold, _threshold, 5);

            if (_balanceChecker.Trig)
            {
                string logLevel = SC.SafeGetStringValue($"PM.{Module}.Heater.PressureImbalanceAlarmLevel", "Warning");
                // The comparison is exact and case-sensitive, so any other setting, including
                // "warning", posts an alarm.
                if (logLevel == "Warning")
                {
                    EV.PostWarningLog(Module,
                        $"PT1:{_aiValue1}({_aiValue1.Value})/PT2:{_aiValue2}({_aiValue2.Value}) Pressure out of balance(threshold:{_threshold})");

                }
                else
                {
                    EV.PostAlarmLog(Module,
                        $"PT1:{_aiValue1}({_aiValue1.Value})/PT2:{_aiValue2}({_aiValue2.Value}) Pressure out of balance(threshold:{_threshold})");
                }
            }
        }
    }
}
