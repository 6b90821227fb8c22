/*
 * Drives a load-port unit through a line-based text protocol and through digital I/O points. The
 * constructor reads its identity and I/O points from the XML node, chooses the cassette sensor
 * from the System.InchType setting, and publishes status values and a SwitchMode operation. Host
 * commands are queued as "HCS <command>\r\n" lines. Once the unit is installed, a 1-second job
 * queues the state query "FSR FC=0" while connected and IsDone is set. OnReceived parses replies:
 * HCA and FSD set IsDone, AERS events set the per-action done flags and the mode, ARS posts
 * alarms, and the mapping event rebuilds the wafer records. Load, Unload and lock/unlock act
 * through digital outputs and clear their done flag first, so only the AERS event that follows can
 * set it.
 */
using Torrozo.Core.Common;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.DBCore;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.SubstrateTrackings;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.SMIFs.Fortrend
{
    public class FortrendSMIF : SMIFBase
    {
        private PeriodicJob _monitorJob;

        public FortrendSMIF(string module, XmlElement node, string ioModule = "")
        {
            // A non-empty "module" attribute on the node overrides the module argument; for
            // example, argument "SMIFA" with an empty attribute keeps "SMIFA".
            var moduleAttribute = node.GetAttribute("module");
            Module = string.IsNullOrEmpty(moduleAttribute) ? module : moduleAttribute;
            Name = node.GetAttribute("id");
            Display = node.GetAttribute("display");
            DeviceID = node.GetAttribute("schematicId");
            _diReady = ParseDiNode("diReady", node, ioModule);
            _diPodInPlace = ParseDiNode("diPodInPlace", node, ioModule);
            _diAlarm = ParseDiNode("diAlarm", node, ioModule);
            DoUnloadEnable = ParseDoNode("doUnloadEnable", node, ioModule);
            DoStartRun = ParseDoNode("doStartRun", node, ioModule);
            // DoPortLock is read from the node attribute named doPodLock.
            DoPortLock = ParseDoNode("doPodLock", node, ioModule);
            DoLoadEnable = ParseDoNode("doLoadEnable", node, ioModule);
            DoHomeEnable = ParseDoNode("doHomeEnable", node, ioModule);
            // Only the exact text "Inch6" selects the diCassette6 point; any other value,
            // including an empty one, selects diCassette8.
            if(SC.GetStringValue("System.InchType")== "Inch6")
            {
                _diCassetteExist = ParseDiNode("diCassette6", node, ioModule);
            }
            else
            {
                _diCassetteExist = ParseDiNode("diCassette8", node, ioModule);
            }
            // Both subscriptions build their keys from Module, so they must run after Module is
            // assigned above.
            DataSubscribe();
            OpSubscribe();
        }

        public override bool Initialize()
        {
            base.Initialize();
            if (IsInstalled)
            {
                // The monitor job is created only for an installed unit, with a 1000 ms period,
                // and it calls OnMonitor.
                _monitorJob = new PeriodicJob(1000, OnMonitor, Module + "Monitior", true, true);
            }
            return true;
        }

        private void DataSubscribe()
        {
            // Keys take the form "<Module>.Mode", and so on; each lambda reads the property when
            // it is queried, so the published value is always the current one.
            DATA.Subscribe($"{Module}.Mode", () => Mode);
            DATA.Subscribe($"{Module}.IsSMIFReady", () => IsSMIFReady);
            DATA.Subscribe($"{Module}.IsSMIFAlarm", () => IsSMIFAlarm);
            DATA.Subscribe($"{Module}.IsHomed", () => IsHomed);
            DATA.Subscribe($"{Module}.IsPodPresent", () => IsPodPresent);
            DATA.Subscribe($"{Module}.PortStatus", () => PortStatus);
        }

        private void OpSubscribe()
        {
            OP.Subscribe($"{Module}.SwitchMode", InvokeSwitchMode);
        }

        public override void OnReceived(string receiveMsg)
        {
            // Replace removes every occurrence of Delimiter, not just the trailing one.
            var message = receiveMsg.Replace(Delimiter, "");
            // FSD status replies come back from the one-second poll, so they are kept out of the
            // info log.
            if (!message.StartsWith("FSD"))
                EV.PostInfoLog(Module, "Receive " + message);

            // Any HCA acknowledgment ends the pending command by setting IsDone, rejections
            // included; "OK" and unknown texts post nothing.
            if (message.StartsWith("HCA"))
            {
                var ack = message.Replace("HCA ", "");
                switch (ack)
                {
                    case "OK":
                        break;
                    case "DENIED":
                        EV.PostAlarmLog(Module, "Command rejected not recognized or invalid parameter.");
                        break;
                    case "BUSY":
                        EV.PostAlarmLog(Module, "Command rejected, PLUS is busy.");
                        break;
                    case "CANNOT_PERFORM":
                        EV.PostAlarmLog(Module, "Command rejected, PLUS not in the proper state to perform the The Host command. PLUS is busy, PLUS in alarm status or prepositioning requirements not met.");
                        break;
                    case "NO_POD":
                        EV.PostAlarmLog(Module, "Command rejected, no pod has been placed on PLUS port plate.");
                        break;
                    case "NOT_READY":
                        EV.PostAlarmLog(Module, "Command rejected, all host ready conditions or interlocks have not been satisfied.");
                        break;
                }
                IsDone = true;
            }
            else if (message.StartsWith("AERS"))
            {
                // Events are matched by exact text, except the mapping event, which is matched
                // with Contains.
                var evt = message.Replace("AERS ", "");
                if (evt == "REACH_HOME")
                {
                    IsHomeDone = true;
                }
                else if (evt == "CMPL_LOAD")
                {
                    IsLoadDone = true;
                }
                else if (evt == "CMPL_UNLOAD")
                {
                    IsUnloadDone = true;
                }
                else if (evt == "CMPL_LOCK")
                {
                    IsLockDone = true;
                }
                else if (evt == "CMPL_UNLOCK")
                {
                    IsUnLockDone = true;
                }
                else if (evt == "AUTO_MODE")
                {
                    Mode = "AUTO";
                    IsSwitchDone = true;
                }
                else if (evt == "MANUAL_MODE")
                {
                    Mode = "MANUAL";
                    IsSwitchDone = true;
                }
                else if (evt.Contains("WAFER_MAPPING_EVT"))
                {
                    // Each character of the map is one slot, starting at slot 0. A digit first
                    // deletes the slot; then 0 creates Unknown, 1 Normal, 4 Crossed, and 2 or any
                    // other digit leaves it empty. A non-digit leaves the slot untouched. For
                    // example, "1204" gives slot 0 Normal, slot 1 empty, slot 2 Unknown and slot 3
                    // Crossed.
                    var mapping = evt.Replace("WAFER_MAPPING_EVT ", "");
                    // Any module other than "SMIFA" records its wafers under SMIFB.
                    var moduleName = Module == "SMIFA" ? ModuleName.SMIFA : ModuleName.SMIFB;
                    for (var slot = 0; slot < mapping.Length; slot++)
                    {
                        if (int.TryParse(mapping[slot].ToString(), out var slotState))
                        {
                            Singleton<WaferManager>.Instance.DeleteWafer(moduleName, slot, 1);
                            switch (slotState)
                            {
                                case 0:
                                    Singleton<WaferManager>.Instance.CreateWafer(moduleName, slot, WaferStatus.Unknown);
                                    break;
                                case 1:
                                    Singleton<WaferManager>.Instance.CreateWafer(moduleName, slot, WaferStatus.Normal);
                                    break;
                                case 2:
                                    Singleton<WaferManager>.Instance.DeleteWafer(moduleName, slot, 1);
                                    break;
                                case 4:
                                    Singleton<WaferManager>.Instance.CreateWafer(moduleName, slot, WaferStatus.Crossed);
                                    break;
                            }
                        }
                    }
                }
            }
            else if (message.StartsWith("ARS"))
            {
                var alarm = message.Replace("ARS ", "");
                // The alarm is a code and a message separated by the first space (a code alone has
                // no message).
                var index = alarm.IndexOf(' ');
                // For example, "E12 Door open" gives code "E12" and text "Door open", while "E12"
                // alone gives an empty text.
                var alarmCode = index < 0 ? alarm : alarm.Substring(0, index);
                var alarmText = index < 0 ? "" : alarm.Substring(index + 1);
                EV.PostAlarmLog(Module, $"{Module} Alarm,Alarm Code is {alarmCode},Alarm Text: {alarmText}");
            }
            else if (message.StartsWith("FSD"))
            {
                // Any FSD reply ends the pending query, even when its status is not zero.
                IsDone = true;
                var status = message.Replace("FSD", "");
                // Items are parsed only when the first character after "FSD" is 0. For example,
                // "FSD0 MODE=AUTO HOME=true PRTST=UNLOAD" sets Mode "AUTO", IsHomed true and
                // PortStatus "UNLOAD". Items that match none of the three prefixes are ignored.
                if (status.Length > 0 && int.TryParse(status.Substring(0, 1), out var statusCode) && statusCode == 0)
                {
                    List<string> items = message.Replace("FSD0 ", "").Split(' ').ToList();
                    foreach (var item in items)
                    {
                        if (item.StartsWith("MODE"))
                        {
                            Mode = item.Replace("MODE=", "");
                        }
                        else if (item.StartsWith("HOME"))
                        {
                            // bool.TryParse accepts only true/false text in any case; a value such
                            // as "1" leaves IsHomed unchanged.
                            if (bool.TryParse(item.Replace("HOME=", ""), out var homed))
                            {
                                IsHomed = homed;
                            }
                        }
                        else if (item.StartsWith("PRTST"))
                        {
                            PortStatus = item.Replace("PRTST=", "");
                        }
                    }
                }
            }
        }

        public override void Reset()
        {
            // When the unit is not ready, the queued commands are dropped and IsDone is set before
            // RESET is queued; base.Reset runs in both cases.
            if (!IsSMIFReady)
            {
                ClearCmdQueue();
                IsDone = true;
                SMIFReset();
            }
            base.Reset();
        }

        public void SMIFReset()
        {
            RemoteCommand("RESET");
        }

        public void Home()
        {
            // The flag is cleared before the command is sent, so a caller waiting on IsHomeDone
            // only sees a REACH_HOME event that arrives after this call.
            IsHomeDone = false;
            RemoteCommand("HOME");
        }

        private bool InvokeSwitchMode(string arg1, object[] arg2)
        {
            // Only the first argument is used, through ToString.
            SwitchMode(arg2[0].ToString());
            return true;
        }

        public void SwitchMode(string mode)
        {
            IsSwitchDone = false;
            // The mode text is sent as the command word itself, so SwitchMode("X") queues "HCS
            // X\r\n". IsSwitchDone is set later by the AUTO_MODE or MANUAL_MODE event.
            RemoteCommand(mode);
        }

        public void PortLock()
        {
            IsLockDone = false;
            // The lock is a digital output rather than a protocol command. If the write fails,
            // only a warning is posted and IsLockDone stays false until a CMPL_LOCK event arrives.
            if (!DoPortLock.SetValue(true, out var reason))
            {
                EV.PostWarningLog(Module, reason);
            }
        }

        public void PortUnLock()
        {
            IsUnLockDone = false;
            if (!DoPortLock.SetValue(false, out var reason))
            {
                EV.PostWarningLog(Module, reason);
            }
        }

        /// <summary>
        /// Load requires a homed unit with no cassette sensed, and Unload requires the opposite.
        /// Both raise DoStartRun and differ only in which done flag they clear.
        /// </summary>
        public void Load()
        {
            if (!IsHomed)
            {
                EV.PostAlarmLog(Module, "SMIF has not home!");
                return;
            }
            if (_diCassetteExist.Value)
            {
                EV.PostAlarmLog(Module, "Cassette Exist,can not Load!");
                return;
            }
            IsLoadDone = false;
            if (!DoStartRun.SetValue(true, out var reason))
            {
                EV.PostWarningLog(Module, reason);
            }
        }

        public void Unload()
        {
            if (!IsHomed)
            {
                EV.PostAlarmLog(Module, "SMIF has not home!");
                return;
            }
            if (!_diCassetteExist.Value)
            {
                EV.PostAlarmLog(Module, "Cassette not Exist,can not Unload!");
                return;
            }
            IsUnloadDone = false;
            if (!DoStartRun.SetValue(true, out var reason))
            {
                EV.PostWarningLog(Module, reason);
            }
        }

        /// <summary>
        /// Lowers the DoStartRun output that Load and Unload raise; those two methods never lower
        /// it themselves.
        /// </summary>
        public void CloseDoStart()
        {
            if (!DoStartRun.SetValue(false, out var reason))
            {
                EV.PostWarningLog(Module, reason);
            }
        }

        public void QueryState(int code)
        {
            // For example, code 0 queues "FSR FC=0\r\n". Unlike RemoteCommand, this adds no HCS
            // prefix and does no connection check.
            AddActionToQueue($"FSR FC={code}\r\n");
        }

        private bool OnMonitor()
        {
            // A query is queued only while connected and IsDone is set; HCA and FSD replies set
            // IsDone.
            if (IsConnected && IsDone)
                QueryState(0);
            return true;
        }

        public void Abort()
        {
            // Sends nothing to the unit and leaves the digital outputs as they are.
            ClearCmdQueue();
            IsDone = true;
        }

        public void RemoteCommand(string command, string param = "")
        {
            // While disconnected, the command is dropped without queuing or logging anything.
            if (!IsConnected)
                return;

            // For example, "HOME" becomes "HCS HOME\r\n", and with param "1" it becomes "HCS HOME
            // 1\r\n".
            var cmd = "HCS " + command;
            if (!string.IsNullOrEmpty(param))
            {
                cmd = cmd + " " + param;
            }
            cmd += "\r\n";
            AddActionToQueue(cmd);
        }
    }
}
