/*
 * Base for SMIF controllers reached over a serial port using CRLF-framed text. Initialize opens
 * the port only when the System.SetUp.Is{Module}Installed setting is true. Derived classes queue
 * commands with AddActionToQueue and parse replies in an OnReceived override. HandleMonitor sends
 * queued commands one at a time and sets IsDone false on each send, so the next command waits
 * until derived code sets IsDone true again. A detected disconnect clears the queue and raises an
 * alarm.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using System;
using System.Collections.Concurrent;
using System.IO.Ports;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.SMIFs.Fortrend
{
    public abstract class SMIFBase : BaseDevice, IDevice
    {
        /// <summary>
        /// When false, no port is opened and HandleMonitor returns at once.
        /// </summary>
        protected bool IsInstalled;
        private string _scRoot;
        private bool _enableLog;

        #region DataMgr Variable（数据管理中的变量，事件驱动会用到）

        /// <summary>
        /// 是否初始化回零完成
        /// </summary>
        public bool IsHomeDone = false;

        /// <summary>
        /// 是否Load操作完成
        /// </summary>
        public bool IsLoadDone = false;

        /// <summary>
        ///  是否Unload操作完成
        /// </summary>
        public bool IsUnloadDone = false;

        /// <summary>
        /// 是否Lockoff操作完成
        /// </summary>
        public bool IsLockDone = false;

        /// <summary>
        /// 是否LockOn操作完成
        /// </summary>
        public bool IsUnLockDone = false;

        /// <summary>
        /// 是否MoveOut操作完成
        /// </summary>
        public bool IsSwitchDone = false;

        /// <summary>
        /// 机械手模式
        /// </summary>
        public string Mode = string.Empty;

        /// <summary>
        /// ％SR == 2/Preset Complete 仓口Load/Unload完成
        /// ％SR == 4/Preset Complete 仓口Load/Unload状态没有
        /// </summary>
        public string PortStatus = string.Empty;

        /// <summary>
        /// 是否复位
        /// </summary>
        public bool IsHomed;

        public int CurErrorCode;

        #endregion

        #region IO

        /// <summary>
        /// FOUP Clamp in place --- 判断FOUP是否存在
        /// </summary>
        public bool IsCassetteExist => _diCassetteExist != null && _diCassetteExist.Value;

        /// <summary>
        /// Pod有无信号
        /// </summary>
        public bool IsPodPresent => _diPodInPlace != null && _diPodInPlace.Value;

        /// <summary>
        /// Fortrend准备信号
        /// </summary>
        public bool IsSMIFReady => _diReady != null && _diReady.Value;

        /// <summary>
        /// Fortrend报警信号
        /// </summary>
        public bool IsSMIFAlarm => _diAlarm == null || _diAlarm.Value;
        #endregion

        #region Property

        /// <summary>
        /// SMIF连接状态
        /// </summary>
        public bool IsConnected => _serialPort != null ? _serialPort.IsOpen : false;

        /// <summary>
        /// SMIF分隔符
        /// </summary>
        public string Delimiter => _serialPort?.Delimiter;


        /// <summary>
        /// 当前命令是否执行完成
        /// </summary>
        public bool IsDone = true;

        #endregion

        #region Protected Field

        /// <summary>
        /// Input accessors stay null unless a derived class assigns them. A null accessor reads as
        /// false for the presence and ready properties but as true for IsSMIFAlarm, so an
        /// unassigned alarm input reports an alarm.
        /// </summary>
        protected DIAccessor _diReady = null;
        protected DIAccessor _diAlarm = null;
        protected DIAccessor _diPodInPlace = null;
        /// <summary>
        /// VAC_ON,Auto_On and Fortrend Ready
        /// </summary>
        protected DIAccessor _diReadyToUnload = null;
        protected DIAccessor _diCassetteExist = null;

        #endregion

        #region Public Field

        /// <summary>
        /// Output accessors for derived or outside code to drive; this class writes none of them.
        /// </summary>
        public DOAccessor DoUnloadEnable = null;
        public DOAccessor DoStartRun = null;
        public DOAccessor DoPortLock = null;
        public DOAccessor DoLoadEnable = null;
        public DOAccessor DoHomeEnable = null;

        #endregion

        #region Private Field

        /// <summary>
        /// 连接断开状态捕捉
        /// </summary>
        private readonly R_TRIG _trigger = new R_TRIG();

        /// <summary>
        /// 队列访问锁
        /// </summary>
        private readonly object _locker = new object();
        /// <summary>
        /// 串口设备对象
        /// </summary>
        private SerialPortEx _serialPort;

        /// <summary>
        /// 指令队列
        /// </summary>
        private ConcurrentQueue<string> _actionQueue = new ConcurrentQueue<string>();


        #endregion

        #region Constructor

        /// <summary>
        /// Leaves Module and Name unset, yet the settings keys built in Initialize and
        /// InitSerialPort depend on them.
        /// </summary>
        public SMIFBase()
        {
        }

        public SMIFBase(string module, string name)
        {
            Module = module;
            Name = name;
        }

        #endregion

        #region Overrides
        public virtual bool Initialize()
        {
            // For example, Module "LP1" reads the key System.SetUp.IsLP1Installed and defaults to
            // not installed.
            IsInstalled = SC.GetValue<bool>($"System.SetUp.Is{Module}Installed", false);

            if (IsInstalled)
            {
                InitSerialPort();
            }

            return true;
        }

        /// <summary>
        /// 通过串口连接控制柜
        /// </summary>
        private void InitSerialPort()
        {
            try
            {
                string portName = string.Empty;
                // Without _scRoot the keys are Name.PortName and Name.EnableLogMessage; otherwise
                // they are prefixed with _scRoot and Module.
                if (string.IsNullOrEmpty(_scRoot))
                {
                    portName = SC.GetStringValue($"{Name}.PortName");
                    _enableLog = SC.GetValue<bool>($"{Name}.EnableLogMessage", false);
                }
                else
                {
                    portName = SC.GetStringValue($"{_scRoot}.{Module}.{Name}.PortName");
                    _enableLog = SC.GetValue<bool>($"{_scRoot}.{Module}.{Name}.EnableLogMessage", false);
                }
                _serialPort = new SerialPortEx(portName);
                _serialPort.Delimiter = "\r\n";
                // The receive handler is attached before Connect, so replies arriving right after
                // opening reach OnReceived.
                _serialPort.OnReceivedEvent += OnReceived;
                _serialPort.Connect();
            }
            catch (Exception ex)
            {
                // If the port object was never created, the name in the alarm comes out empty
                // through the null-conditional; IsConnected stays false either way.
                EV.PostAlarmLog(Module, $"{Module} connect IP:{_serialPort?.PortName} failed");
                LOG.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 收到SMIF回复报文处理方法
        /// </summary>
        /// <param name="msg"></param>
        public virtual void OnReceived(string msg)
        {
        }

        /// <summary>
        /// 添加需要执行的指令到消息队列
        /// </summary>
        /// <param name="msg"></param>
        protected void AddActionToQueue(string msg)
        {
            // Commands given while the port is closed are dropped, not held for later.
            if (IsConnected)
                _actionQueue.Enqueue(msg);
        }

        /// <summary>
        /// 情况排队未执行的指令队列
        /// </summary>
        protected void ClearCmdQueue()
        {
            // Drains under the same lock HandleMonitor sends under, so no command is dequeued for
            // sending midway through a clear.
            lock (_locker)
            {
                while (_actionQueue.TryDequeue(out var item)) ;
            }
        }

        /// <summary>
        /// SMIF周期轮询处理，轮询指令队列并逐个下发指令
        /// </summary>
        protected override void HandleMonitor()
        {
            if (!IsInstalled || _serialPort == null)
                return;
            // The trigger fires once when the port goes from open to closed, so the queue clear
            // and alarm happen once per disconnect, not on every pass.
            _trigger.CLK = !_serialPort.IsOpen;
            if (_trigger.Q)
            {
                ClearCmdQueue();
                EV.PostAlarmLog(Module, $"{_serialPort.PortName} Disconnected!");
            }
            lock (_locker)
            {
                // IsDone gates sending so only one command is outstanding; the queue moves on only
                // after derived code sets IsDone true again, typically on its reply.
                if (_serialPort != null && _serialPort.IsOpen && IsDone)
                {
                    if (_actionQueue.Count > 0)
                    {
                        if (_actionQueue.TryDequeue(out var msg))
                        {
                            IsDone = false;
                            SendMessage(msg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 发送报文
        /// </summary>
        /// <param name="msg"></param>
        private void SendMessage(string msg)
        {
            try
            {
                if (IsConnected)
                {
                    _serialPort.Send(msg);
                    // FSR-prefixed commands are sent without an info log; other commands are
                    // logged with CR and LF removed.
                    if (!msg.StartsWith("FSR"))
                        EV.PostInfoLog(Module, "向" + Name + "发送指令:" + msg.Replace("\r", "").Replace("\n", ""));
                }
            }
            catch (System.Exception ex)
            {
                // A send error is only logged; IsDone stays false from HandleMonitor, so the queue
                // waits until IsDone is set true elsewhere.
                LOG.Error(ex.Message);
            }
        }

        /// <summary>
        /// Delegates to the port; the queue, the done flags and IsDone are left as they are.
        /// </summary>
        public virtual void Reset()
        {
            _serialPort?.Reset();
        }

        public virtual void Terminate()
        {
            _serialPort?.Close();
        }

        #endregion
    }
}
