using System;
using System.Globalization;

namespace Torrozo.Core.RT.SCCore
{
    /// <summary>
    /// One setting: its path name ("System.IsSimulatorMode"), type ("Bool", "Integer", "Double",
    /// "String"), value, and default, min and max as written in the settings file.
    /// </summary>
    public class SCConfigItem
    {
        public string Name { get; set; }
        public string PathName { get; set; }
        public string Type { get; set; }
        public string Default { get; set; } = "";
        public string Min { get; set; } = "";
        public string Max { get; set; } = "";

        public bool BoolValue { get; set; }
        public int IntValue { get; set; }
        public double DoubleValue { get; set; }
        public string StringValue { get; set; }

        /// <summary>
        /// The value boxed in the item's own type.
        /// </summary>
        public object Value
        {
            get
            {
                switch (Type)
                {
                    case "Bool": return BoolValue;
                    case "Integer": return IntValue;
                    case "Double": return DoubleValue;
                    default: return StringValue;
                }
            }
        }

        /// <summary>
        /// Sets the value from its text; false when the text is not of the item's type.
        /// </summary>
        public bool SetValueFromString(string text)
        {
            switch (Type)
            {
                case "Bool":
                    if (!bool.TryParse(text, out bool b)) return false;
                    BoolValue = b;
                    return true;
                case "Integer":
                    if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return false;
                    IntValue = i;
                    return true;
                case "Double":
                    if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return false;
                    DoubleValue = d;
                    return true;
                default:
                    StringValue = text;
                    return true;
            }
        }

        public string ValueText => Convert.ToString(Value, CultureInfo.InvariantCulture);
    }
}
