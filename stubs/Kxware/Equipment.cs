// Stand-in for Kxware.ToolAutomation.Equipment of the Kxware SECS/GEM driver: the equipment's end
// of the GEM link to the factory host. It loads the model (variables, events, alarms) from a plain
// XML file of its own format (see RT/Config/Gem.exml), keeps the values, the communication and
// control states and the alarms, answers S1F13, routes remote commands (S2F41) to their
// handlers and returns their acknowledge, takes terminal messages (S10F3, S10F5), hands messages
// with a registered handler to it, and sends events (S6F11), alarms (S5F1) and terminal requests
// (S10F1). There is no network, and one connection (the master): the host is played through
// HostSend and HostInbox.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Kxware.Automation.Secs;
using Kxware.Common;
using Kxware.ToolAutomation.Capabilities;

namespace Kxware.ToolAutomation
{
    public delegate void AlarmEventHandler(string equipmentName, string connectionName, ulong alarmID, string alarmName, string altx, AlarmCode alcd,
        string alarmDescription, string alarmAdditionalInformation, string setEvent, string clearEvent, DateTime occurredTime,
        VariableData[] associatedVariables, DataMessage alarmSecsMessage);

    public delegate void TerminalMessageHandler(string equipmentName, string connectionName, int terminalID, List<string> texts);

    public delegate void EventTriggeredHandler(string equipmentName, string connectionName, ulong eventID, string eventName, string eventDescription,
        VariableData[] associatedVariables, DataMessage eventSecsMessage);

    public delegate void DataMessageHandler(string equipmentName, string connectionName, DateTime time, DataMessage message);

    public delegate void MessageHandler(DataMessage message);

    public class Equipment
    {
        private readonly object _locker = new object();
        private readonly Dictionary<string, Variable> _variables = new Dictionary<string, Variable>();
        private readonly List<Event> _events = new List<Event>();
        private readonly List<Alarm> _alarms = new List<Alarm>();
        private readonly Dictionary<string, RemoteCommandHandler> _commands = new Dictionary<string, RemoteCommandHandler>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<Tuple<int, int>, MessageHandler> _handlers = new Dictionary<Tuple<int, int>, MessageHandler>();
        private readonly Dictionary<long, DataMessage> _replies = new Dictionary<long, DataMessage>();
        private readonly List<DataMessage> _sent = new List<DataMessage>();
        private GEMCommunicationStates _communicationState = GEMCommunicationStates.Disabled;
        private GEMControlStates _controlState = GEMControlStates.Offline;
        private long _transactionId;

        public Equipment(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string MasterConnectionName { get; private set; }

        public event AlarmEventHandler AlarmSET;
        public event AlarmEventHandler AlarmCLEAR;
        public event TerminalMessageHandler TerminalMessageReceived;
        public event EventTriggeredHandler EventTriggered;
        public event DataMessageHandler DataMessageSent;
        public event DataMessageHandler DataMessageReceived;

        /// <summary>
        /// Loads the model: a root with the master connection's name (connection), Variable (id,
        /// name, type, format, value, min, max, unit, description, hostVisible, persistent,
        /// connection, limitEvent), Event (id, name, description, report: variable names separated
        /// by commas) and Alarm (id, name, text, code, description, setEvent, clearEvent) elements.
        /// </summary>
        public void Initialize(string modelFile)
        {
            var root = XDocument.Load(modelFile).Root;
            lock (_locker)
            {
                MasterConnectionName = (string)root.Attribute("connection") ?? "Host";
                foreach (var e in root.Elements("Event"))
                {
                    var item = new Event { Id = (ulong)e.Attribute("id"), Name = (string)e.Attribute("name"), Description = (string)e.Attribute("description") ?? "" };
                    item.Report.AddRange(((string)e.Attribute("report") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()));
                    _events.Add(item);
                }
                foreach (var e in root.Elements("Variable"))
                {
                    var format = (ValueFormat)Enum.Parse(typeof(ValueFormat), (string)e.Attribute("format") ?? "Ascii");
                    var variable = new Variable
                    {
                        Id = (ulong)e.Attribute("id"),
                        Name = (string)e.Attribute("name"),
                        VariableType = (VariableType)Enum.Parse(typeof(VariableType), (string)e.Attribute("type") ?? "StatusVariable"),
                        Format = format,
                        Default = Variable.Convert(format, (string)e.Attribute("value")),
                        Min = Variable.Convert(format, (string)e.Attribute("min")),
                        Max = Variable.Convert(format, (string)e.Attribute("max")),
                        Unit = (string)e.Attribute("unit") ?? "",
                        Description = (string)e.Attribute("description") ?? "",
                        HostVisible = (bool?)e.Attribute("hostVisible") ?? true,
                        Persistent = (bool?)e.Attribute("persistent") ?? false,
                        ConnectionName = (string)e.Attribute("connection") ?? "*",
                        LimitEvent = _events.FirstOrDefault(v => v.Name == (string)e.Attribute("limitEvent")),
                    };
                    variable.Value = (string)e.Attribute("value") == null ? null : variable.Default;
                    _variables[variable.Name] = variable;
                }
                foreach (var e in root.Elements("Alarm"))
                {
                    _alarms.Add(new Alarm
                    {
                        ALID = (ulong)e.Attribute("id"),
                        Name = (string)e.Attribute("name"),
                        ALTX = (string)e.Attribute("text") ?? (string)e.Attribute("name"),
                        ALCD = (AlarmCode)Enum.Parse(typeof(AlarmCode), (string)e.Attribute("code") ?? "EquipmentStatusWarning"),
                        Description = (string)e.Attribute("description") ?? "",
                        SetEvent = (string)e.Attribute("setEvent"),
                        ClearEvent = (string)e.Attribute("clearEvent"),
                    });
                }
            }
        }

        /// <summary>
        /// Sets the variable, converted to its format; a name the model does not hold is logged
        /// and ignored.
        /// </summary>
        public void SetValue(string name, object value)
        {
            Variable variable;
            SecsValue oldValue;
            lock (_locker)
            {
                if (!_variables.TryGetValue(name, out variable))
                {
                    Log.Error("GEM", "SetValue: no variable " + name);
                    return;
                }
                oldValue = variable.GetSecsValue();
                variable.Value = Variable.Convert(variable.Format, value);
            }
            variable.OnValueChanged(oldValue, enumSource.Equipment);
        }

        /// <summary>
        /// The variable's value; defaultValue for a name the model does not hold or a value never
        /// set.
        /// </summary>
        public object GetValue(string name, object defaultValue)
        {
            lock (_locker)
                return _variables.TryGetValue(name, out Variable variable) && variable.Value != null ? variable.Value : defaultValue;
        }

        public List<Variable> GetVariables()
        {
            lock (_locker)
                return _variables.Values.ToList();
        }

        public List<Event> GetEvents()
        {
            lock (_locker)
                return _events.ToList();
        }

        public List<Alarm> GetAlarms()
        {
            lock (_locker)
                return _alarms.ToList();
        }

        /// <summary>
        /// The process programs: the files under the folder PPDirectory whose extension is one of
        /// PPFileExtension (separated by commas), named by their path there ("Sequence\A.seq").
        /// </summary>
        public List<string> GetRecipeList(string connectionName)
        {
            string dir = Path.GetFullPath(GetValue("PPDirectory", "").ToString().Replace('\\', Path.DirectorySeparatorChar));
            var extensions = GetValue("PPFileExtension", "").ToString().Split(',').Select(e => "." + e.Trim()).ToList();
            if (!Directory.Exists(dir))
                return new List<string>();
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Where(f => extensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase))
                .Select(f => f.Substring(dir.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '\\'))
                .OrderBy(f => f).ToList();
        }

        public GEMCommunicationStates GetCommunicationState()
        {
            return _communicationState;
        }

        public GEMControlStates GetControlState()
        {
            return _controlState;
        }

        /// <summary>
        /// Enables the link: communication waits for the host's S1F13.
        /// </summary>
        public void GemEnable()
        {
            if (_communicationState == GEMCommunicationStates.Disabled)
                SetCommunicationState(GEMCommunicationStates.NotCommunicating);
        }

        public void GemDisable()
        {
            SetCommunicationState(GEMCommunicationStates.Disabled);
        }

        public bool OnlineLocal(string connectionName)
        {
            return SetControlState(GEMControlStates.Local, out _);
        }

        public bool OnlineRemote(string connectionName)
        {
            return SetControlState(GEMControlStates.Remote, out _);
        }

        /// <summary>
        /// reason: why the state was not changed; empty when it was.
        /// </summary>
        public bool OnlineRemote(string connectionName, out string reason)
        {
            return SetControlState(GEMControlStates.Remote, out reason);
        }

        public bool Offline(string connectionName)
        {
            return SetControlState(GEMControlStates.Offline, out _);
        }

        /// <summary>
        /// Sends the text to the host's terminal (S10F1).
        /// </summary>
        public void TerminalRequest(string connectionName, int terminalId, string text)
        {
            SendMessage(connectionName, new DataMessage(10, 1, true) { Body = List(new SecsBinary((byte)terminalId), new SecsAscii(text)) });
        }

        /// <summary>
        /// Sets the given variables, then reports the event (S6F11, one report with the event's
        /// variables) and raises EventTriggered. An event the model does not hold is logged.
        /// </summary>
        public void TriggerEvent(string eventName, string[] variableNames = null, object[] variableValues = null)
        {
            SetValues(variableNames, variableValues);
            Event item = GetEvents().FirstOrDefault(e => e.Name == eventName);
            if (item == null)
            {
                Log.Error("GEM", "TriggerEvent: no event " + eventName);
                return;
            }
            var report = Associated(item.Report);
            var values = new SecsList();
            report.ToList().ForEach(v => values.AddChild(v.Value));
            var message = new DataMessage(6, 11, true) { Body = List(new SecsU4(0), new SecsU4((uint)item.Id), List(List(new SecsU4((uint)item.Id), values))) };
            SendMessage(MasterConnectionName, message);
            EventTriggered?.Invoke(Name, MasterConnectionName, item.Id, item.Name, item.Description, report, message);
        }

        /// <summary>
        /// Sets the given variables and the alarm, reports it (S5F1) and raises AlarmSET; nothing
        /// when it is set already.
        /// </summary>
        public void SetAlarm(string alarmName, string additionalInfo, string[] variableNames, object[] variableValues)
        {
            ChangeAlarm(alarmName, true, additionalInfo, variableNames, variableValues);
        }

        /// <summary>
        /// Sets the given variables, clears the alarm, reports it (S5F1) and raises AlarmCLEAR;
        /// nothing when it is not set.
        /// </summary>
        public void ClearAlarm(string alarmName, string additionalInfo, string[] variableNames, object[] variableValues)
        {
            ChangeAlarm(alarmName, false, additionalInfo, variableNames, variableValues);
        }

        /// <summary>
        /// The handler answers the host's remote command of that name (in any case).
        /// </summary>
        public void RegisterRemoteCommandHandler(string remoteCommand, RemoteCommandHandler handler)
        {
            lock (_locker)
                _commands[remoteCommand] = handler;
        }

        /// <summary>
        /// The handler takes the host's messages of that stream and function and sends their reply.
        /// </summary>
        public void RegisterMessageHandler(int stream, int function, MessageHandler handler)
        {
            lock (_locker)
                _handlers[Tuple.Create(stream, function)] = handler;
        }

        /// <summary>
        /// Sends a reply (a message of the host's transaction) or a primary message; a primary is
        /// dropped unless communicating.
        /// </summary>
        public void SendMessage(string connectionName, DataMessage message)
        {
            lock (_locker)
            {
                if (message.TransactionId != 0)
                {
                    _replies[message.TransactionId] = message;
                }
                else if (_communicationState == GEMCommunicationStates.Communicating)
                {
                    message.TransactionId = Interlocked.Increment(ref _transactionId);
                    _sent.Add(message);
                }
                else
                {
                    Log.Warn("GEM", "Not communicating, dropped " + message.ToSML());
                    return;
                }
            }
            Log.Info("GEM", "SECS MSG Sent " + message.ToSML());
            DataMessageSent?.Invoke(Name, MasterConnectionName, DateTime.Now, message);
        }

        /// <summary>
        /// The host side: hands the equipment a primary message and returns the reply, or null when
        /// GEM is disabled or none was sent. Not communicating (before S1F13) or offline, the
        /// transaction is aborted (function 0).
        /// </summary>
        public DataMessage HostSend(DataMessage primary)
        {
            if (_communicationState == GEMCommunicationStates.Disabled)
                return null;
            primary.TransactionId = Interlocked.Increment(ref _transactionId);
            Log.Info("GEM", "SECS MSG Recv " + primary.ToSML());
            DataMessageReceived?.Invoke(Name, MasterConnectionName, DateTime.Now, primary);

            MessageHandler handler;
            lock (_locker)
                _handlers.TryGetValue(Tuple.Create(primary.Stream, primary.Function), out handler);
            string name = "S" + primary.Stream + "F" + primary.Function;
            if (name == "S1F13")
            {
                SetCommunicationState(GEMCommunicationStates.Communicating);
                Reply(primary, List(new SecsBinary(0), List(new SecsAscii(GetValue("MDLN", "").ToString()), new SecsAscii(GetValue("SOFTREV", "").ToString()))));
            }
            else if (_communicationState != GEMCommunicationStates.Communicating || _controlState == GEMControlStates.Offline)
                SendMessage(MasterConnectionName, new DataMessage(primary.Stream, 0, false) { TransactionId = primary.TransactionId });
            else if (handler != null)
                handler(primary);
            else if (name == "S2F41")
                Reply(primary, List(new SecsBinary((byte)RemoteCommand((SecsList)primary.Body)), new SecsList()));
            else if (name == "S10F3" || name == "S10F5")
            {
                var body = (SecsList)primary.Body;
                var texts = body[1] is SecsList lines ? Enumerable.Range(0, lines.Count).Select(i => lines[i].GetValueAsString()).ToList() : new List<string> { body[1].GetValueAsString() };
                TerminalMessageReceived?.Invoke(Name, MasterConnectionName, body[0].GetValueAsInt(0), texts);
                Reply(primary, new SecsBinary(0));
            }
            else
                SendMessage(MasterConnectionName, new DataMessage(primary.Stream, 0, false) { TransactionId = primary.TransactionId });

            lock (_locker)
            {
                _replies.TryGetValue(primary.TransactionId, out DataMessage reply);
                _replies.Remove(primary.TransactionId);
                return reply;
            }
        }

        /// <summary>
        /// The host side: the primary messages the equipment has sent, oldest first.
        /// </summary>
        public DataMessage[] HostInbox()
        {
            lock (_locker)
                return _sent.ToArray();
        }

        /// <summary>
        /// S2F41 body: RCMD and a list of (CPNAME, CPVAL). A command nobody handles is refused as
        /// invalid.
        /// </summary>
        private enumRemoteCommandAckCode RemoteCommand(SecsList body)
        {
            string command = body[0].GetValueAsString();
            var list = (SecsList)body[1];
            var parameters = Enumerable.Range(0, list.Count).Select(i => (SecsList)list[i])
                .Select(p => new RemoteCommandParameter(p[0].GetValueAsString(), p[1])).ToList();
            RemoteCommandHandler handler;
            lock (_locker)
                _commands.TryGetValue(command, out handler);
            return handler == null ? enumRemoteCommandAckCode.InvalidCommand : handler(MasterConnectionName, "", command, parameters);
        }

        private void ChangeAlarm(string alarmName, bool set, string additionalInfo, string[] variableNames, object[] variableValues)
        {
            SetValues(variableNames, variableValues);
            Alarm alarm;
            lock (_locker)
            {
                alarm = _alarms.FirstOrDefault(a => a.Name == alarmName);
                if (alarm == null || alarm.Active == set)
                    return;
                alarm.Active = set;
                alarm.AdditionalInfo = additionalInfo;
            }
            var message = new DataMessage(5, 1, true) { Body = List(new SecsBinary((byte)((set ? 128 : 0) | (int)alarm.ALCD)), new SecsU4((uint)alarm.ALID), new SecsAscii(alarm.ALTX)) };
            SendMessage(MasterConnectionName, message);
            (set ? AlarmSET : AlarmCLEAR)?.Invoke(Name, MasterConnectionName, alarm.ALID, alarm.Name, alarm.ALTX, alarm.ALCD, alarm.Description,
                additionalInfo, alarm.SetEvent, alarm.ClearEvent, DateTime.Now, Associated(variableNames ?? new string[0]), message);
            string eventName = set ? alarm.SetEvent : alarm.ClearEvent;
            if (eventName != null)
                TriggerEvent(eventName);
        }

        private void SetValues(string[] variableNames, object[] variableValues)
        {
            for (int i = 0; variableNames != null && i < variableNames.Length; i++)
                SetValue(variableNames[i], variableValues[i]);
        }

        private VariableData[] Associated(IEnumerable<string> variableNames)
        {
            lock (_locker)
                return variableNames.Where(_variables.ContainsKey).Select(n => new VariableData { Name = n, Value = _variables[n].GetSecsValue() }).ToArray();
        }

        private bool SetControlState(GEMControlStates state, out string reason)
        {
            reason = _communicationState == GEMCommunicationStates.Disabled ? "GEM is disabled" : "";
            if (reason != "")
                return false;
            _controlState = state;
            Log.Info("GEM", "Control state " + state);
            return true;
        }

        private void SetCommunicationState(GEMCommunicationStates state)
        {
            _communicationState = state;
            Log.Info("GEM", "Communication state " + state);
        }

        private void Reply(DataMessage primary, SecsValue body)
        {
            SendMessage(MasterConnectionName, new ReplyMessage(primary) { Body = body });
        }

        private static SecsList List(params SecsValue[] children)
        {
            var list = new SecsList();
            foreach (var child in children)
                list.AddChild(child);
            return list;
        }
    }
}
