// Stand-in for Kxware.Automation.Secs of the Kxware SECS/GEM driver, which is not available here:
// SECS-II values and messages as GemManager builds and reads them, written out in SML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Kxware.Automation.Secs
{
    /// <summary>
    /// SECS-II item formats.
    /// </summary>
    public enum ValueFormat
    {
        List,
        Binary,
        Boolean,
        Ascii,
        Int64,
        UInt32,
        UInt64,
        Single,
        Double,
    }

    public enum SmlFormat
    {
        OneLine,
    }

    /// <summary>
    /// One SECS-II item: its format and value (null for an item without a value).
    /// </summary>
    public class SecsValue
    {
        private static readonly Dictionary<ValueFormat, string> _codes = new Dictionary<ValueFormat, string>
        {
            { ValueFormat.List, "L" }, { ValueFormat.Binary, "B" }, { ValueFormat.Boolean, "BOOLEAN" }, { ValueFormat.Ascii, "A" },
            { ValueFormat.Int64, "I8" }, { ValueFormat.UInt32, "U4" }, { ValueFormat.UInt64, "U8" }, { ValueFormat.Single, "F4" },
            { ValueFormat.Double, "F8" },
        };

        internal SecsValue(ValueFormat format, object value)
        {
            Format = format;
            Value = value;
        }

        public ValueFormat Format { get; }

        internal object Value { get; }

        public virtual string GetValueAsString()
        {
            return Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>
        /// The value as an integer; defaultValue when it is not one.
        /// </summary>
        public int GetValueAsInt(int defaultValue)
        {
            return int.TryParse(GetValueAsString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }

        public virtual string ToSML(SmlFormat format)
        {
            string text = Value == null ? "" : Format == ValueFormat.Ascii ? "\"" + Value + "\"" : GetValueAsString();
            return "<" + _codes[Format] + (text == "" ? "" : " " + text) + ">";
        }
    }

    public class SecsList : SecsValue
    {
        private readonly List<SecsValue> _children = new List<SecsValue>();

        public SecsList() : base(ValueFormat.List, null)
        {
        }

        public SecsValue this[int index]
        {
            get { return _children[index]; }
        }

        public int Count
        {
            get { return _children.Count; }
        }

        public void AddChild(SecsValue child)
        {
            _children.Add(child);
        }

        public override string ToSML(SmlFormat format)
        {
            return "<L[" + _children.Count + "]" + string.Concat(_children.Select(c => " " + c.ToSML(format))) + ">";
        }
    }

    public class SecsAscii : SecsValue
    {
        public SecsAscii(string value) : base(ValueFormat.Ascii, value ?? "")
        {
        }
    }

    public class SecsU4 : SecsValue
    {
        public SecsU4(uint value) : base(ValueFormat.UInt32, value)
        {
        }
    }

    public class SecsBoolean : SecsValue
    {
        public SecsBoolean(bool value) : base(ValueFormat.Boolean, value)
        {
        }
    }

    public class SecsBinary : SecsValue
    {
        public SecsBinary(params byte[] values) : base(ValueFormat.Binary, values)
        {
        }

        /// <summary>
        /// The bytes in decimal, separated by spaces.
        /// </summary>
        public override string GetValueAsString()
        {
            return string.Join(" ", (byte[])Value);
        }
    }

    /// <summary>
    /// A SECS-II message: stream, function, whether a reply is expected (W bit) and its body.
    /// </summary>
    public class DataMessage
    {
        public DataMessage(int stream, int function, bool replyExpected)
        {
            Stream = stream;
            Function = function;
            ReplyExpected = replyExpected;
        }

        public int Stream { get; }
        public int Function { get; }
        public bool ReplyExpected { get; }
        public SecsValue Body { get; set; }

        /// <summary>
        /// The transaction the message belongs to: a reply carries its primary's.
        /// </summary>
        internal long TransactionId { get; set; }

        public string ToSML()
        {
            return "S" + Stream + "F" + Function + (ReplyExpected ? " W" : "") + (Body == null ? "" : " " + Body.ToSML(SmlFormat.OneLine)) + ".";
        }
    }

    /// <summary>
    /// The reply to a primary message: the next function, same stream and transaction.
    /// </summary>
    public class ReplyMessage : DataMessage
    {
        public ReplyMessage(DataMessage primary) : base(primary.Stream, primary.Function + 1, false)
        {
            TransactionId = primary.TransactionId;
        }
    }
}
