// Stand-in for FabConnect.SecsGemInterface.Common of the FabConnect SECS/GEM driver, which is not
// available here: SECS-II data items and messages as the factory-automation code builds and reads
// them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace FabConnect.SecsGemInterface.Common
{
    /// <summary>
    /// SECS-II item formats. L is another name for List.
    /// </summary>
    public enum SECsFormat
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
        Unknown,
        L = List,
    }

    /// <summary>
    /// The kinds of model variables: status variables, equipment constants, data variables.
    /// </summary>
    public enum AttributeType
    {
        SV,
        EC,
        DVVAL,
    }

    /// <summary>
    /// One SECS-II item: a scalar (Format and Value) or a list of items. Children are reached by
    /// position or by name.
    /// </summary>
    public class SECsDataItem
    {
        private readonly List<SECsDataItem> _items = new List<SECsDataItem>();

        public SECsDataItem() : this(SECsFormat.List)
        {
        }

        public SECsDataItem(SECsFormat format)
        {
            Format = format;
        }

        public SECsFormat Format { get; set; }
        public object Value { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The number of child items; 0 for a scalar.
        /// </summary>
        public int Count
        {
            get { return _items.Count; }
        }

        public SECsDataItem this[int index]
        {
            get { return _items[index]; }
        }

        /// <summary>
        /// The first child of that name, or null.
        /// </summary>
        public SECsDataItem this[string name]
        {
            get { return _items.FirstOrDefault(i => i.Name == name); }
        }

        public void Add(string name, object value, SECsFormat format)
        {
            _items.Add(new SECsDataItem(format) { Name = name, Value = value });
        }

        /// <summary>
        /// The format follows the value's type: text is ASCII, a byte array Byte, and so on.
        /// </summary>
        public void Add(string name, object value)
        {
            Add(name, value, FormatOf(value));
        }

        public void Add(SECsDataItem item)
        {
            _items.Add(item);
        }

        public void AddList()
        {
            _items.Add(new SECsDataItem(SECsFormat.List));
        }

        public int ToInt()
        {
            return ToInt32();
        }

        public int ToInt32()
        {
            return Convert.ToInt32(Scalar, CultureInfo.InvariantCulture);
        }

        public long ToInt64()
        {
            return Convert.ToInt64(Scalar, CultureInfo.InvariantCulture);
        }

        public bool ToBoolean()
        {
            return Convert.ToBoolean(Scalar, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The scalar's text, "*null*" when there is no value; array elements are joined by
        /// spaces.
        /// </summary>
        public override string ToString()
        {
            if (Value == null)
                return "*null*";
            if (Value is Array array && !(Value is string))
                return string.Join(" ", array.Cast<object>().Select(o => Convert.ToString(o, CultureInfo.InvariantCulture)));
            return Convert.ToString(Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value, or the first element of an array value.
        /// </summary>
        private object Scalar
        {
            get { return Value is Array array && !(Value is string) ? array.GetValue(0) : Value; }
        }

        private static SECsFormat FormatOf(object value)
        {
            if (value == null || value is string || value is char)
                return SECsFormat.ASCII;
            if (value is byte[])
                return SECsFormat.Byte;
            if (value is SECsDataItem)
                return SECsFormat.List;
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: return SECsFormat.Boolean;
                case TypeCode.SByte: return SECsFormat.Int1;
                case TypeCode.Int16: return SECsFormat.Int2;
                case TypeCode.Int32: return SECsFormat.Int4;
                case TypeCode.Int64: return SECsFormat.Int8;
                case TypeCode.Byte: return SECsFormat.UInt1;
                case TypeCode.UInt16: return SECsFormat.UInt2;
                case TypeCode.UInt32: return SECsFormat.UInt4;
                case TypeCode.UInt64: return SECsFormat.UInt8;
                case TypeCode.Single: return SECsFormat.Float;
                case TypeCode.Double: return SECsFormat.Double;
                default: return SECsFormat.Unknown;
            }
        }

        /// <summary>
        /// The item in SML-like text, for the SECS log.
        /// </summary>
        internal string ToSml()
        {
            if (Format == SECsFormat.List)
                return "<L[" + Count + "]" + string.Concat(_items.Select(i => " " + i.ToSml())) + ">";
            return "<" + Format + " " + (Value is string ? "'" + Value + "'" : ToString()) + ">";
        }
    }

    /// <summary>
    /// A SECS-II message: stream, function, whether a reply is expected, and its body under
    /// DataItem (DataItem[0] is the body's first item).
    /// </summary>
    public class SECsMessage
    {
        public SECsMessage(int stream, int function, bool needReply = false)
        {
            Stream = stream;
            Function = function;
            NeedReply = needReply;
        }

        public int Stream { get; set; }
        public int Function { get; set; }
        public bool NeedReply { get; set; }
        public SECsDataItem DataItem { get; } = new SECsDataItem(SECsFormat.List);

        public override string ToString()
        {
            return "S" + Stream + "F" + Function + (NeedReply ? " W" : "") + string.Concat(Enumerable.Range(0, DataItem.Count).Select(i => " " + DataItem[i].ToSml()));
        }
    }

    /// <summary>
    /// A primary message from the host and the id its reply must carry.
    /// </summary>
    public class SECsTransaction
    {
        public SECsTransaction(SECsMessage primary, long id)
        {
            Primary = primary;
            Id = id;
        }

        public SECsMessage Primary { get; }
        public long Id { get; }

        public bool NeedReply
        {
            get { return Primary.NeedReply; }
        }
    }

    public class SECsEventArgs : EventArgs
    {
    }

    public class SECsPrimaryInEventArgs : EventArgs
    {
        public SECsPrimaryInEventArgs(SECsMessage inputs, long transactionId)
        {
            Inputs = inputs;
            TransactionID = transactionId;
        }

        public SECsMessage Inputs { get; }
        public long TransactionID { get; }
    }

    public delegate void SECsEventHandler(object sender, SECsEventArgs e);

    public delegate void SECsPrimaryInEventHandler(object sender, SECsPrimaryInEventArgs e);
}
