// Stand-in for FabConnect.SecsGemInterface.Application.GEMController of the FabConnect SECS/GEM
// driver: the GEM layer over the equipment controller. It keeps the control state (offline,
// online local, online remote), the event and alarm tables, answers the GEM messages the driver
// handles itself (S1F1, S1F13, S1F15, S1F17, S2F37), raises the remote-command events for
// S2F41/S2F49 and PrimaryMessageIn for every other host message.
using System;
using System.Collections;
using System.Linq;
using FabConnect.SecsGemInterface.Common;
using FabConnect.SecsGemInterface.GemModel;

namespace FabConnect.SecsGemInterface.Application
{
    public class GEMController : EquipmentController
    {
        private ControlState _controlState = ControlState.Offline;
        private ControlState _remoteSwitch = ControlState.Local;

        public event SECsEventHandler ControlStateChanged;
        public event SECsPrimaryInEventHandler PrimaryMessageIn;
        public event Func<SECsTransaction, bool> RemoteCommandS2F41In;
        public event Func<SECsTransaction, bool> RemoteCommandS2F49In;

        public ControlState ControlState
        {
            get { return _controlState; }
        }

        /// <summary>
        /// The online substate (Local or Remote) that going online enters.
        /// </summary>
        public ControlState ControlRemoteSwitch
        {
            get { return _remoteSwitch; }
        }

        public SpoolingState SpoolingState
        {
            get { return SpoolingState.Inactive; }
        }

        /// <summary>
        /// The equipment starts in the model's control state.
        /// </summary>
        public override void Initialize(string modelFile, string logDir)
        {
            base.Initialize(modelFile, logDir);
            var state = (ControlState)Enum.Parse(typeof(ControlState), EquipmentModel.controlState);
            if (state != ControlState.Offline)
                _remoteSwitch = state;
            _controlState = state;
        }

        public void SetOnline()
        {
            ChangeControlState(_remoteSwitch);
        }

        public void SetOffline()
        {
            ChangeControlState(ControlState.Offline);
        }

        public void SetLocal()
        {
            _remoteSwitch = ControlState.Local;
            if (_controlState != ControlState.Offline)
                ChangeControlState(ControlState.Local);
        }

        public void SetRemote()
        {
            _remoteSwitch = ControlState.Remote;
            if (_controlState != ControlState.Offline)
                ChangeControlState(ControlState.Remote);
        }

        /// <summary>
        /// Clock and ControlState (1 offline, 4 online local, 5 online remote) are kept by the GEM
        /// layer itself.
        /// </summary>
        public override string GetAttribute(string name, AttributeType type)
        {
            if (type == AttributeType.SV && name == "Clock")
                return DateTime.Now.ToString(EquipmentModel.Clock.timeFormat == Common.ToolModel.TimeFormatType.Format14 ? "yyyyMMddHHmmss" : "yyMMddHHmmss");
            if (type == AttributeType.SV && name == "ControlState")
                return _controlState == ControlState.Offline ? "1" : _controlState == ControlState.Local ? "4" : "5";
            return base.GetAttribute(name, type);
        }

        public ArrayList GetAllEnabledEvents()
        {
            lock (_locker)
                return new ArrayList(EquipmentModel.Events.Where(e => e.enabled).Select(e => e.logicalName).ToList());
        }

        public ArrayList GetAllEnabledAlarms()
        {
            lock (_locker)
                return new ArrayList(EquipmentModel.Alarms.Where(a => a.enabled).Select(a => a.logicalName).ToList());
        }

        public bool IsAlarmSet(string alarmName)
        {
            var alarm = EquipmentModel.Alarms.FirstOrDefault(a => a.logicalName == alarmName);
            return alarm != null && alarm.set;
        }

        /// <summary>
        /// Sets the alarm and reports it (S5F1, ALCD 128).
        /// </summary>
        public void SetAlarm(string alarmName)
        {
            ReportAlarm(alarmName, true);
        }

        /// <summary>
        /// Clears the alarm and reports it (S5F1, ALCD 0).
        /// </summary>
        public void ClearAlarm(string alarmName)
        {
            ReportAlarm(alarmName, false);
        }

        protected override void OnPrimaryIn(SECsMessage primary, long id)
        {
            string name = "S" + primary.Stream + "F" + primary.Function;
            if (name == "S1F13")
            {
                base.OnPrimaryIn(primary, id);
                return;
            }
            // Not communicating, every host message is aborted (function 0); offline, all but
            // S1F17 are.
            if (CommunicationState != CommunicationState.Communicating || (_controlState == ControlState.Offline && name != "S1F17"))
            {
                SendReply(new SECsMessage(primary.Stream, 0), id);
                return;
            }
            switch (name)
            {
                case "S1F1":
                    var s1f2 = new SECsMessage(1, 2);
                    s1f2.DataItem.AddList();
                    s1f2.DataItem[0].Add("MDLN", EquipmentModel.Nameable.model, SECsFormat.ASCII);
                    s1f2.DataItem[0].Add("SOFTREV", EquipmentModel.Nameable.softwareRev, SECsFormat.ASCII);
                    SendReply(s1f2, id);
                    break;
                case "S1F15":
                    SetOffline();
                    SendReply(Ack(1, 16, "OFLACK", 0), id);
                    break;
                case "S1F17":
                    byte onlack = (byte)(_controlState == ControlState.Offline ? 0 : 2);
                    SetOnline();
                    SendReply(Ack(1, 18, "ONLACK", onlack), id);
                    break;
                case "S2F37":
                    SendReply(Ack(2, 38, "ERACK", EnableEvents(primary.DataItem[0])), id);
                    break;
                case "S2F41":
                case "S2F49":
                    var command = name == "S2F41" ? RemoteCommandS2F41In : RemoteCommandS2F49In;
                    // Remote commands are taken only online remote; otherwise HCACK 2 (cannot do
                    // now), and HCACK 1 when nobody handles them.
                    if (_controlState != ControlState.Remote || command == null || !command(new SECsTransaction(primary, id)))
                    {
                        var reply = new SECsMessage(2, primary.Function + 1);
                        reply.DataItem.AddList();
                        reply.DataItem[0].Add("HCACK", (byte)(_controlState != ControlState.Remote ? 2 : 1), SECsFormat.Byte);
                        reply.DataItem[0].AddList();
                        SendReply(reply, id);
                    }
                    break;
                default:
                    PrimaryMessageIn?.Invoke(this, new SECsPrimaryInEventArgs(primary, id));
                    break;
            }
        }

        /// <summary>
        /// S2F37 body: CEED and the CEIDs (none means all). ERACK 1 for an unknown CEID, and then
        /// nothing changes.
        /// </summary>
        private byte EnableEvents(SECsDataItem body)
        {
            bool enable = body[0].ToBoolean();
            var ids = Enumerable.Range(0, body[1].Count).Select(i => body[1][i].ToInt64()).ToList();
            lock (_locker)
            {
                var events = ids.Count == 0 ? EquipmentModel.Events : EquipmentModel.Events.Where(e => ids.Contains(e.id)).ToList();
                if (events.Count != (ids.Count == 0 ? EquipmentModel.Events.Count : ids.Distinct().Count()))
                    return 1;
                events.ForEach(e => e.enabled = enable);
            }
            return 0;
        }

        private void ChangeControlState(ControlState state)
        {
            if (_controlState == state)
                return;
            _controlState = state;
            Log("state", "Control " + state);
            ControlStateChanged?.Invoke(this, new SECsEventArgs());
            // Going online local or remote is reported by the LOCAL or REMOTE event when the
            // model has it enabled.
            string eventName = state.ToString().ToUpper();
            if (state != ControlState.Offline && GetAllEnabledEvents().Contains(eventName))
                Send(Services.DataCollection.EventReportSend(eventName));
        }

        private void ReportAlarm(string alarmName, bool set)
        {
            var alarm = EquipmentModel.Alarms.FirstOrDefault(a => a.logicalName == alarmName);
            if (alarm == null)
                return;
            alarm.set = set;
            var s5f1 = new SECsMessage(5, 1, true);
            s5f1.DataItem.AddList();
            s5f1.DataItem[0].Add("ALCD", (byte)(set ? 128 : 0), SECsFormat.Byte);
            s5f1.DataItem[0].Add("ALID", (uint)alarm.id, SECsFormat.UInt4);
            s5f1.DataItem[0].Add("ALTX", alarm.text, SECsFormat.ASCII);
            Send(s5f1);
        }

        private static SECsMessage Ack(int stream, int function, string name, byte code)
        {
            var message = new SECsMessage(stream, function);
            message.DataItem.Add(name, code, SECsFormat.Byte);
            return message;
        }
    }
}
