using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Torrozo.Core.RT.Log;

namespace MIDEVO.Framework.Common.Communications
{
    /// <summary>
    /// A text link over TCP to a device at "host:port". Commands go out one at a time (the others
    /// wait their turn); each line received (split on the newline) is parsed by ParseResponse and
    /// handed to the command in progress. The link's text is ASCII (isAsciiMode: the callers' links
    /// are all text).
    /// </summary>
    public abstract class TCPPortConnectionBase : IConnection
    {
        private readonly object _locker = new object();
        private readonly string _newline;
        private readonly Queue<HandlerBase> _waiting = new Queue<HandlerBase>();
        private TcpClient _client;
        private HandlerBase _active;
        private DateTime _sentTime;

        protected TCPPortConnectionBase(string address, string newline, bool isAsciiMode)
        {
            Address = address;
            _newline = newline;
        }

        public string Address { get; }

        public bool IsConnected => _client != null;

        /// <summary>
        /// Connects unless connected, and starts reading; false (logged) when the device does not
        /// answer.
        /// </summary>
        public bool Connect()
        {
            lock (_locker)
            {
                if (_client != null)
                    return true;
                try
                {
                    var parts = Address.Split(':');
                    var client = new TcpClient();
                    client.Connect(parts[0], int.Parse(parts[1]));
                    _client = client;
                    new Thread(() => Receive(client)) { Name = Address, IsBackground = true }.Start();
                    return true;
                }
                catch (Exception ex)
                {
                    LOG.Error($"{Address} connect failed: {ex.Message}");
                    return false;
                }
            }
        }

        /// <summary>
        /// Closes the link; the commands in progress and waiting are dropped.
        /// </summary>
        public bool Disconnect()
        {
            lock (_locker)
            {
                _client?.Close();
                _client = null;
                _active = null;
                _waiting.Clear();
            }
            return true;
        }

        /// <summary>
        /// Sends the command now, or after those before it have ended.
        /// </summary>
        public void Execute(HandlerBase handler)
        {
            lock (_locker)
            {
                if (_active != null)
                    _waiting.Enqueue(handler);
                else
                    Send(handler);
            }
        }

        /// <summary>
        /// The command in progress when it has waited longer than its AckTimeout (it and the waiting
        /// ones are dropped); else null.
        /// </summary>
        public HandlerBase MonitorTimeout()
        {
            lock (_locker)
            {
                var handler = _active;
                if (handler == null || DateTime.Now - _sentTime <= handler.AckTimeout)
                    return null;
                _active = null;
                _waiting.Clear();
                return handler;
            }
        }

        public virtual bool SendMessage(string message)
        {
            var client = _client;
            try
            {
                var data = Encoding.ASCII.GetBytes(message);
                client.GetStream().Write(data, 0, data.Length);
                return true;
            }
            catch (Exception ex)
            {
                LOG.Error($"{Address} send failed: {(client == null ? "not connected" : ex.Message)}");
                return false;
            }
        }

        /// <summary>
        /// The message of one received line (without the newline).
        /// </summary>
        protected abstract MessageBase ParseResponse(string rawText);

        private void Send(HandlerBase handler)
        {
            _active = handler;
            _sentTime = DateTime.Now;
            SendMessage(handler.SendText);
        }

        /// <summary>
        /// Reads the link until the device closes it or it fails; then it counts as disconnected.
        /// </summary>
        private void Receive(TcpClient client)
        {
            var buffer = new byte[4096];
            var text = new StringBuilder();
            try
            {
                var stream = client.GetStream();
                int count, index;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    text.Append(Encoding.ASCII.GetString(buffer, 0, count));
                    while ((index = text.ToString().IndexOf(_newline, StringComparison.Ordinal)) >= 0)
                    {
                        var message = ParseResponse(text.ToString(0, index));
                        text.Remove(0, index + _newline.Length);
                        Handle(message);
                    }
                }
            }
            catch (Exception ex)
            {
                if (_client == client)
                    LOG.Error($"{Address} receive failed: {ex.Message}");
            }
            lock (_locker)
            {
                if (_client != client)
                    return;
                LOG.Info($"{Address} disconnected");
                Disconnect();
            }
        }

        private void Handle(MessageBase message)
        {
            lock (_locker)
            {
                if (_active == null || !_active.HandleMessage(message, out _))
                    return;
                _active = null;
                if (_waiting.Count > 0)
                    Send(_waiting.Dequeue());
            }
        }
    }
}
