/*
 * Drives a boat's vertical (Z) axis and rotary (R) axis through digital and analog IO accessors
 * that are resolved from an XML device node. The constructor binds every accessor, and Initialize
 * must run afterwards to publish live readings under Module.Name and to create the alarm items,
 * which stay null until then. Command methods write outputs only: they first clear the competing
 * move or rotation outputs and then raise the requested one, either as a pulse for one-shot
 * commands or latched for ongoing states. Position and rotation mode are not stored but derived on
 * each read from sensor inputs and from the latched outputs. Monitor, Reset and Terminate have
 * empty bodies.
 */
using System;
using System.Xml;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.Routine;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.Device.Bases;
using Torrozo.Core.RT.IOCore;
using MIDEVO.Framework.Common.Equipment;

namespace Torrozo.Core.RT.Device.Unit
{
    public class IoBoat : BaseDevice, IDevice
    {
        /// <summary>
        /// Of these values, BoatCurrentPosition only ever yields HomePosition, Position1,
        /// Position2, ProcessPosition or Unknown, and ZAxisMoveTo only drives outputs for
        /// HomePosition, Position1, Position2 and ProcessPosition.
        /// </summary>
        public enum BoatPosition
        {
            Unknown,
            HomePosition,
            Position1,
            Position2,
            Position3,
            ProcessPosition,
            CapPosition,
            None,
        }

        /// <summary>
        /// Home, Continuously, Interval and Stop each map to one R-axis mode output; None means
        /// "leave the current setting", both in RAxisRotate and in SetRAxisParam.
        /// </summary>
        public enum BoatRotationMode
        {
            None,
            Home,
            Continuously,
            Interval,
            Stop
        }

        /// <summary>
        /// CW and CCW select one of two direction outputs; Unknown leaves both outputs as they are.
        /// </summary>
        public enum BoatRotationDirection
        {
            Unknown,
            CW,
            CCW
        }

        /// <summary>
        /// Digital inputs: Z-axis position sensors, axis motion and home feedback, drive error and
        /// servo state, each bound in the constructor from the XML attribute of the same name
        /// without the underscore.
        /// </summary>
        DIAccessor _diHumanInterlockSensor;
        DIAccessor _diZAxisAtPosition1;
        DIAccessor _diZAxisAtPosition2;
        DIAccessor _diZAxisAtProcessPosition;
        DIAccessor _diZAxisAtHome;
        DIAccessor _diZAxisMoving;
        DIAccessor _diRAxisMoving;
        DIAccessor _diRAxisHomed;
        DIAccessor _diError;
        DIAccessor _diServoOn;

        /// <summary>
        /// Digital outputs: the Z-axis move targets, the R-axis mode and direction selects, and the
        /// stop, pause, error reset, servo and power commands.
        /// </summary>
        DOAccessor _doZAxisBreak;
        DOAccessor _doZAxisMoveToPosition1;
        DOAccessor _doZAxisMoveToPosition2;
        DOAccessor _doZAxisMoveToProcessPosition;
        DOAccessor _doZAxisMoveHomePosition;
        DOAccessor _doRAxisRotateContinuous;
        DOAccessor _doRAxisRotateInterval;
        DOAccessor _doRAxisRotateHome;
        DOAccessor _doRAxisRotateStop;
        DOAccessor _doZAxisStop;
        DOAccessor _doRAxisCW;
        DOAccessor _doRAxisCCW;
        DOAccessor _doELVPause;
        DOAccessor _doResetError;
        DOAccessor _doServoOn;
        DOAccessor _doPowerOn;

        /// <summary>
        /// Analog inputs are read only for publishing in Initialize; a null accessor is published
        /// as 0.
        /// </summary>
        AIAccessor _aiZAxisSpeed;
        AIAccessor _aiRAxisSpeed;
        AIAccessor _aiRAxisCurrentPos;
        AIAccessor _aiZAxisCurrentPos;
        AIAccessor _aiRAxisCurrentAngle;

        /// <summary>
        /// Analog outputs receive speeds and the interval angle as short values, truncated from the
        /// float arguments of the setters.
        /// </summary>
        AOAccessor _aoZAxisSpeed;
        AOAccessor _aoRAxisSpeed;
        AOAccessor _aoRAxisIntervalAngle;

        /// <summary>
        /// Each alarm property is filled by SubscribeAlarm in Initialize and stays null before that
        /// call.
        /// </summary>
        public AlarmEventItem BoatZAxisMoveFailedForInterlock { get; set; }
        public AlarmEventItem BoatZAxisUpLimit { get; set; }
        public AlarmEventItem BoatZAxisDownLimit { get; set; }
        public AlarmEventItem BoatHumanInterlock { get; set; }
        public AlarmEventItem BoatZAxisMoveFailedForAutoShutterNotOpen { get; set; }
        public AlarmEventItem BoatZAxisMoveFailedForAutoShutterNotDown { get; set; }
        public AlarmEventItem BoatZAxisMoveFailedForTiltStatus { get; set; }
        public AlarmEventItem BoatZAxisMoveFailedForHumanInterlock { get; set; }
        public AlarmEventItem BoatZAxisMoveFailedForWaferRobotArmExtend { get; set; }
        public AlarmEventItem BoatZAxisMoveTimeOut { get; set; }
        public AlarmEventItem BoatRAxisMoveTimeOut { get; set; }
        public AlarmEventItem BoatRAxisMoveFailedForInterlock { get; set; }
        public AlarmEventItem BoatZAxisHomeFailed { get; set; }
        public AlarmEventItem BoatZAxisHomeTimeout { get; set; }
        public AlarmEventItem BoatRAxisHomeFailed { get; set; }
        public AlarmEventItem BoatRAxisHomeTimeout { get; set; }

        RD_TRIG _upLimitTrig = new RD_TRIG();
        RD_TRIG _downLimitTrig = new RD_TRIG();
        RD_TRIG _humanInterlockTrig = new RD_TRIG();

        /// <summary>
        /// Module comes from the node when it has one, otherwise from the argument; Name, Display
        /// and DeviceID are read from the id, display and schematicId attributes. Each accessor is
        /// resolved from its attribute with ioModule passed along, and a signal that is not
        /// configured may leave its field null, which the null checks further down allow for.
        /// </summary>
        public IoBoat(string module, XmlElement node, string ioModule = "")
        {
            Module = string.IsNullOrEmpty(node.GetAttribute("module")) ? module : node.GetAttribute("module"); // 如果Device节点有Module属性,则使用节点定义的Module属性
            Name = node.GetAttribute("id");
            Display = node.GetAttribute("display");
            DeviceID = node.GetAttribute("schematicId");

            _diZAxisAtHome = ParseDiNode("diZAxisAtHome", node, ioModule);
            _diZAxisAtProcessPosition = ParseDiNode("diZAxisAtProcessPosition", node, ioModule);
            _diZAxisAtPosition2 = ParseDiNode("diZAxisAtPosition2", node, ioModule);
            _diZAxisAtPosition1 = ParseDiNode("diZAxisAtPosition1", node, ioModule);

            _diHumanInterlockSensor = ParseDiNode("diHumanInterlockSensor", node, ioModule);
            _diZAxisMoving = ParseDiNode("diZAxisMoving", node, ioModule);
            _diRAxisMoving = ParseDiNode("diRAxisMoving", node, ioModule);
            _diRAxisHomed = ParseDiNode("diRAxisHomed", node, ioModule);

            _diError = ParseDiNode("diError", node, ioModule);
            _diServoOn = ParseDiNode("diServoOn", node, ioModule);

            _doZAxisBreak = ParseDoNode("doZAxisBreak", node, ioModule);
            _doZAxisMoveToPosition1 = ParseDoNode("doZAxisMoveToPosition1", node, ioModule);
            _doZAxisMoveToPosition2 = ParseDoNode("doZAxisMoveToPosition2", node, ioModule);
            _doZAxisMoveToProcessPosition = ParseDoNode("doZAxisMoveToProcessPosition", node, ioModule);
            _doZAxisMoveHomePosition = ParseDoNode("doZAxisMoveHomePosition", node, ioModule);
            _doRAxisRotateContinuous = ParseDoNode("doRAxisRotateContinuous", node, ioModule);
            _doRAxisRotateInterval = ParseDoNode("doRAxisRotateInterval", node, ioModule);
            _doRAxisRotateHome = ParseDoNode("doRAxisRotateHome", node, ioModule);
            _doRAxisRotateStop = ParseDoNode("doRAxisRotateStop", node, ioModule);
            _doZAxisStop = ParseDoNode("doZAxisStop", node, ioModule);
            _doRAxisCW = ParseDoNode("doRAxisCW", node, ioModule);
            _doRAxisCCW = ParseDoNode("doRAxisCCW", node, ioModule);
            _doELVPause = ParseDoNode("doELVPause", node, ioModule);
            _doResetError = ParseDoNode("doResetError", node, ioModule);
            _doServoOn = ParseDoNode("doServoOn", node, ioModule);
            _doPowerOn = ParseDoNode("doPowerOn", node, ioModule);

            _aiZAxisSpeed = ParseAiNode("aiZAxisSpeed", node, ioModule);
            _aiRAxisSpeed = ParseAiNode("aiRAxisSpeed", node, ioModule);
            _aiRAxisCurrentPos = ParseAiNode("aiRAxisCurrentPos", node, ioModule);
            _aiZAxisCurrentPos = ParseAiNode("aiZAxisCurrentPos", node, ioModule);
            _aiRAxisCurrentAngle = ParseAiNode("aiRAxisCurrentAngle", node, ioModule);

            _aoZAxisSpeed = ParseAoNode("aoZAxisSpeed", node, ioModule);
            _aoRAxisSpeed = ParseAoNode("aoRAxisSpeed", node, ioModule);
            _aoRAxisIntervalAngle = ParseAoNode("aoRAxisIntervalAngle", node, ioModule);
        }

        /// <summary>
        /// These properties dereference their accessors directly, unlike the null-guarded readings
        /// in Initialize, so the matching signal must be configured before any of them is read.
        /// </summary>
        public bool IsZAxisMoving => _diZAxisMoving.Value;
        public bool IsRAxisRotating => _diRAxisMoving.Value;
        public bool IsRAxisAtHome => _diRAxisHomed.Value;
        public bool IsError => _diError.Value;
        public bool IsServoOn => _diServoOn.Value;
        /// <summary>
        /// Reads back the commanded pause output set by SetPauseResume, not a sensor, so it shows
        /// what was requested rather than what the drive reports.
        /// </summary>
        public bool IsPause => _doELVPause.Value;

        /// <summary>
        /// Derives the Z position from the four position sensors. A named position is returned only
        /// when exactly its own sensor is on and the other three are off; if any of the four
        /// accessors is missing, none or several sensors are on, the result is Unknown.
        /// </summary>
        public BoatPosition BoatCurrentPosition
        {
            get
            {
                if (_diZAxisAtHome != null &&
                    _diZAxisAtPosition1 != null &&
                    _diZAxisAtPosition2 != null &&
                    _diZAxisAtProcessPosition != null)
                {
                    // Example: home on and Position1 on at the same time, as can happen while
                    // passing between two stations, matches none of the four patterns and falls
                    // through to Unknown.
                    if (_diZAxisAtHome.Value &&
                        !_diZAxisAtPosition1.Value &&
                        !_diZAxisAtPosition2.Value &&
                        !_diZAxisAtProcessPosition.Value)
                        return BoatPosition.HomePosition;

                    if (!_diZAxisAtHome.Value &&
                        _diZAxisAtPosition1.Value &&
                        !_diZAxisAtPosition2.Value &&
                        !_diZAxisAtProcessPosition.Value)
                        return BoatPosition.Position1;

                    if (!_diZAxisAtHome.Value &&
                        !_diZAxisAtPosition1.Value &&
                        _diZAxisAtPosition2.Value &&
                        !_diZAxisAtProcessPosition.Value)
                        return BoatPosition.Position2;

                    if (!_diZAxisAtHome.Value &&
                        !_diZAxisAtPosition1.Value &&
                        !_diZAxisAtPosition2.Value &&
                        _diZAxisAtProcessPosition.Value)
                        return BoatPosition.ProcessPosition;
                }

                return BoatPosition.Unknown;
            }
        }

        /// <summary>
        /// Checked in priority order: R-axis homed feedback first, then the latched continuous
        /// output, then the latched interval output. With homed on and the continuous output still
        /// latched, the result is Home. If none of them is on, or all their accessors are missing,
        /// the result is Stop.
        /// </summary>
        public BoatRotationMode BoatCurrentRotationMode
        {
            get
            {
                if (_diRAxisHomed != null && _diRAxisHomed.Value == true)
                    return BoatRotationMode.Home;
                // Continuous and interval are read from the outputs this class latches in
                // RAxisRotate, so they report the commanded mode, not feedback from the drive.
                if (_doRAxisRotateContinuous != null && _doRAxisRotateContinuous.Value == true)
                    return BoatRotationMode.Continuously;
                if (_doRAxisRotateInterval != null && _doRAxisRotateInterval.Value == true)
                    return BoatRotationMode.Interval;

                return BoatRotationMode.Stop;
            }
        }

        /// <summary>
        /// Values are published under Module.Name. Missing accessors are reported as false or 0
        /// instead of throwing, so an unconfigured signal reads the same as an inactive one.
        /// </summary>
        public bool Initialize()
        {
            // Each getter is evaluated when DATA reads the value, so subscribers always see the
            // current sensor or output state instead of a copy taken at initialization.
            DATA.Subscribe($"{Module}.{Name}", "BoatPosition", () => BoatCurrentPosition.ToString());
            DATA.Subscribe($"{Module}.{Name}", "BoatCurrentRotationMode", () => BoatCurrentRotationMode.ToString());
            DATA.Subscribe($"{Module}.{Name}", "IsBoatRotating", () => _diRAxisMoving == null ? false : _diRAxisMoving.Value == true);
            DATA.Subscribe($"{Module}.{Name}", "BoatZAxisSpeed", () => _aiZAxisSpeed == null ? 0 : _aiZAxisSpeed.Value);
            DATA.Subscribe($"{Module}.{Name}", "BoatRAxisSpeed", () => _aiRAxisSpeed == null ? 0 : _aiRAxisSpeed.Value);
            DATA.Subscribe($"{Module}.{Name}", "BoatRAxisAngle", () => _aiRAxisCurrentAngle == null ? 0 : _aiRAxisCurrentAngle.Value);
            DATA.Subscribe($"{Module}.{Name}", "BoatZCurrentPosition", () => _aiZAxisCurrentPos == null ? 0 : _aiZAxisCurrentPos.Value);

            // The alarm items share one text pattern, built as Name plus the alarm key; the four
            // homing alarms below use EventAction.ResetModules, while the move, limit and
            // interlock alarms use EventAction.None.
            BoatZAxisMoveFailedForInterlock = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatZAxisMoveFailedForInterlock",
                Description = $"{Name} boat z axis move failed for interlock ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () => true);

            BoatZAxisUpLimit = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatZAxisUpLimit",
                Description = $"{Name} boat z axis up limit ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () =>
            {
                return true;
            });

            BoatZAxisDownLimit = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatZAxisDownLimit",
                Description = $"{Name} boat z axis down limit ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () =>
            {
                return true;
            });

            BoatHumanInterlock = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatHumanInterlock",
                Description = $"{Name} boat human interlock ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () =>
            {
                return true;
            });

            BoatZAxisMoveFailedForAutoShutterNotOpen = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatZAxisMoveFailedForAutoShutterNotOpen",
                Description = $"{Name} boat z axis move failed for auto shutter not open ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () => true);

            BoatZAxisMoveFailedForAutoShutterNotDown = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatZAxisMoveFailedForAutoShutterNotDown",
                Description = $"{Name} boat z axis move failed for auto shutter not down ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () => true);

            BoatZAxisMoveFailedForTiltStatus = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatZAxisMoveFailedForTiltStatus",
                Description = $"{Name} boat z axis move failed for tilt status ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () => true);

            BoatZAxisMoveFailedForHumanInterlock = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatZAxisMoveFailedForHumanInterlock",
                Description = $"{Name} boat z axis move failed for human interlock ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () => true);

            BoatZAxisMoveFailedForWaferRobotArmExtend = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatZAxisMoveFailedForWaferRobotArmExtend",
                Description = $"{Name} boat z axis move failed for wafer robot arm extend ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () => true);

            BoatZAxisMoveTimeOut = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatZAxisMoveTimeOut",
                Description = $"{Name} boat z axis move timeout ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () => true);

            BoatRAxisMoveTimeOut = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatRAxisMoveTimeOut",
                Description = $"{Name} boat r axis move timeout ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () => true);

            BoatRAxisMoveFailedForInterlock = SubscribeAlarm(new AlarmEventItem
            {
                EventEnum = $"{Name}.BoatRAxisMoveFailedForInterlock",
                Description = $"{Name} boat r axis move failed for interlock ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.None,
                Category = "BoatAlarm"
            }, () => true);

            // The homing failure and timeout alarms differ from the move alarms above only in
            // their action, ResetModules.
            BoatZAxisHomeFailed = SubscribeAlarm(new AlarmEventItem()
            {
                EventEnum = $"{Name}.BoatZAxisHomeFailed",
                Description = $"{Name} boat Z Axis home failed ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.ResetModules,
                Category = "BoatAlarm"
            }, () => true);

            BoatZAxisHomeTimeout = SubscribeAlarm(new AlarmEventItem()
            {
                EventEnum = $"{Name}.BoatZAxisHomeTimeout",
                Description = $"{Name} boat Z Axis home timeout ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.ResetModules,
                Category = "BoatAlarm"
            }, () => true);

            BoatRAxisHomeFailed = SubscribeAlarm(new AlarmEventItem()
            {
                EventEnum = $"{Name}.BoatRAxisHomeFailed",
                Description = $"{Name} boat R Axis home failed ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.ResetModules,
                Category = "BoatAlarm"
            }, () => true);

            BoatRAxisHomeTimeout = SubscribeAlarm(new AlarmEventItem()
            {
                EventEnum = $"{Name}.BoatRAxisHomeTimeout",
                Description = $"{Name} boat R Axis home timeout ",
                Solution = "No information available. Press[Clear] to delete alarm message.",
                Explaination = "No information available.",
                AutoRecovery = false,
                Level = EventLevel.Major,
                Action = EventAction.ResetModules,
                Category = "BoatAlarm"
            }, () => true);

            return true;
        }

        public void Monitor()
        { }
        public void Reset()
        { }
        public void Terminate()
        { }
        /// <summary>
        /// Enum.Parse is case-sensitive and throws ArgumentException for an unknown name, so an
        /// invalid mode string never reaches the output switch; a numeric string is parsed as the
        /// enum value it stands for.
        /// </summary>
        public bool RAxisRotate(string mode, out string reason)
        {
            return RAxisRotate((BoatRotationMode)Enum.Parse(typeof(BoatRotationMode), mode), out reason);
        }

        /// <summary>
        /// Each branch first clears the other mode outputs and only then raises the target one, so
        /// that two mode selects are not on together. Home and Stop are one-shot commands sent with
        /// SetPulseValue, while Continuously and Interval stay latched until another mode clears
        /// them. The method returns true with an empty reason in every branch.
        /// </summary>
        public bool RAxisRotate(BoatRotationMode mode, out string reason)
        {
            reason = string.Empty;
            switch (mode)
            {
                // None touches no output, so whatever mode is active keeps running.
                case BoatRotationMode.None:
                    return true;

                case BoatRotationMode.Home:
                    _doRAxisRotateStop.SetValue(false, out _);
                    _doRAxisRotateInterval.SetValue(false, out _);
                    _doRAxisRotateContinuous.SetValue(false, out _);
                    // Same sequence as SetRAxisHome.
                    _doRAxisRotateHome.SetPulseValue(true, 1000, false);

                    break;

                case BoatRotationMode.Continuously:
                    _doRAxisRotateStop.SetValue(false, out _);
                    _doRAxisRotateHome.SetValue(false, out _);
                    _doRAxisRotateInterval.SetValue(false, out _);
                    _doRAxisRotateContinuous.SetValue(true, out _);

                    break;

                case BoatRotationMode.Interval:
                    _doRAxisRotateStop.SetValue(false, out _);
                    _doRAxisRotateHome.SetValue(false, out _);
                    _doRAxisRotateContinuous.SetValue(false, out _);
                    _doRAxisRotateInterval.SetValue(true, out _);

                    break;
                // Stop clears the three other mode outputs, so BoatCurrentRotationMode reads Stop
                // afterwards unless the homed input is on.
                case BoatRotationMode.Stop:
                    _doRAxisRotateHome.SetValue(false, out _);
                    _doRAxisRotateInterval.SetValue(false, out _);
                    _doRAxisRotateContinuous.SetValue(false, out _);
                    _doRAxisRotateStop.SetPulseValue(true, 1000, false);

                    break;
            }

            return true;
        }

        /// <summary>
        /// Parsing follows the same Enum.Parse rules as the string overload of RAxisRotate.
        /// </summary>
        public bool ZAxisMoveTo(string position, out string reason)
        {
            return ZAxisMoveTo((BoatPosition)Enum.Parse(typeof(BoatPosition), position), out reason);
        }
        /// <summary>
        /// Only Unknown is refused. For the four stations that have an output, the stop output and
        /// the other three move outputs are cleared before the target one is pulsed. Position3,
        /// CapPosition and None match no case and return true without writing any output.
        /// </summary>
        public bool ZAxisMoveTo(BoatPosition position, out string reason)
        {
            reason = string.Empty;
            switch (position)
            {
                case BoatPosition.Unknown:
                    reason = "invalid position";
                    return false;

                case BoatPosition.HomePosition:
                    _doZAxisStop.SetValue(false, out _);
                    _doZAxisMoveToPosition1.SetValue(false, out _);
                    _doZAxisMoveToPosition2.SetValue(false, out _);
                    _doZAxisMoveToProcessPosition.SetValue(false, out _);
                    // Home is pulsed like the other targets rather than latched, so the output is
                    // handled by SetPulseValue with the arguments true, 1000 and false.
                    _doZAxisMoveHomePosition.SetPulseValue(true, 1000, false);

                    break;

                case BoatPosition.Position1:
                    _doZAxisStop.SetValue(false, out _);
                    _doZAxisMoveHomePosition.SetValue(false, out _);
                    _doZAxisMoveToPosition2.SetValue(false, out _);
                    _doZAxisMoveToProcessPosition.SetValue(false, out _);
                    _doZAxisMoveToPosition1.SetPulseValue(true, 1000, false);

                    break;

                case BoatPosition.Position2:
                    _doZAxisStop.SetValue(false, out _);
                    _doZAxisMoveHomePosition.SetValue(false, out _);
                    _doZAxisMoveToPosition1.SetValue(false, out _);
                    _doZAxisMoveToProcessPosition.SetValue(false, out _);
                    _doZAxisMoveToPosition2.SetPulseValue(true, 1000, false);

                    break;

                case BoatPosition.ProcessPosition:
                    _doZAxisStop.SetValue(false, out _);
                    _doZAxisMoveHomePosition.SetValue(false, out _);
                    _doZAxisMoveToPosition1.SetValue(false, out _);
                    _doZAxisMoveToPosition2.SetValue(false, out _);
                    _doZAxisMoveToProcessPosition.SetPulseValue(true, 1000, false);

                    break;
            }

            return true;
        }

        /// <summary>
        /// Clears all four Z move outputs without raising the stop output, unlike SetZAxisStop.
        /// </summary>
        public void ZAxisMoveReset()
        {
            _doZAxisMoveHomePosition.SetValue(false, out _);
            _doZAxisMoveToPosition1.SetValue(false, out _);
            _doZAxisMoveToPosition2.SetValue(false, out _);
            _doZAxisMoveToProcessPosition.SetValue(false, out _);
        }

        /// <summary>
        /// Writes the same outputs in the same order as RAxisRotate with BoatRotationMode.Home:
        /// stop, interval and continuous are cleared, then home is pulsed. It always returns true
        /// with an empty reason.
        /// </summary>
        public bool SetRAxisHome(out string reason)
        {
            reason = string.Empty;
            _doRAxisRotateStop.SetValue(false, out _);
            _doRAxisRotateInterval.SetValue(false, out _);
            _doRAxisRotateContinuous.SetValue(false, out _);
            _doRAxisRotateHome.SetPulseValue(true, 1000, false);
            return true;
        }

        /// <summary>
        /// The cast truncates toward zero, for example 12.7 becomes 12 and -3.9 becomes -3; the
        /// value range is that of short.
        /// </summary>
        public void SetZAxisSpeed(float speed)
        {
            _aoZAxisSpeed.Value = (short)speed;
        }

        public void SetRAxisSpeed(float speed)
        {
            _aoRAxisSpeed.Value = (short)speed;
        }

        /// <summary>
        /// The interval angle goes through the same short truncation, so 45.9 is written as 45.
        /// </summary>
        public void SetRAxisIntervalPosition(float position)
        {
            _aoRAxisIntervalAngle.Value = (short)position;
        }

        /// <summary>
        /// An unknown direction name makes Enum.Parse throw before any output is written.
        /// </summary>
        public bool SetRAxisDirection(string direction, out string reason)
        {
            return SetRAxisDirection((BoatRotationDirection)Enum.Parse(typeof(BoatRotationDirection), direction), out reason);
        }

        /// <summary>
        /// CW and CCW outputs are mutually exclusive: the opposite one is cleared first. The reason
        /// out parameter is overwritten by the second SetValue, so only the result of that later
        /// write comes back, and the method returns true regardless of what either write reports.
        /// </summary>
        public bool SetRAxisDirection(BoatRotationDirection direction, out string reason)
        {
            reason = string.Empty;
            switch (direction)
            {
                case BoatRotationDirection.Unknown:
                    return true;
                case BoatRotationDirection.CW:
                    _doRAxisCCW.SetValue(false, out reason);
                    _doRAxisCW.SetValue(true, out reason);
                    break;
                case BoatRotationDirection.CCW:
                    _doRAxisCW.SetValue(false, out reason);
                    _doRAxisCCW.SetValue(true, out reason);
                    break;
            }

            return true;
        }

        /// <summary>
        /// After the mode check, speed is written first, then direction, then mode, so the axis
        /// starts in its new mode with the new speed and direction already set. The mode string is
        /// parsed before anything is written, but the direction string is parsed later, so an
        /// invalid direction throws after the speed has already changed. The final reason comes
        /// from RAxisRotate, which always sets it to empty, so any reason from the direction writes
        /// is replaced. Example: (5.8, "Continuously", "CW") writes 5 to the speed output, switches
        /// CCW off and CW on, and latches the continuous output.
        /// </summary>
        public bool SetRAxisParam(float speed, string mode, string direction, out string reason)
        {
            reason = string.Empty;
            var runMode = (BoatRotationMode)Enum.Parse(typeof(BoatRotationMode), mode);
            if (runMode == BoatRotationMode.None)
                return true; // no change for current setting

            _aoRAxisSpeed.Value = (short)speed;
            SetRAxisDirection(direction, out reason);
            RAxisRotate(runMode, out reason);
            return true;
        }

        /// <summary>
        /// The four move outputs are cleared before stop is pulsed, so no move target is still
        /// latched while the stop command is sent.
        /// </summary>
        public void SetZAxisStop()
        {
            _doZAxisMoveToPosition1.SetValue(false, out _);
            _doZAxisMoveToPosition2.SetValue(false, out _);
            _doZAxisMoveToProcessPosition.SetValue(false, out _);
            _doZAxisMoveHomePosition.SetValue(false, out _);
            _doZAxisStop.SetPulseValue(true, 1000, false);
        }

        /// <summary>
        /// Writes the same outputs in the same order as RAxisRotate with BoatRotationMode.Stop.
        /// </summary>
        public void SetRAxisStop()
        {
            _doRAxisRotateHome.SetValue(false, out _);
            _doRAxisRotateInterval.SetValue(false, out _);
            _doRAxisRotateContinuous.SetValue(false, out _);
            _doRAxisRotateStop.SetPulseValue(true, 1000, false);
        }

        /// <summary>
        /// Only the error reset output is pulsed; no move, mode or servo output is changed, and
        /// IsError still reads whatever the drive reports.
        /// </summary>
        public void SetReset()
        {
            _doResetError.SetPulseValue(true, 1000, false);
        }

        /// <summary>
        /// Servo and power are both latched on together; nothing in this class switches them off
        /// again.
        /// </summary>
        public void SetServoOn()
        {
            _doServoOn.SetValue(true, out _);
            _doPowerOn.SetValue(true, out _);
        }

        /// <summary>
        /// The pause output stays latched at the given value until the next call, and IsPause reads
        /// it back.
        /// </summary>
        public void SetPauseResume(bool isPause)
        {
            _doELVPause.SetValue(isPause, out _);
        }
    }
}
