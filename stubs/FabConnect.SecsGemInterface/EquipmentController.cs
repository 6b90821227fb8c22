// Stand-in for FabConnect.SecsGemInterface.Application of the FabConnect SECS/GEM driver: the
// equipment's end of the SECS link. It holds the model's values and the communication state,
// records what the equipment sends and replies, and writes every message to SECS.log. There is no
// network: the factory host is played through HostSend and HostInbox (Current is the controller
// initialized last).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using FabConnect.SecsGemInterface.Application.MessageServices;
using FabConnect.SecsGemInterface.Common;
using FabConnect.SecsGemInterface.Common.ToolModel;
using FabConnect.SecsGemInterface.GemModel;

namespace FabConnect.SecsGemInterface.Application
{
    /// <summary>
    /// Names of the variables the GEM layer keeps itself.
    /// </summary>
    public static class GEMVariables
    {
        public const string SpoolCountActual = "SpoolCountActual";
        public const string SpoolCountTotal = "SpoolCountTotal";
        public const string SpoolFullTime = "SpoolFullTime";
        public const string SpoolStartTime = "SpoolStartTime";
        public const string SpoolEnabled = "SpoolEnabled";
    }

    public class EquipmentController
    {
        protected readonly object _locker = new object();
        private readonly object _logLocker = new object();
        private readonly Dictionary<AttributeType, Dictionary<string, object>> _values = new Dictionary<AttributeType, Dictionary<string, object>>();
        private readonly Dictionary<long, SECsMessage> _replies = new Dictionary<long, SECsMessage>();
        private readonly List<SECsMessage> _sent = new List<SECsMessage>();
        private long _transactionId;
        private string _logFile;

        public EquipmentController()
        {
            Services = new MessageServiceManager(this);
        }

        /// <summary>
        /// The controller initialized last: the factory host's way in.
        /// </summary>
        public static EquipmentController Current { get; private set; }

        public EquipmentModel EquipmentModel { get; private set; }
        public MessageServiceManager Services { get; }
        public CommunicationState CommunicationState { get; private set; }
        public bool ShowTrialMessageBox { get; set; }
        public bool AutoPPDataReply { get; set; }

        /// <summary>
        /// True once the host has sent a message.
        /// </summary>
        public bool IsConnected { get; private set; }

        public event SECsEventHandler CommunicationStateChanged;

        /// <summary>
        /// Loads the model file and takes the variables' initial values from it; the SECS log goes
        /// to logDir.
        /// </summary>
        public virtual void Initialize(string modelFile, string logDir)
        {
            EquipmentModel = EquipmentModel.Load(modelFile);
            _logFile = Path.Combine(logDir, "SECS.log");
            _values[AttributeType.EC] = EquipmentModel.EquipmentConstants.ECIDCollection.ToDictionary(v => v.logicalName, v => (object)v.value);
            _values[AttributeType.SV] = EquipmentModel.StatusVariables.SVIDCollection.ToDictionary(v => v.logicalName, v => (object)v.value);
            _values[AttributeType.DVVAL] = EquipmentModel.DataVariables.DVIDCollection.ToDictionary(v => v.logicalName, v => (object)v.value);
            Current = this;
        }

        /// <summary>
        /// Restarts the link with the connection settings now in the model: communication starts
        /// again from Disable.
        /// </summary>
        public void ReInitialize()
        {
            var hsms = EquipmentModel.GemConnection.HSMS;
            Log("link", string.Format("HSMS {0}:{1} T3={2} T5={3} T6={4} T7={5} T8={6} linktest={7}", hsms.localIPAddress, hsms.localPortNumber,
                hsms.T3Timeout, hsms.T5Timeout, hsms.T6Timeout, hsms.T7Timeout, hsms.T8Timeout, hsms.linktestInterval));
            IsConnected = false;
            SetCommunicationState(CommunicationState.Disable);
        }

        public void SetEnable()
        {
            if (CommunicationState == CommunicationState.Disable)
                SetCommunicationState(CommunicationState.WaitCr);
        }

        public void SetDisable()
        {
            SetCommunicationState(CommunicationState.Disable);
        }

        /// <summary>
        /// The variable's value as text; null for a name the model does not hold.
        /// </summary>
        public virtual string GetAttribute(string name, AttributeType type)
        {
            lock (_locker)
                return _values[type].TryGetValue(name, out object value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        /// <summary>
        /// Names the model does not hold are ignored.
        /// </summary>
        public void SetAttribute(string name, AttributeType type, string value)
        {
            lock (_locker)
            {
                if (_values[type].ContainsKey(name))
                    _values[type][name] = value;
            }
        }

        public void SetListAttribute(string name, AttributeType type, SECsDataItem value)
        {
            lock (_locker)
            {
                if (_values[type].ContainsKey(name))
                    _values[type][name] = value;
            }
        }

        /// <summary>
        /// Sends a primary message to the host; dropped unless communicating.
        /// </summary>
        public void Send(SECsMessage message)
        {
            if (CommunicationState != CommunicationState.Communicating)
            {
                Log("drop", message.ToString());
                return;
            }
            Log("E->H", message.ToString());
            lock (_locker)
                _sent.Add(message);
        }

        public void SendReply(SECsMessage message, long transactionId)
        {
            Log("E->H", message.ToString());
            lock (_locker)
                _replies[transactionId] = message;
        }

        /// <summary>
        /// The host side: hands the equipment a primary message and returns the equipment's reply,
        /// or null when it sent none.
        /// </summary>
        public SECsMessage HostSend(SECsMessage primary)
        {
            long id = Interlocked.Increment(ref _transactionId);
            IsConnected = true;
            Log("H->E", primary.ToString());
            OnPrimaryIn(primary, id);
            lock (_locker)
            {
                _replies.TryGetValue(id, out SECsMessage reply);
                _replies.Remove(id);
                return reply;
            }
        }

        /// <summary>
        /// The host side: the primary messages the equipment has sent, oldest first.
        /// </summary>
        public SECsMessage[] HostInbox()
        {
            lock (_locker)
                return _sent.ToArray();
        }

        /// <summary>
        /// The host's S1F13 establishes communication (COMMACK 0) unless communication is disabled.
        /// </summary>
        protected virtual void OnPrimaryIn(SECsMessage primary, long id)
        {
            if (primary.Stream == 1 && primary.Function == 13 && CommunicationState != CommunicationState.Disable)
            {
                SetCommunicationState(CommunicationState.Communicating);
                var reply = new SECsMessage(1, 14);
                reply.DataItem.AddList();
                reply.DataItem[0].Add("COMMACK", (byte)0, SECsFormat.Byte);
                reply.DataItem[0].AddList();
                reply.DataItem[0][1].Add("MDLN", EquipmentModel.Nameable.model, SECsFormat.ASCII);
                reply.DataItem[0][1].Add("SOFTREV", EquipmentModel.Nameable.softwareRev, SECsFormat.ASCII);
                SendReply(reply, id);
            }
        }

        /// <summary>
        /// The value a report carries for a variable: from the status variables, data variables or
        /// constants, in that order.
        /// </summary>
        internal SECsDataItem ReportValue(string name)
        {
            foreach (var type in new[] { AttributeType.SV, AttributeType.DVVAL, AttributeType.EC })
            {
                VariableType variable = Variables(type).FirstOrDefault(v => v.logicalName == name);
                if (variable == null)
                    continue;
                object value;
                lock (_locker)
                    value = _values[type][name];
                if (value is SECsDataItem list)
                    return list;
                var format = (SECsFormat)Enum.Parse(typeof(SECsFormat), variable.valueType.ToString());
                return new SECsDataItem(format) { Name = name, Value = GetAttribute(name, type) };
            }
            return new SECsDataItem(SECsFormat.List) { Name = name };
        }

        private IEnumerable<VariableType> Variables(AttributeType type)
        {
            if (type == AttributeType.SV)
                return EquipmentModel.StatusVariables.SVIDCollection;
            if (type == AttributeType.EC)
                return EquipmentModel.EquipmentConstants.ECIDCollection;
            return EquipmentModel.DataVariables.DVIDCollection;
        }

        private void SetCommunicationState(CommunicationState state)
        {
            if (CommunicationState == state)
                return;
            CommunicationState = state;
            Log("state", "Communication " + state);
            CommunicationStateChanged?.Invoke(this, new SECsEventArgs());
        }

        protected void Log(string direction, string text)
        {
            if (_logFile == null)
                return;
            lock (_logLocker)
                File.AppendAllText(_logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + direction + " " + text + Environment.NewLine);
        }
    }
}
