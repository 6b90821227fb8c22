// Stand-in for the PLC at the far end of the TwinCAT ADS link (Beckhoff TwinCAT.Ads is not served):
// a PLC held in memory per AMS address and port. Its symbols keep the bytes written to them, answer
// reads, and notify the clients that registered for them when they change. Tests and examples set
// a PLC input through it, as a sensor would: AdsPlc.At("127.0.0.1.1.1", 851).Write("MAIN.PM1.IO.diX", true).
using System;
using System.Collections.Generic;
using System.Linq;

namespace TwinCAT.Ads
{
    /// <summary>
    /// One PLC in memory. A symbol comes into being when it is first named (a handle, a
    /// notification or a write) and holds the little-endian bytes of its last value.
    /// </summary>
    public class AdsPlc
    {
        private static readonly Dictionary<string, AdsPlc> _plcs = new Dictionary<string, AdsPlc>();

        private readonly object _locker = new object();
        private readonly Dictionary<string, byte[]> _symbols = new Dictionary<string, byte[]>();
        private readonly Dictionary<int, string> _handles = new Dictionary<int, string>();
        private readonly List<Notification> _notifications = new List<Notification>();
        private readonly List<TcAdsClient> _clients = new List<TcAdsClient>();
        private int _nextHandle = 1;
        private bool _running = true;

        private AdsPlc(string address)
        {
            Address = address;
        }

        public string Address { get; }

        /// <summary>
        /// The PLC at this AMS address and port, created (running) on first use.
        /// </summary>
        public static AdsPlc At(string netId, int port)
        {
            string address = netId + ":" + port;
            lock (_plcs)
            {
                if (!_plcs.TryGetValue(address, out var plc))
                {
                    plc = new AdsPlc(address);
                    _plcs[address] = plc;
                }
                return plc;
            }
        }

        /// <summary>
        /// Whether the PLC runtime answers. Stopping it drops the clients' notifications and tells
        /// them the connection is lost; starting it again tells them they are connected.
        /// </summary>
        public bool Running
        {
            get { return _running; }
            set
            {
                List<TcAdsClient> clients;
                lock (_locker)
                {
                    if (_running == value)
                        return;
                    _running = value;
                    if (!value)
                        _notifications.Clear();
                    clients = _clients.ToList();
                }
                foreach (var client in clients)
                    client.SetState(value ? ConnectionState.Connected : ConnectionState.Lost);
            }
        }

        /// <summary>
        /// Sets a symbol as a sensor or the PLC program would (bool, short, int, float, double or
        /// byte[]), and notifies on change.
        /// </summary>
        public void Write(string symbol, object value)
        {
            Store(symbol, ToBytes(value));
        }

        /// <summary>
        /// The symbol's value as the given type (zero when it was never written).
        /// </summary>
        public object Read(string symbol, Type type)
        {
            lock (_locker)
                return FromBytes(Symbol(symbol), type);
        }

        internal void Attach(TcAdsClient client)
        {
            lock (_locker)
            {
                if (!_clients.Contains(client))
                    _clients.Add(client);
            }
        }

        internal void CheckRunning()
        {
            if (!_running)
                throw new InvalidOperationException($"ADS error 6: target port not found, the PLC at {Address} is not running");
        }

        internal int CreateHandle(string symbol)
        {
            lock (_locker)
            {
                CheckRunning();
                Symbol(symbol);
                _handles[_nextHandle] = symbol;
                return _nextHandle++;
            }
        }

        internal string SymbolOf(int handle)
        {
            lock (_locker)
            {
                CheckRunning();
                if (!_handles.TryGetValue(handle, out var symbol))
                    throw new InvalidOperationException($"ADS error 1809: invalid symbol handle {handle}");
                return symbol;
            }
        }

        internal void Store(string symbol, byte[] bytes)
        {
            List<Notification> notify;
            lock (_locker)
            {
                byte[] old = Symbol(symbol);
                _symbols[symbol] = bytes;
                if (old.SequenceEqual(bytes))
                    return;
                notify = _notifications.Where(n => n.Symbol == symbol).ToList();
            }
            foreach (var n in notify)
                n.Client.Notify(n.Handle, n.Stream, n.Offset, n.Length, bytes);
        }

        internal int AddNotification(TcAdsClient client, string symbol, AdsStream stream, int offset, int length)
        {
            byte[] current;
            int handle;
            lock (_locker)
            {
                CheckRunning();
                current = Symbol(symbol);
                if (current.Length == 0)
                    _symbols[symbol] = current = new byte[length];
                handle = _nextHandle++;
                _notifications.Add(new Notification { Client = client, Handle = handle, Symbol = symbol, Stream = stream, Offset = offset, Length = length });
            }
            // As ADS does, the first notification carries the current value.
            client.Notify(handle, stream, offset, length, current);
            return handle;
        }

        private byte[] Symbol(string symbol)
        {
            if (!_symbols.TryGetValue(symbol, out var bytes))
                _symbols[symbol] = bytes = new byte[0];
            return bytes;
        }

        internal static byte[] ToBytes(object value)
        {
            switch (value)
            {
                case bool b: return new[] { b ? (byte)1 : (byte)0 };
                case short s: return BitConverter.GetBytes(s);
                case int i: return BitConverter.GetBytes(i);
                case float f: return BitConverter.GetBytes(f);
                case double d: return BitConverter.GetBytes(d);
                case byte[] bytes: return (byte[])bytes.Clone();
                default: throw new ArgumentException($"ADS type {value?.GetType().Name ?? "null"} is not supported");
            }
        }

        internal static object FromBytes(byte[] bytes, Type type)
        {
            if (type == typeof(byte[]))
                return bytes.Clone();
            byte[] raw = new byte[8];
            Array.Copy(bytes, raw, Math.Min(bytes.Length, raw.Length));
            if (type == typeof(bool)) return raw[0] != 0;
            if (type == typeof(short)) return BitConverter.ToInt16(raw, 0);
            if (type == typeof(int)) return BitConverter.ToInt32(raw, 0);
            if (type == typeof(float)) return BitConverter.ToSingle(raw, 0);
            if (type == typeof(double)) return BitConverter.ToDouble(raw, 0);
            throw new ArgumentException($"ADS type {type.Name} is not supported");
        }

        private class Notification
        {
            public TcAdsClient Client;
            public int Handle;
            public string Symbol;
            public AdsStream Stream;
            public int Offset;
            public int Length;
        }
    }
}
