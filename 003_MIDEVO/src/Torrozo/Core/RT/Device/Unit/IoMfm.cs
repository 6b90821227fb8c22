/*
 * Reads one analog flow input, converts it to logical units with an SC-configured scale, publishes
 * it through DATA, and checks it against a setpoint with separate warning and alarm tolerance
 * bands. The constructor reads XML attributes and resolves the AI channel and SC items. Initialize
 * must run next: it registers the alarm items, DATA entries and the SetParameters and SetMfmValue
 * operations, and loads the physical scale. Those two operations store a setpoint in physical
 * units and load band widths and judgment times from an SC alarm watch table. Monitor is called
 * repeatedly and compares FeedBack with the setpoint mapped back to logical units, raising the
 * matching alarm item when a checker triggers.
 */
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.RT.Tolerance;
using Torrozo.Core.Util;
using System;
using System.Xml;
using ECORE = Torrozo.Core.Common;
using DATA = Torrozo.Core.RT.DataCenter.DATA;

namespace Torrozo.Core.RT.Device.Unit
{
    public class IoMfm : BaseDevice, IDevice
    {
        #region Parameters

        #region commom

        /// <summary>
        /// Setpoint as stored by the operations; the numeric paths convert it with Logic2Phy and
        /// MonitorTolerance maps it back with Phy2Logic. A value below 0.01 suspends tolerance
        /// checking.
        /// </summary>
        private float _setpoint = 0;

        /// <summary>
        /// Physical range bounds, loaded only in Initialize; until then both stay 0 for every
        /// conversion.
        /// </summary>
        private double _phyScaleMin = 0;
        private double _phyScale = 0;

        #endregion

        #region Tolerance control part

        /// <summary>
        /// Warning and alarm use separate checkers, so each level keeps its own band, judgment time
        /// and trigger state.
        /// </summary>
        private ToleranceChecker _toleranceCheckerWarning = new ToleranceChecker();
        private ToleranceChecker _toleranceCheckerAlarm = new ToleranceChecker();

        #endregion

        #region IO Channel Mapping
        /// <summary>
        /// Resolved from the "aiFlow" attribute in the constructor; while null, FeedBack reads 0.
        /// </summary>
        private AIAccessor _aiFlow;
        #endregion

        #region SC Configuration item

        /// <summary>
        /// SC config item for gas name.
        /// </summary>
        protected SCConfigItem _scGasName;

        /// <summary>
        /// SC config item for gas N2 scale.
        /// </summary>
        private SCConfigItem _scN2Scale;

        /// <summary>
        /// SC config item for enable fault detection via tolerance control.
        /// </summary>
        private SCConfigItem _scEnableAlarm;

        #endregion

        #region Internal Status

        /// <summary>
        /// Flow alarm detection range value.
        /// </summary>
        private float _alarmJudgmentRange;

        /// <summary>
        /// Flow warning detection range value.
        /// </summary>
        private float _warningJudgmentRange;

        /// <summary>
        /// Flow alarm detection judgment time.
        /// </summary>
        private float _alarmJudgmentTime;

        /// <summary>
        /// Flow warning detection judgment time value.
        /// </summary>
        private float _warningJudgmentTime;

        /// <summary>
        /// Delay time before tolerance judgment starts.
        /// </summary>
        private float _toleranceJudgmentDelayTime;

        /// <summary>
        /// timer use for tolerance judgment delay
        /// </summary>
        private DeviceTimer _toleranceJudgmentDelayTimer = new DeviceTimer();

        /// <summary>
        /// Event id for tolerance alarm.
        /// </summary>
        private int _toleranceAlarmEventId;

        /// <summary>
        /// Event id for tolerance warning.
        /// </summary>
        private int _toleranceWarningEventId;
        #endregion

        /// <summary>
        /// Starts from the XML "unit" attribute and is replaced by the SC FlowUnit item when that
        /// item exists; it appears in DeviceData and in tolerance alarm messages.
        /// </summary>
        public string Unit { get; set; }
        #endregion

        #region Read Porperty

        /// <summary>
        /// Return value of  N2 scale on SC.
        /// </summary>
        public double Scale
        {
            get
            {
                if (_scN2Scale != null)
                    return _scN2Scale.DoubleValue;
                return 0;
            }
        }

        /// <summary>
        /// Return value of N2 or Flow feed back.
        /// </summary>
        public double FeedBack
        {
            get {
                if (_aiFlow == null)
                    return 0;

                // Passes the raw AI value with a logical range of 0 to Scale and a physical range
                // of _phyScaleMin to _phyScale.
                return _aiFlow == null ? 0 : Converter.Phy2Logic(_aiFlow.Value, 0, Scale, _phyScaleMin, _phyScale);
            }
        }

        /// <summary>
        /// Return value of enable fault detection via tolerance control on SC.
        /// </summary>
        public bool EnableAlarm
        {
            get
            {
                if (_scEnableAlarm != null)
                    return _scEnableAlarm.BoolValue;
                return false;
            }
        }

        /// <summary>
        /// MFM data for UI display.
        /// </summary>
        private AITWaterFlowMeterData DeviceData
        {
            get
            {
                // Negative feedback is clamped to 0 only in this display copy; tolerance checking
                // uses the unclamped FeedBack.
                AITWaterFlowMeterData data = new AITWaterFlowMeterData()
                {
                    DeviceName = Name,
                    DeviceSchematicId = DeviceID,
                    DisplayName = DisplayName,
                    FeedBack = FeedBack < 0 ? 0 : FeedBack,
                    AlarmWatchTable = AlarmWatchTable,
                    Unit = Unit
                };
                return data;
            }
        }

        /// <summary>
        /// Read gas name from SC.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (_scGasName != null)
                    return _scGasName.StringValue;
                // Falls back to the XML "display" attribute when no gas name item was found.
                return Display;
            }
        }
        #endregion

        #region Property

        /// <summary>
        /// Written only by SetMfmValue; SetParameters reads a table key but does not store it here.
        /// </summary>
        public string AlarmWatchTable { get; set; }

        #endregion

        #region Algorithm

        public AlarmEventItem AlarmToleranceWarning { get; set; }
        public AlarmEventItem AlarmToleranceAlarm { get; set; }

        #endregion
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="node">XML configuration node.</param>
        public IoMfm(string module, XmlElement node, string ioModule = "")
        {
            Unit = node.GetAttribute("unit");
            // A non-empty "module" attribute overrides the module passed in.
            Module = string.IsNullOrEmpty(node.GetAttribute("module")) ? module : node.GetAttribute("module");
            Name = node.GetAttribute("id");
            Display = node.GetAttribute("display");
            DeviceID = node.GetAttribute("schematicId");
            // TryParse leaves the id at 0 when the attribute is missing or not an integer.
            int.TryParse(node.GetAttribute("toleranceAlarmEventId"), out _toleranceAlarmEventId);
            int.TryParse(node.GetAttribute("toleranceWarningEventId"), out _toleranceWarningEventId);

            _aiFlow = ParseAiNode("aiFlow", node, ioModule);

            // Example: scBasePath "{module}.MFM" with Module "PM1" becomes "PM1.MFM", giving a gas
            // name key "PM1.MFM.<Name>.Name"; with no attribute the base is "PM1.<Name>", so the
            // key repeats Name, as in "PM1.Mfm1.Mfm1.Name".
            string scBasePath = node.GetAttribute("scBasePath");
            if (string.IsNullOrEmpty(scBasePath))
                scBasePath = Module + "." + Name;
            else {
                scBasePath = scBasePath.Replace("{module}", Module);
            }
            _scGasName = SC.GetConfigItem(scBasePath + "." + Name + ".Name");
            _scN2Scale = ParseScNode("scN2Scale", node, ioModule, scBasePath + "." + Name + ".N2Scale");
            _scEnableAlarm = ParseScNode("scEnableAlarm", node, ioModule, scBasePath + "." + Name + ".EnableAlarm");

            //Get new flow unit
            if (SC.ContainsItem(scBasePath + "." + Name + ".FlowUnit"))
            {
                Unit = SC.GetStringValue(scBasePath + "." + Name + ".FlowUnit");
            }
        }

        public bool Initialize()
        {
            AlarmToleranceWarning = SubscribeAlarm(new AlarmEventItem { EventEnum = $"{Module}.{Name}.ToleranceWarning", Description = $"{Display} flow out of tolerance", Level = EventLevel.Warning }, () => true);
            AlarmToleranceAlarm = SubscribeAlarm(new AlarmEventItem { EventEnum = $"{Module}.{Name}.ToleranceAlarm", Description = $"{Display} flow out of tolerance", Level = EventLevel.Alarm }, () => true);
            // The getters are lambdas, so each DATA read evaluates the current feedback, setpoint
            // and display data.
            DATA.Subscribe(Module + "." + Name + ".DeviceData", () => DeviceData);
            DATA.Subscribe(Module + "." + Name + ".Feedback", () => FeedBack);
            DATA.Subscribe(Module + "." + Name + ".SetPoint", () => _setpoint);

            OP.Subscribe(Module + "." + Name + ".SetParameters", SetParameters);
            OP.Subscribe(Module + "." + Name + ".SetMfmValue", SetMfmValue);

            // These keys use a fixed "MFM" segment and ignore scBasePath.
            _phyScale = SC.GetValue<double>($"{Module}.MFM.{Name}.PhyScale");
            _phyScaleMin = SC.GetValue<double>($"{Module}.MFM.{Name}.PhyScaleMin");


            return true;
        }

        public void Monitor()
        {
            MonitorTolerance();
        }

        public bool ResetWarningChecker()
        {
            // Restarts the warning checker with the current judgment time; SetParameters calls
            // both reset methods after changing the table settings.
            _toleranceCheckerWarning.Reset(_warningJudgmentTime);
            return true;
        }

        public bool ResetAlarmChecker()
        {
            _toleranceCheckerAlarm.Reset(_alarmJudgmentTime);
            return true;
        }

        /// <summary>
        /// reset alarm 
        /// </summary>
        public void Reset()
        {
            // Depends on Initialize having created both alarm items; before that the properties
            // are null.
            AlarmToleranceWarning.Reset();
            AlarmToleranceAlarm.Reset();
        }

        public void Terminate()
        {
        }

        private bool SetParameters(out string reason, int time, object[] param)
        {
            reason = string.Empty;
            // The parameter text has the form "value;tableKey". Example: "10;3" parses setpoint
            // 10, converts it to physical units, then loads alarm watch table 3.
            string[] param1 = param[0].ToString().Split(';');
            string SetData = param1[0];
            // Text containing a letter is treated as a named preset: for "Low:..." the part before
            // ':' ("Low") selects the SC value under RecipeEditParameter.FlowSetting, which is
            // stored without Logic2Phy conversion; a missing preset keeps the previous setpoint.
            if (System.Text.RegularExpressions.Regex.Match(SetData, @"[a-zA-Z]").Success) {
                var argu = SetData.Split(':')[0];
                if (SC.ContainsItem($"{Module}.RecipeEditParameter.FlowSetting.{Name}.{argu}")) {
                    _setpoint = (float)SC.GetValue<double>($"{Module}.RecipeEditParameter.FlowSetting.{Name}.{argu}");
                }
            }
            else {
                // A failed parse leaves 0, which suspends tolerance checking because it is below
                // 0.01.
                float.TryParse(param1[0], out _setpoint);
                _setpoint = (float)Converter.Logic2Phy(_setpoint, 0, Scale, 0, _phyScale);
            }


            // Without a table key the tolerance settings, delay timer and checkers are left as
            // they were.
            if (param1.Length >= 2) {
                string watchTableKey = param1[1];
                // The DelayTime item is used as the test that the whole table exists.
                if (SC.ContainsItem($"{Module}.RecipeEditParameter.AlarmWatchTable.FlowAlarmWatch.Table{watchTableKey}.DelayTime"))
                {
                    string key = $"{Module}.RecipeEditParameter.AlarmWatchTable.FlowAlarmWatch.Table{watchTableKey}";

                    _toleranceJudgmentDelayTime = (float)SC.GetValue<double>(key + ".DelayTime");
                    _alarmJudgmentRange = (float)SC.GetValue<double>(key + ".AlarmJudgment");
                    _warningJudgmentRange = (float)SC.GetValue<double>(key + ".WarningJudgment");
                    _alarmJudgmentTime = (float)SC.GetValue<double>(key + ".AlarmJudgmentTime");
                    _warningJudgmentTime = (float)SC.GetValue<double>(key + ".WarningJudgmentTime");
                    // Restarting the timer means judgment waits DelayTime from this call before
                    // any band is checked.
                    _toleranceJudgmentDelayTimer.Start(0);
                }
                else
                {
                    _toleranceJudgmentDelayTime = 0;
                    _alarmJudgmentRange = 0;
                    _warningJudgmentRange = 0;
                    _alarmJudgmentTime = 0;
                    _warningJudgmentTime = 0;
                    // A stopped timer is idle, which makes MonitorTolerance hold both checkers in
                    // reset.
                    _toleranceJudgmentDelayTimer.Stop();
                }

                // Both checkers restart so the newly loaded judgment times take effect at once.
                ResetWarningChecker();
                ResetAlarmChecker();
            }
            return true;
        }

        private bool SetMfmValue(out string reason, int time, object[] param)
        {
            reason = string.Empty;

            // Unlike SetParameters, this path has no named preset, records the table key in
            // AlarmWatchTable, and neither restarts the delay timer nor resets the checkers.
            string[] paras = param[0].ToString().Split(';');
            float.TryParse(paras[0], out _setpoint);
            _setpoint = (float)Converter.Logic2Phy(_setpoint, 0, Scale, 0, _phyScale); 
            if (paras.Length > 1)
            {
                AlarmWatchTable = paras[1];
                if (SC.ContainsItem($"{Module}.RecipeEditParameter.AlarmWatchTable.FlowAlarmWatch.Table{AlarmWatchTable}.DelayTime"))
                {
                    string key = $"{Module}.RecipeEditParameter.AlarmWatchTable.FlowAlarmWatch.Table{AlarmWatchTable}";

                    _toleranceJudgmentDelayTime = (float)SC.GetValue<double>(key + ".DelayTime");
                    _alarmJudgmentRange = (float)SC.GetValue<double>(key + ".AlarmJudgment");
                    _warningJudgmentRange = (float)SC.GetValue<double>(key + ".WarningJudgment");
                    _alarmJudgmentTime = (float)SC.GetValue<double>(key + ".AlarmJudgmentTime");
                    _warningJudgmentTime = (float)SC.GetValue<double>(key + ".WarningJudgmentTime");
                }
                else
                {
                    // An unknown table zeroes every range and time, which turns both tolerance
                    // levels off in MonitorTolerance.
                    _toleranceJudgmentDelayTime = 0;
                    _alarmJudgmentRange = 0;
                    _warningJudgmentRange = 0;
                    _alarmJudgmentTime = 0;
                    _warningJudgmentTime = 0;
                }
            }
            return true;
        }

        private void MonitorTolerance()
        {
            // Judgment is suspended while alarms are disabled, the setpoint is under 0.01, the
            // delay timer is idle, or the delay has not elapsed. The delay is multiplied by 1000
            // before the comparison, so a DelayTime of 5 waits until the timer reports 5000.
            if (!EnableAlarm || _setpoint < 0.01 || _toleranceJudgmentDelayTimer.IsIdle() ||
                _toleranceJudgmentDelayTimer.GetElapseTime() < _toleranceJudgmentDelayTime*1000)
            {
                // Holding RST keeps both checkers from accumulating time while judgment is
                // suspended.
                _toleranceCheckerWarning.RST = true;
                _toleranceCheckerAlarm.RST = true;
            }
            else
            {
                // FeedBack is in logical units while _setpoint is in physical units, so the band
                // is set around the setpoint mapped back to logical units.
                var setpoint = Converter.Phy2Logic(_setpoint, 0, Scale, 0, _phyScale);
                // A level is checked only with a non-zero range and a positive time. The band is
                // symmetric because of Math.Abs: a logical setpoint of 100 with range -5 or 5
                // gives 95 to 105.
                if (_warningJudgmentRange != 0 && _warningJudgmentTime > 0)
                {
                    _toleranceCheckerWarning.Monitor(FeedBack, setpoint - Math.Abs(_warningJudgmentRange),
                            setpoint + Math.Abs(_warningJudgmentRange), _warningJudgmentTime);
                    if (_toleranceCheckerWarning.Trig)
                    {
                        // The judgment time is formatted with F0, so 2.6 is shown as 3.
                        AlarmToleranceWarning.Set(
                            $"{Display} flow out of range {_warningJudgmentRange} {this.Unit} in {_warningJudgmentTime:F0} seconds");
                    }

                }

                // Same rule as the warning level, using the alarm range and time with their own
                // checker.
                if (_alarmJudgmentRange != 0 && _alarmJudgmentTime > 0)
                {
                    _toleranceCheckerAlarm.Monitor(FeedBack, setpoint - Math.Abs(_alarmJudgmentRange),
                            setpoint + Math.Abs(_alarmJudgmentRange), _alarmJudgmentTime);
                    if (_toleranceCheckerAlarm.Trig)
                    {
                        AlarmToleranceAlarm.Set(
                            $"{Display} flow out of range {_alarmJudgmentRange} {this.Unit} in {_alarmJudgmentTime:F0} seconds");
                    }


                }
            }
        }
    }
}
