// Stand-in for FabConnect.SecsGemInterface.Common.ToolModel of the FabConnect SECS/GEM driver: the
// equipment model (connection settings, clock, name, constants, variables, events, alarms), read
// from a plain XML file of the stand-in's own format (see RT/Config/FaModel.xml).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace FabConnect.SecsGemInterface.Common.ToolModel
{
    /// <summary>
    /// Value formats of model variables; the names match SECsFormat.
    /// </summary>
    public enum SECSFormats
    {
        List,
        ASCII,
        Boolean,
        Byte,
        Int1,
        Int2,
        Int4,
        Int8,
        UInt1,
        UInt2,
        UInt4,
        UInt8,
        Float,
        Double,
    }

    /// <summary>
    /// Format12 is yyMMddHHmmss, Format14 yyyyMMddHHmmss.
    /// </summary>
    public enum TimeFormatType
    {
        Format12,
        Format14,
    }

    /// <summary>
    /// A model variable: its id, its name and its format; value is the initial value.
    /// </summary>
    public class VariableType
    {
        public long id;
        public string logicalName;
        public SECSFormats valueType;
        public string value;
    }

    public class ECID : VariableType
    {
    }

    public class SVID : VariableType
    {
    }

    public class VariableCollection<T> : List<T> where T : VariableType
    {
        public bool IsExistLogicalName(string logicalName)
        {
            return this.Any(v => v.logicalName == logicalName);
        }
    }

    public class HSMS
    {
        public string localIPAddress;
        public int localPortNumber;
        public int T3Timeout;
        public int T5Timeout;
        public int T6Timeout;
        public int T7Timeout;
        public int T8Timeout;
        public int linktestInterval;
    }

    public class GemConnection
    {
        public HSMS HSMS = new HSMS();
    }

    public class Clock
    {
        public TimeFormatType timeFormat;
    }

    public class Nameable
    {
        public string model;
        public string softwareRev;
    }

    public class EquipmentConstants
    {
        public VariableCollection<ECID> ECIDCollection = new VariableCollection<ECID>();
    }

    public class StatusVariables
    {
        public VariableCollection<SVID> SVIDCollection = new VariableCollection<SVID>();
    }

    public class DataVariables
    {
        public VariableCollection<VariableType> DVIDCollection = new VariableCollection<VariableType>();
    }

    /// <summary>
    /// A collection event and the variables its report carries.
    /// </summary>
    public class CollectionEvent
    {
        public long id;
        public string logicalName;
        public bool enabled;
        public List<string> report = new List<string>();
    }

    public class Alarm
    {
        public long id;
        public string logicalName;
        public string text;
        public bool enabled;
        public bool set;
    }

    /// <summary>
    /// The equipment model. controlState is the control state the equipment starts in
    /// (Offline, Local or Remote).
    /// </summary>
    public class EquipmentModel
    {
        public GemConnection GemConnection = new GemConnection();
        public Clock Clock = new Clock();
        public Nameable Nameable = new Nameable();
        public EquipmentConstants EquipmentConstants = new EquipmentConstants();
        public StatusVariables StatusVariables = new StatusVariables();
        public DataVariables DataVariables = new DataVariables();
        public List<CollectionEvent> Events = new List<CollectionEvent>();
        public List<Alarm> Alarms = new List<Alarm>();
        public string controlState;

        /// <summary>
        /// Reads the model file: an EquipmentModel root with model, softwareRev, timeFormat and
        /// controlState attributes, one HSMS element, and EC, SV, DV (id, name, format, value),
        /// Event (id, name, enabled, report: variable names separated by commas) and Alarm (id,
        /// name, text, enabled) elements.
        /// </summary>
        public static EquipmentModel Load(string file)
        {
            var root = XDocument.Load(file).Root;
            var model = new EquipmentModel();
            model.Nameable.model = (string)root.Attribute("model");
            model.Nameable.softwareRev = (string)root.Attribute("softwareRev");
            model.Clock.timeFormat = (TimeFormatType)Enum.Parse(typeof(TimeFormatType), (string)root.Attribute("timeFormat") ?? "Format14");
            model.controlState = (string)root.Attribute("controlState") ?? "Offline";
            var hsms = root.Element("HSMS");
            if (hsms != null)
            {
                var h = model.GemConnection.HSMS;
                h.localIPAddress = (string)hsms.Attribute("localIPAddress");
                h.localPortNumber = (int?)hsms.Attribute("localPortNumber") ?? 5000;
                h.T3Timeout = (int?)hsms.Attribute("T3Timeout") ?? 45;
                h.T5Timeout = (int?)hsms.Attribute("T5Timeout") ?? 10;
                h.T6Timeout = (int?)hsms.Attribute("T6Timeout") ?? 5;
                h.T7Timeout = (int?)hsms.Attribute("T7Timeout") ?? 10;
                h.T8Timeout = (int?)hsms.Attribute("T8Timeout") ?? 5;
                h.linktestInterval = (int?)hsms.Attribute("linktestInterval") ?? 60;
            }
            foreach (var e in root.Elements("EC"))
                model.EquipmentConstants.ECIDCollection.Add(Variable<ECID>(e));
            foreach (var e in root.Elements("SV"))
                model.StatusVariables.SVIDCollection.Add(Variable<SVID>(e));
            foreach (var e in root.Elements("DV"))
                model.DataVariables.DVIDCollection.Add(Variable<VariableType>(e));
            foreach (var e in root.Elements("Event"))
            {
                model.Events.Add(new CollectionEvent
                {
                    id = (long)e.Attribute("id"),
                    logicalName = (string)e.Attribute("name"),
                    enabled = (bool?)e.Attribute("enabled") ?? true,
                    report = ((string)e.Attribute("report") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList(),
                });
            }
            foreach (var e in root.Elements("Alarm"))
            {
                model.Alarms.Add(new Alarm
                {
                    id = (long)e.Attribute("id"),
                    logicalName = (string)e.Attribute("name"),
                    text = (string)e.Attribute("text") ?? (string)e.Attribute("name"),
                    enabled = (bool?)e.Attribute("enabled") ?? true,
                });
            }
            return model;
        }

        private static T Variable<T>(XElement e) where T : VariableType, new()
        {
            return new T
            {
                id = (long)e.Attribute("id"),
                logicalName = (string)e.Attribute("name"),
                valueType = (SECSFormats)Enum.Parse(typeof(SECSFormats), (string)e.Attribute("format") ?? "ASCII"),
                value = (string)e.Attribute("value") ?? "",
            };
        }
    }
}
