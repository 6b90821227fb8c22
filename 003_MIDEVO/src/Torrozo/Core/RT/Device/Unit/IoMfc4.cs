/*
 * Drives one mass flow controller. A logical flow setpoint in 0..Scale is written to an analog
 * output in physical units, the analog input is read back the same way, and two digital outputs
 * force the valve open or closed. Operations registered in Initialize parse recipe strings and
 * call Ramp, which only records a target, start value and duration. The periodic Monitor then
 * interpolates SetPoint toward that target and checks feedback against warning and alarm bands
 * loaded from recipe tables. The physical range is loaded from config in Initialize, so
 * conversions before that use a zero physical range.
 */
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.RT.Tolerance;
using Torrozo.Core.Util;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MFCs;
using System;
using System.Linq;
using System.Xml;

namespace Torrozo.Core.RT.Device.Unit
{
    public class IoMfc4 : BaseDevice, IDevice, IMfc
    {
        /// <summary>
        /// Last commanded flow in logical units, as written to the analog output by the SetPoint
        /// setter.
        /// </summary>
        double _setpoint;
        DeviceTimer _rampTimer;
        double _rampTarget;
        double _rampInitValue;
        /// <summary>
        /// Milliseconds: compared with the timer's elapsed time, and Ramp logs it divided by 1000
        /// as seconds.
        /// </summary>
        int _rampTime;
        /// <summary>
        /// Ramp duration in seconds from the last recipe string; it persists between calls and is
        /// also reported in DeviceData.
        /// </summary>
        float _ramping;
        double _phyScaleMin;
        double _phyScale;
        public string Unit { get; set; }
        /// <summary>
        /// Product of the N2 scale and the scale factor, read on each access, so config changes
        /// apply at once. Returns 0 when either item is absent, which puts every positive target
        /// out of range for Ramp.
        /// </summary>
        public double Scale
        {
            get { if (_scN2Scale == null || _scScaleFactor == null) return 0; else return _scN2Scale.DoubleValue * _scScaleFactor.DoubleValue; }
        }

        ToleranceChecker _toleranceCheckerWarning = new ToleranceChecker();
        ToleranceChecker _toleranceCheckerAlarm = new ToleranceChecker();

        /// <summary>
        /// The setter maps from 0..Scale to the physical range and writes either a float or a
        /// truncated short, depending on aioType. During a ramp, MonitorRamping calls it on every
        /// Monitor pass.
        /// </summary>
        public double SetPoint
        {
            get { return _setpoint; }
            set
            {
                _setpoint = value;
                if (_aoFlow != null)
                {
                    if (_isFloatAioType)
                        _aoFlow.FloatValue = (float)Converter.Logic2Phy(value, 0, Scale, _phyScaleMin, _phyScale);
                    else
                    _aoFlow.Value = (short)Converter.Logic2Phy(value, 0, Scale, _phyScaleMin, _phyScale);
                }
            }
        }

        public double DefaultSetPoint
        {
            get
            {
                if (_scDefaultSetPoint != null) return _scDefaultSetPoint.DoubleValue;
                else return 0;
            }
        }

        /// <summary>
        /// Reads the input as float or integer per aioType and maps it from the physical range back
        /// to 0..Scale, without clamping first.
        /// </summary>
        public double FeedBack
        {
            get
            {
                if (_aiFlow != null)
                {                    
                    float phyVal = _aiFlow == null ? 0 : _isFloatAioType ? _aiFlow.FloatValue : _aiFlow.Value;
                    return Converter.Phy2Logic(phyVal, 0, Scale, _phyScaleMin, _phyScale); ;
                }
                return 0;
            }
        }

        public bool EnableAlarm
        {
            get { if (_scEnableAlarm != null) return _scEnableAlarm.BoolValue; else return false; }
        }

        /// <summary>
        /// Reading this changes state. SetStableParameters must have started the delay timer; once
        /// the delay has passed, the first read only starts the judgment timer and returns false.
        /// Later reads restart that timer whenever feedback is outside SetPoint*(100-min)/100 ..
        /// SetPoint*(100+max)/100, and return true once the judgment time has elapsed since the
        /// last restart. For example, SetPoint 100 with min 5 and max 5 gives 95..105.
        /// </summary>
        public bool IsStable
        {
            get
            {
                if (!_stableDelayTimer.IsIdle() && (_stableDelayTimer.GetElapseTime() >= _stableDelayTime * 1000))
                {                    
                    if (!_stableJudgmentTimer.IsIdle())
                    {
                        if (FeedBack < SetPoint * (100 - _stableMinValue) / 100.0 || FeedBack > SetPoint * (100 + _stableMaxValue) / 100.0)
                        {
                            _stableJudgmentTimer.Start(0);

                        }                            
                        if (_stableJudgmentTimer.GetElapseTime() >= _stableJudgmentTime * 1000)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        _stableJudgmentTimer.Start(0);
                    }                    
                }
                return false;
            }
        }

        private AITMfcData DeviceData
        {
            get
            {
                AITMfcData data = new AITMfcData()
                {
                    UniqueName = Module + "." + Name,
                    Type = "MFC",
                    Module = Module,
                    DeviceName = Name,
                    DeviceSchematicId = DeviceID,
                    DisplayName = DisplayName,
                    FeedBack = (FeedBack < 0) ? 0 : FeedBack,
				    SetPoint = _rampTarget,
                    Ramping = _ramping,
                    AlarmWatchTable = AlarmWatchTable,
                    Scale = this.Scale,
					Unit = Unit
                };
                return data;
            }
        }

        public string DisplayName
        {
            get
            {
                // The configured gas name takes precedence over the XML display text; the alarm
                // descriptions and the Ramp operation's messages use Display.
                if (_scGasName != null) return _scGasName.StringValue;
                else return Display;
            }
        }

        public string AlarmWatchTable { get; set; }

        private bool _isMFCInstalled;

        public bool IsMFCInstalled
        {
            get { return _isMFCInstalled; }
        }

        private int _mfcIndex;

        public int MFCIndex
        {
            get { return _mfcIndex; }
        }

        public AlarmEventItem AlarmToleranceWarning { get; set; }

        public AlarmEventItem AlarmToleranceAlarm { get; set; }

        public IoMfc4(string module, XmlElement node, string ioModule = "")
        {
            _rampTimer = new DeviceTimer();
			Unit = node.GetAttribute("unit");
            Module = string.IsNullOrEmpty(node.GetAttribute("module")) ? module : node.GetAttribute("module");
            Name = node.GetAttribute("id");
            Display = node.GetAttribute("display");
            DeviceID = node.GetAttribute("schematicId");
            // MFCIndex and both event ids stay 0 when the attribute is missing or not an integer.
            int.TryParse(node.GetAttribute("MFCIndex"), out _mfcIndex);

            int.TryParse(node.GetAttribute("toleranceAlarmEventId"), out _toleranceAlarmEventId);
            int.TryParse(node.GetAttribute("toleranceWarningEventId"), out _toleranceWarningEventId);
            //parse io node
            _aiFlow = ParseAiNode("aiFlow", node, ioModule);
            _aoFlow = ParseAoNode("aoFlow", node, ioModule);
            _doOpen = ParseDoNode("doOpen", node, ioModule);
            _doClose = ParseDoNode("doClose", node, ioModule);
            _isFloatAioType = !string.IsNullOrEmpty(node.GetAttribute("aioType")) && node.GetAttribute("aioType") == "float";
            //parse sc node
            string scModule = node.GetAttribute("scBasePath");            
            // Keys are built under scBasePath with {module} replaced, or under Module.Name by
            // default, and each then appends .Name again. For example, module PM1, name MFC1 and
            // no base path give PM1.MFC1.MFC1.GasName.
            if (string.IsNullOrEmpty(scModule))
                scModule = Module + "." + Name;
            else
            {
                scModule = scModule.Replace("{module}", Module);
            }
            _scGasName = SC.GetConfigItem(scModule + "." + Name + ".GasName");
            _scEnable = SC.GetConfigItem(scModule + "." + Name + ".Enable");
            // A missing IsMFCInstalled item counts as not installed.
            _isMFCInstalled = SC.GetConfigItem(scModule + "." + Name + ".IsMFCInstalled")?.BoolValue ?? false;

            _scN2Scale = ParseScNode("scN2Scale", node, ioModule, scModule + "." + Name + ".N2Scale");

            _scScaleFactor = ParseScNode("scScaleFactor", node, ioModule, scModule + "." + Name + ".ScaleFactor");
            _scEnableAlarm = ParseScNode("scEnableAlarm", node, ioModule, scModule + "." + Name + ".EnableAlarm");
            _scDefaultSetPoint = ParseScNode("scDefaultSetPoint", node, ioModule, scModule + "." + Name + ".DefaultSetPoint");
			_scRegulationFactor = ParseScNode("scFlowRegulationFactor", node, ioModule, scModule + "." + Name + ".RegulationFactor");
            // A configured FlowUnit overrides the unit attribute read at the top of the
            // constructor.
            if (SC.ContainsItem(scModule + "." + Name + ".FlowUnit"))
                Unit = SC.GetStringValue(scModule + "." + Name + ".FlowUnit");
        }

        protected SCConfigItem _scGasName;
        protected SCConfigItem _scEnable;
        SCConfigItem _scN2Scale;
        SCConfigItem _scScaleFactor;
        SCConfigItem _scEnableAlarm;
        SCConfigItem _scDefaultSetPoint;
        SCConfigItem _scRegulationFactor;

        /// <summary>
        /// The ranges are absolute offsets in flow units around SetPoint. The judgment times go to
        /// the checkers unchanged, while the delay time is in seconds.
        /// </summary>
        float _alarmJudgmentRange;
        float _warningJudgmentRange;
        float _alarmJudgmentTime;
        float _warningJudgmentTime;

        float _toleranceJudgmentDelayTime;
        DeviceTimer _toleranceJudgmentDelayTimer = new DeviceTimer();

        DeviceTimer _stableDelayTimer = new DeviceTimer();
        float _stableDelayTime;

        /// <summary>
        /// The stability thresholds below are percentages of SetPoint; the delay and judgment times
        /// are seconds compared in milliseconds.
        /// </summary>
        DeviceTimer _stableJudgmentTimer = new DeviceTimer();
        float _stableJudgmentTime;
        float _stableMinValue;
        float _stableMaxValue;


        int _toleranceAlarmEventId;
        int _toleranceWarningEventId;

        private AIAccessor _aiFlow;
        private AOAccessor _aoFlow;
        private DOAccessor _doOpen;
        private DOAccessor _doClose;
		private bool _isFloatAioType = false;

        public bool Initialize()
        {
            // Both alarms share the same description and differ only in level; MonitorTolerance
            // sets them.
            AlarmToleranceWarning = SubscribeAlarm(new AlarmEventItem { EventEnum = $"{Module}.{Name}.ToleranceWarning", Description = $"{Display} flow out of tolerance", Level = EventLevel.Warning }, () => true);
            AlarmToleranceAlarm = SubscribeAlarm(new AlarmEventItem { EventEnum = $"{Module}.{Name}.ToleranceAlarm", Description = $"{Display} flow out of tolerance", Level = EventLevel.Alarm }, () => true);
            DATA.Subscribe(Module + "." + Name + ".DeviceData", () => DeviceData, SubscriptionAttribute.FLAG.IgnoreSaving);
            DATA.Subscribe(Module + "." + Name + ".Feedback", () => FeedBack, SubscriptionAttribute.FLAG.IgnoreSaving);
            DATA.Subscribe(Module + "." + Name + ".SetPoint", () => SetPoint, SubscriptionAttribute.FLAG.IgnoreSaving);
            // These lambdas read the digital outputs directly, so both doOpen and doClose must be
            // configured when the values are read.
            DATA.Subscribe(Module + "." + Name + ".ForceOpen", () => _doOpen.Value, SubscriptionAttribute.FLAG.IgnoreSaving);
            DATA.Subscribe(Module + "." + Name + ".ForceClose", () => _doClose.Value, SubscriptionAttribute.FLAG.IgnoreSaving);

            // Checks the target against 0..Scale, then calls the two-argument Ramp directly. That
            // skips the alarm check and info log of the three-argument overload, and time is
            // passed through unchanged.
            OP.Subscribe(Module + "." + Name + ".Ramp", (out string reason, int time, object[] param) =>
            {
                double target = Convert.ToDouble(param[0].ToString());
                if (target < 0 || target > Scale)
                {
                    reason = string.Format("set {0} value {1} out of range [0, {2}] {3}", Display, target, Scale, Unit);
                    return false;
                }
                else
                {
                    Ramp(target, time);
                    if (time > 0)
                    {
                        reason = string.Format("{0} ramp to {1} {2} in {3} seconds", Display, target, Unit, time);
                    }
                    else
                    {
                        reason = string.Format("{0} ramp to {1} {2}", Display, target, Unit);
                    }
                    return true;
                }
            });

            OP.Subscribe(Module + "." + Name + ".SetMfcFlow", SetMfcFlow);
            OP.Subscribe(Module + "." + Name + ".SetParameters", SetParameters);
			OP.Subscribe(Module + "." + Name + ".SetMfcValue", SetMfcValue);

            // The physical range is read from the Module.MFC.Name path, not from the scBasePath
            // tree used in the constructor.
            _phyScale = SC.GetValue<double>(Module + ".MFC." + Name + ".PhyScale");
            _phyScaleMin = SC.GetValue<double>(Module + ".MFC." + Name + ".PhyScaleMin");
            return true;
        }

        /// <summary>
        /// param[0] has the form value;rampSeconds;tableId, and only the first field is required.
        /// The value can be Continue, which only logs and changes nothing. ForceOpen or ForceClose
        /// sets that output and, with value left at 0, ramps the flow to 0. A recipe parameter name
        /// has its part before ':' looked up under RecipeEditParameter.FlowSetting. Otherwise the
        /// value is a number. An unknown name or an unparsable number gives 0.
        /// </summary>
        private bool SetParameters(out string reason, int time, object[] param)
        {
            reason = string.Empty;

            string[] ss = param[0].ToString().Split(';');
            float value = 0;
            if (ss[0] == "Continue")
            {
                EV.PostInfoLog(Module, "Set " + DisplayName + " flow to Continue");
                return true;
            }
            else if (ss[0] == "ForceOpen")
            {
                _doOpen.SetValue(true, out reason, true);
            }
            else if (ss[0] == "ForceClose")
            {
                _doClose.SetValue(true, out reason, true);
            }
            else
            {
                if (System.Text.RegularExpressions.Regex.Match(ss[0], "[a-zA-Z]").Success)
                {
                    string RecipeParameter = ss[0].Split(':')[0];
                    if (SC.ContainsItem(Module + ".RecipeEditParameter.FlowSetting." + Name + "." + RecipeParameter))
                        value = (float)SC.GetValue<double>(Module + ".RecipeEditParameter.FlowSetting." + Name + "." + RecipeParameter);
                }
                else
                {
                    float.TryParse(ss[0], out value);
                }
            }
            // Without a second field the ramp time from the previous call is reused; an unparsable
            // field sets it to 0, which means an immediate change.
            if (ss.Length > 1) float.TryParse(ss[1], out _ramping);
            // Without a table id, the previous tolerance settings and checker state are kept.
            if (ss.Length > 2)
            {
                string tableid = ss[2];
                AlarmWatchTable = tableid;
                if (SC.ContainsItem(Module + ".RecipeEditParameter.AlarmWatchTable." + "FlowAlarmWatch.Table" + tableid + ".DelayTime"))
                {
                    string scModule = Module + ".RecipeEditParameter.AlarmWatchTable." + "FlowAlarmWatch.Table" + tableid;
                    _toleranceJudgmentDelayTime = (float)SC.GetValue<double>(scModule + ".DelayTime");

                    _alarmJudgmentRange = (float)SC.GetValue<double>(scModule + ".AlarmJudgment");
                    _warningJudgmentRange = (float)SC.GetValue<double>(scModule + ".WarningJudgment");

                    _alarmJudgmentTime = (float)SC.GetValue<double>(scModule + ".AlarmJudgmentTime");
                    _warningJudgmentTime = (float)SC.GetValue<double>(scModule + ".WarningJudgmentTime");

                    // Starting this timer is what lets MonitorTolerance begin checking once
                    // DelayTime seconds have passed.
                    _toleranceJudgmentDelayTimer.Start(0);
                }
                else
                {
                    _toleranceJudgmentDelayTime = 0;

                    _alarmJudgmentRange = 0;
                    _warningJudgmentRange = 0;

                    _alarmJudgmentTime = 0;
                    _warningJudgmentTime = 0;

                    // With no such table, everything is zeroed and the delay timer stopped, which
                    // holds both checkers in reset.
                    _toleranceJudgmentDelayTimer.Stop();
                }

                // Reset after loading, so the checkers take up the new judgment times.
                ResetWarningChecker();
                ResetAlarmChecker();
            }
            // For example, a second field of 2.5 gives 2500 ms.
            _rampTime = (int)(_ramping * 1000);
            // Ramp's result is returned, so an active alarm or an out-of-range value fails this
            // operation.
            return Ramp(value, _rampTime, out reason);
        }

        /// <summary>
        /// Takes value;time. The value is resolved as in SetParameters, and the second field is
        /// truncated to an int and passed to Ramp without scaling. Tolerance settings are left
        /// alone. The method returns true, and Ramp's message is passed back in reason.
        /// </summary>
        private bool SetMfcFlow(out string reason, int time, object[] param)
        {
            float nFlow = 0;

            string[] ss = param[0].ToString().Split(';');

            if (System.Text.RegularExpressions.Regex.Match(ss[0], "[a-zA-Z]").Success)
            {
                string RecipeParameter = ss[0].Split(':')[0];
                if (SC.ContainsItem(Module + ".RecipeEditParameter.FlowSetting." + Name + "." + RecipeParameter))
                    nFlow = (float)SC.GetValue<double>(Module + ".RecipeEditParameter.FlowSetting." + Name + "." + RecipeParameter);

            }
            else
            {
                float.TryParse(ss[0], out nFlow);
            }
            if (ss.Length == 1)
            {
                Ramp(nFlow, 0, out reason);
            }
            else
            {
                Ramp(nFlow, (int)Convert.ToSingle(ss[1]), out reason);
            }            

            return true;
        }

		/// <summary>
		/// Uses the same value;rampSeconds;tableId format as SetParameters. ForceOpen and
		/// ForceClose drive the two outputs opposite to each other, while a numeric or named value
		/// releases both. reason ends up holding the message of the last call made, and the method
		/// returns true.
		/// </summary>
		private bool SetMfcValue(out string reason, int time, object[] param)
		{
            reason = string.Empty;
            float value = 0;
            string[] ss = param[0].ToString().Split(';');
            if (ss[0] == "ForceOpen")
            {
                _doOpen.SetValue(true, out reason, true);
                _doClose.SetValue(false, out reason, true);
            }
            else if (ss[0] == "ForceClose")
            {
                _doClose.SetValue(true, out reason, true);
                _doOpen.SetValue(false, out reason, true);
            }
            else
            {
                if (System.Text.RegularExpressions.Regex.Match(ss[0], "[a-zA-Z]").Success)
                {
                    string RecipeParameter = ss[0].Split(':')[0];
                    if (SC.ContainsItem(Module + ".RecipeEditParameter.FlowSetting." + Name + "." + RecipeParameter))
                        value = (float)SC.GetValue<double>(Module + ".RecipeEditParameter.FlowSetting." + Name + "." + RecipeParameter);

                }
                else
                {
                    float.TryParse(ss[0], out value);
                }

                _doOpen.SetValue(false, out reason, true);
                _doClose.SetValue(false, out reason, true);
            }
            if (ss.Length > 1) float.TryParse(ss[1], out _ramping);
            // Loads or zeroes the same tolerance values as SetParameters, but neither touches the
            // delay timer nor resets the checkers. Checking therefore follows whatever delay-timer
            // state an earlier SetParameters left.
            if (ss.Length > 2)
            {
                AlarmWatchTable = ss[2];
                if (SC.ContainsItem(Module + ".RecipeEditParameter.AlarmWatchTable." + "FlowAlarmWatch.Table" + AlarmWatchTable + ".DelayTime"))
                {
                    string scModule = Module + ".RecipeEditParameter.AlarmWatchTable." + "FlowAlarmWatch.Table" + AlarmWatchTable;
                    _toleranceJudgmentDelayTime = (float)SC.GetValue<double>(scModule + ".DelayTime");

                    _alarmJudgmentRange = (float)SC.GetValue<double>(scModule + ".AlarmJudgment");
                    _warningJudgmentRange = (float)SC.GetValue<double>(scModule + ".WarningJudgment");

                    _alarmJudgmentTime = (float)SC.GetValue<double>(scModule + ".AlarmJudgmentTime");
                    _warningJudgmentTime = (float)SC.GetValue<double>(scModule + ".WarningJudgmentTime");

                }
                else
                {
                    _toleranceJudgmentDelayTime = 0;

                    _alarmJudgmentRange = 0;
                    _warningJudgmentRange = 0;

                    _alarmJudgmentTime = 0;
                    _warningJudgmentTime = 0;
                }
            }
            _rampTime = (int)(_ramping * 1000);
            Ramp(value, _rampTime, out reason);
            return true;
        }


        /// <summary>
        /// If the table does not exist, nothing changes, including the timers. Otherwise the delay
        /// timer restarts and the judgment timer is stopped, so IsStable starts over.
        /// </summary>
        public void SetStableParameters(string tableId)
        {
            if (SC.ContainsItem(Module + ".RecipeEditParameter.FlowStabilizeTable.Table" + tableId + ".DelayTime"))
            {
                string scNode = Module + ".RecipeEditParameter.FlowStabilizeTable.Table" + tableId;
                _stableDelayTime = (float)SC.GetValue<double>(scNode + ".DelayTime");

                _stableJudgmentTime = (float)SC.GetValue<double>(scNode + ".JudgmentTime");
                _stableMinValue = (float)SC.GetValue<double>(scNode + ".MinValue");
                _stableMaxValue = (float)SC.GetValue<double>(scNode + ".MaxValue");

                _stableDelayTimer.Start(0);
                _stableJudgmentTimer.Stop();
            }

        }

        /// <summary>
        /// Ramping runs first, so the tolerance check compares feedback with the setpoint written
        /// in this same pass.
        /// </summary>
        public void Monitor()
        {
            MonitorRamping();
            MonitorTolerance();
        }

        public bool ResetWarningChecker()
        {
            _toleranceCheckerWarning.Reset(_warningJudgmentTime);
            return true;
        }

        public bool ResetAlarmChecker()
        {
            _toleranceCheckerAlarm.Reset(_alarmJudgmentTime);
            return true;
        }

        /// <summary>
        /// Clears the checkers and both alarm items; the setpoint and any ramp in progress are
        /// unchanged.
        /// </summary>
        public void Reset()
        {
            _toleranceCheckerWarning.Reset(_warningJudgmentTime);
            _toleranceCheckerAlarm.Reset(_alarmJudgmentTime);

            AlarmToleranceWarning.Reset();
            AlarmToleranceAlarm.Reset();
        }

        /// <summary>
        /// Only starts an immediate ramp to the default setpoint; the output changes when
        /// MonitorRamping next runs.
        /// </summary>
        public void Terminate()
        {
            Ramp(DefaultSetPoint, 0);
        }

        //reflect functions
        public bool Ramp(double flowSetPoint, int time, out string reason)
        {
            if (HasAlarm)
            {
                reason = DisplayName + " in error status, can not flow";
                return false;
            }
            else if (flowSetPoint < 0 || flowSetPoint > Scale)
            {
                reason = string.Format("{0} range is [0, {1}], can not flow {2}", DisplayName, Scale, flowSetPoint);
                return false;
            }
            else
            {
                if (time > 0)
                {
                    EV.PostInfoLog(Module, string.Format("Set {0} flow to {1} {2} in {3:F0} seconds", DisplayName, flowSetPoint, Unit, time / 1000));
                }
                else
                {
                    EV.PostInfoLog(Module, string.Format("Set {0} flow to {1} {2}", DisplayName, flowSetPoint, Unit));
                }
                Ramp(flowSetPoint, time);
                reason = string.Empty;
                return true;
            }
        }

        /// <summary>
        /// Ramps to the configured default setpoint over time milliseconds.
        /// </summary>
        public void Ramp(int time)
        {
            Ramp(DefaultSetPoint, time);
        }
        //end

        public void Ramp(double target, int time)
        {
            // Clamping here keeps unvalidated callers such as Terminate and StopRamp inside
            // 0..Scale.
            target = Math.Max(0, target);
            target = Math.Min(Scale, target);

            // Starting from measured feedback makes the first interpolated setpoint equal the
            // current flow rather than the last command.
            _rampInitValue = FeedBack;
            _rampTime = time;
            _rampTarget = target; 
            _rampTimer.Start(time);
        }

        /// <summary>
        /// Freezes at the currently commanded value by making it the target of an immediate ramp.
        /// </summary>
        public void StopRamp()
        {
            Ramp(SetPoint, 0);
        }

        void MonitorRamping()
        {
            if (!_rampTimer.IsIdle())
            {
                // A zero duration writes the target at once, which also keeps the division below
                // from running with a zero divisor.
                if (_rampTimer.IsTimeout() || _rampTime == 0)
                {
                    _rampTimer.Stop();
                    SetPoint = _rampTarget;
                }
                else
                {
                    // Linear interpolation: start 0, target 100, duration 5000 ms and 2000 ms
                    // elapsed give 0 + 100 * 2000 / 5000 = 40.
                    SetPoint = _rampInitValue + (_rampTarget - _rampInitValue) * _rampTimer.GetElapseTime() / _rampTime;
                }
            }
        }

        /// <summary>
        /// Sets the open output to isOpen and the close output to the opposite, skipping either if
        /// absent. The first failure is logged and returned with its reason, leaving any earlier
        /// write in place.
        /// </summary>
        public bool SetOpen(bool isOpen, out string reason)
        {
            reason = string.Empty;
            if (_doOpen != null)
            {
                if (!_doOpen.SetValue(isOpen, out reason, true))
                {
                    LOG.Write(reason);
                    return false;
                }
            }
            if (_doClose != null)
            {
                if (!_doClose.SetValue(!isOpen, out reason, true))
                {
                    LOG.Write(reason);
                    return false;
                }
            }

            return true;
        }

        //tolerance
        void MonitorTolerance()
        {
            // Both checkers are held in reset while alarms are disabled, while the setpoint is
            // below 0.010, while no delay timer is running, or until DelayTime seconds have passed
            // since SetParameters loaded a table.
            if (!EnableAlarm || SetPoint < 0.010 || _toleranceJudgmentDelayTimer.IsIdle() || _toleranceJudgmentDelayTimer.GetElapseTime() < _toleranceJudgmentDelayTime * 1000)
            {
                _toleranceCheckerWarning.RST = true;
                _toleranceCheckerAlarm.RST = true;
            }
            else
            {
                // A band is checked only when its range is nonzero and its time positive. The
                // range's sign is ignored, so setpoint 50 with range 2 or -2 gives 48..52.
                if ((_warningJudgmentRange != 0) && (_warningJudgmentTime > 0))
                {
                    _toleranceCheckerWarning.Monitor(FeedBack, SetPoint - Math.Abs(_warningJudgmentRange), SetPoint + Math.Abs(_warningJudgmentRange), _warningJudgmentTime);
                    if (_toleranceCheckerWarning.Trig)
                    {
                        //post alarm here
                        AlarmToleranceWarning.Set(string.Format("{0} flow out of range {1} {2} in {3:F0} seconds", Display, _warningJudgmentRange, Unit, _warningJudgmentTime));
                    }
                }

                if ((_alarmJudgmentRange != 0) && (_alarmJudgmentTime > 0))
                {
                    _toleranceCheckerAlarm.Monitor(FeedBack, SetPoint - Math.Abs(_alarmJudgmentRange), SetPoint + Math.Abs(_alarmJudgmentRange), _alarmJudgmentTime);
                    if (_toleranceCheckerAlarm.Trig)
                    {
                        //post alarm here
                        AlarmToleranceAlarm.Set(string.Format("{0} flow out of range {1} {2} in {3:F0} seconds", Display, _alarmJudgmentRange, Unit, _alarmJudgmentTime));
                    }
                }
            }
        }
    }
}
