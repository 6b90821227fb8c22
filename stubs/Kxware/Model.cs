// Stand-in for the model types of Kxware.ToolAutomation of the Kxware SECS/GEM driver: variables
// (status variables, equipment constants, data variables) with their values, collection events,
// alarms, the GEM communication and control states, and the remote-command types of
// Kxware.ToolAutomation.Capabilities.
using System;
using System.Collections.Generic;
using System.Globalization;
using Kxware.Automation.Secs;

namespace Kxware.ToolAutomation
{
    public enum VariableType
    {
        StatusVariable,
        EquipmentConstant,
        DataVariable,
    }

    /// <summary>
    /// Disabled until GEM is enabled; NotCommunicating until the host's S1F13; then Communicating.
    /// </summary>
    public enum GEMCommunicationStates
    {
        Disabled,
        NotCommunicating,
        Communicating,
    }

    public enum GEMControlStates
    {
        Offline,
        Local,
        Remote,
    }

    /// <summary>
    /// Who changed a variable.
    /// </summary>
    public enum enumSource
    {
        Equipment,
        Host,
    }

    /// <summary>
    /// The alarm's category (ALCD without its set bit).
    /// </summary>
    public enum AlarmCode
    {
        PersonalSafety = 1,
        EquipmentSafety = 2,
        ParameterControlWarning = 3,
        ParameterControlError = 4,
        IrrecoverableError = 5,
        EquipmentStatusWarning = 6,
        AttentionFlags = 7,
        DataIntegrity = 8,
    }

    public delegate void VariableValueChangedHandler(Variable variable, SecsValue oldValue, SecsValue newValue, enumSource source);

    /// <summary>
    /// A variable of the model. Value is null until it is set (or given in the model); a value set
    /// is converted to the variable's format.
    /// </summary>
    public class Variable
    {
        public ulong Id { get; internal set; }
        public string Name { get; internal set; }
        public VariableType VariableType { get; internal set; }
        public ValueFormat Format { get; internal set; }
        public string Description { get; internal set; }
        public string Unit { get; internal set; }
        public object Default { get; internal set; }
        public object Min { get; internal set; }
        public object Max { get; internal set; }
        public bool Persistent { get; internal set; }
        public bool HostVisible { get; internal set; }

        /// <summary>
        /// The connection the variable belongs to; "*" for all.
        /// </summary>
        public string ConnectionName { get; internal set; }

        public bool IsCommonVariable
        {
            get { return ConnectionName == "*"; }
        }

        /// <summary>
        /// The event reported when the value crosses a limit; null for none.
        /// </summary>
        public Event LimitEvent { get; internal set; }

        internal object Value { get; set; }

        public event VariableValueChangedHandler AdvancedValueChanged;

        public SecsValue GetSecsValue()
        {
            return new SecsValue(Format, Value);
        }

        internal void OnValueChanged(SecsValue oldValue, enumSource source)
        {
            AdvancedValueChanged?.Invoke(this, oldValue, GetSecsValue(), source);
        }

        /// <summary>
        /// The value in the .NET type of the format; text for ASCII, null stays null.
        /// </summary>
        internal static object Convert(ValueFormat format, object value)
        {
            var culture = CultureInfo.InvariantCulture;
            if (value == null && format != ValueFormat.Ascii)
                return null;
            switch (format)
            {
                case ValueFormat.Ascii: return System.Convert.ToString(value, culture) ?? "";
                case ValueFormat.Boolean: return System.Convert.ToBoolean(value, culture);
                case ValueFormat.Int64: return System.Convert.ToInt64(value, culture);
                case ValueFormat.UInt32: return System.Convert.ToUInt32(value, culture);
                case ValueFormat.UInt64: return System.Convert.ToUInt64(value, culture);
                case ValueFormat.Single: return System.Convert.ToSingle(value, culture);
                case ValueFormat.Double: return System.Convert.ToDouble(value, culture);
                default: return value;
            }
        }
    }

    /// <summary>
    /// A collection event and the variables its report carries.
    /// </summary>
    public class Event
    {
        public ulong Id { get; internal set; }
        public string Name { get; internal set; }
        public string Description { get; internal set; }
        internal List<string> Report { get; } = new List<string>();
    }

    /// <summary>
    /// An alarm of the model and whether it is set (Active), with the text given when it was.
    /// </summary>
    public class Alarm
    {
        public ulong ALID { get; internal set; }
        public string Name { get; internal set; }
        public AlarmCode ALCD { get; internal set; }
        public string ALTX { get; internal set; }
        public string Description { get; internal set; }
        public bool Active { get; internal set; }
        public string AdditionalInfo { get; internal set; }
        internal string SetEvent { get; set; }
        internal string ClearEvent { get; set; }
    }

    /// <summary>
    /// A variable to be registered at run time, besides those of the model.
    /// </summary>
    public class VariableDefinition
    {
        public VariableDefinition(VariableType variableType, ValueFormat valueFormat, ulong id, string name, string description, string unit,
            object defaultValue, object min, object max, bool persistent, bool hostVisible, string limitEventName, string connectionName)
        {
            VariableType = variableType;
            ValueFormat = valueFormat;
            Id = id;
            Name = name;
            Description = description;
            Unit = unit;
            Default = defaultValue;
            Min = min;
            Max = max;
            Persistent = persistent;
            HostVisible = hostVisible;
            LimitEventName = limitEventName;
            ConnectionName = connectionName;
        }

        public VariableType VariableType { get; }
        public ValueFormat ValueFormat { get; }
        public ulong Id { get; }
        public string Name { get; }
        public string Description { get; }
        public string Unit { get; }
        public object Default { get; }
        public object Min { get; }
        public object Max { get; }
        public bool Persistent { get; }
        public bool HostVisible { get; }
        public string LimitEventName { get; }
        public string ConnectionName { get; }
    }

    /// <summary>
    /// An alarm to be registered at run time, besides those of the model.
    /// </summary>
    public class AlarmDefinition
    {
    }
}

namespace Kxware.ToolAutomation.Capabilities
{
    /// <summary>
    /// HCACK, the host command acknowledge of S2F42. ParameterError is another name for
    /// ParameterInvalid.
    /// </summary>
    public enum enumRemoteCommandAckCode
    {
        Accepted = 0,
        InvalidCommand = 1,
        CantDoNow = 2,
        ParameterInvalid = 3,
        ParameterError = ParameterInvalid,
        AlreadyDone = 5,
    }

    /// <summary>
    /// One parameter of a remote command: its name and value.
    /// </summary>
    public class RemoteCommandParameter
    {
        public RemoteCommandParameter(string name, SecsValue value)
        {
            CPNAME = name;
            CPVAL = value;
        }

        public string CPNAME { get; }
        public SecsValue CPVAL { get; }
    }

    public delegate enumRemoteCommandAckCode RemoteCommandHandler(string connectionName, string objSpec, string remoteCommand, List<RemoteCommandParameter> remoteCommandParameters);
}
