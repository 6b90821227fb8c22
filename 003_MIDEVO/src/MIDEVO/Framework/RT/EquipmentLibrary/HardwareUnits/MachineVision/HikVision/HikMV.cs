/*
 * Sends text commands to a vision controller over TCP and reports each outcome. Execute wraps a
 * command in a HikMVHandler with CRLF appended and a 5-second acknowledge timeout, and
 * HikMVConnection sends it. The handler then copies the reply into Data, RawMessage and
 * IsResponded and clears IsProcessing. A PeriodicJob started in Initialize calls OnTimer every
 * 100, which reports unanswered commands and retries a lost connection.
 */
using System;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.Communications;
using Torrozo.Core.RT.Device;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MachineVision.HikVision
{
    public class HikMV : BaseDevice, IDevice, IConnection
    {
        #region DELCARE

        /// <summary>
        /// Keeps reconnect attempts in OnTimer from overlapping.
        /// </summary>
        private readonly object _locker = new object();

        private readonly HikMVConnection _connection;

        private PeriodicJob _thread;

        /// <summary>
        /// Counts timer ticks while disconnected; a reconnect runs when it reaches _maxRetryCount,
        /// so with 50 it runs on every 51st tick.
        /// </summary>
        private int _retryCount = 0;

        private const int _maxRetryCount = 50;

        /// <summary>
        /// Rising-edge trigger, so a connect-failure alarm is posted once per run of failures; it
        /// is cleared when a connect succeeds and reset by Reset and Terminate.
        /// </summary>
        private readonly R_TRIG _trigConnErr = new R_TRIG();

        #endregion

        #region PROPERTY
        public bool IsConnected => _connection != null && _connection.IsConnected;

        public bool IsProcessing { get; set; } = false;

        /// <summary>
        /// Comes from the connection, built below as ip:port.
        /// </summary>
        public string Address => _connection.Address;

        public string RawMessage { get; set; } = "";

        public bool IsResponded { get; set; }

        public double[] Data { get; set; }
        #endregion
        public HikMV(string module, string scRoot, string name) : base(module, name, name, name)
        {
            var add = SC.SafeGetStringValue(name + ".IP", "127.0.0.1");
            var port = SC.GetValue<int>(name + ".Port", 9000);
            _connection = new HikMVConnection($"{add}:{port}", "\r\n", true);
        }

        public bool Initialize()
        {
            DATA.Subscribe(UniqueName + ".RawMessage", () => RawMessage);
            OP.Subscribe(UniqueName + ".Execute", (string cmd, object[] args) =>
            {
                return Execute((string)args[0]);
            });

            //执行连接，正常则返回，异常则开始重试连接
            if (!_connection.Connect())
            {
                _trigConnErr.CLK = true;
                if (_trigConnErr.Q)
                    EV.PostAlarmLog(Module, $"{Name}({Address}) Connect Failed");
            }

            _thread = new PeriodicJob(100, OnTimer, UniqueName + " MonitorHandler", true, true);
            return true;
        }

        private bool OnTimer()
        {
            // A non-null handler means a command got no reply in time. Its text without CR and LF
            // plus " no Response" becomes RawMessage, IsProcessing is cleared and the link is
            // dropped, which then feeds the retry branch below.
            HandlerBase handler = _connection.MonitorTimeout();
            if (handler != null)
            {
                RawMessage = handler.SendText.Replace("\r", "").Replace("\n", "") + " no Response";
                IsProcessing = false;
                Disconnect();
            }

            //连接不成功，开始重试
            if (!_connection.IsConnected)
            {
                if (_retryCount < _maxRetryCount)
                {
                    _retryCount++;
                }
                else
                {
                    _retryCount = 0;
                    lock (_locker)
                    {
                        //执行连接，正常则返回，异常则开始重试连接
                        if (!_connection.Connect())
                        {
                            _trigConnErr.CLK = true;
                            if (_trigConnErr.Q)
                                EV.PostAlarmLog(Module, $"{Name}({Address}) Connect Failed");
                        }
                        else
                        {
                            _trigConnErr.CLK = false;
                        }
                    }
                }
            }
            return true;
        }

        public bool Execute(string command)
        {
            // The flags are reset before sending, so callers polling IsProcessing and IsResponded
            // see only this command's outcome; the method returns true whether or not a reply
            // comes.
            IsResponded = false;
            IsProcessing = true;
            RawMessage = "";
            HikMVHandler handler = new HikMVHandler(this, command + "\r\n");
            handler.AckTimeout = TimeSpan.FromSeconds(5);
            _connection.Execute(handler);
            return true;
        }

        public void Reset()
        {
            _trigConnErr.RST = true;
            IsProcessing = false;
            IsResponded = false;
            RawMessage = "";
        }

        public void Terminate()
        {           
            Disconnect();
            _trigConnErr.RST = true;
        }

        public bool Connect()
        {
            return _connection.Connect(); 
        }

        public bool Disconnect()
        {
            return _connection.Disconnect();
        }
    }
}
