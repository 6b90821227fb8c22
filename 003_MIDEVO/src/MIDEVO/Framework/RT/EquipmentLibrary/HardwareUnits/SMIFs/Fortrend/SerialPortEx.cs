/*
 * Wraps a serial port and turns the text it receives into delimiter-terminated messages raised
 * through OnReceivedEvent. On .NET, the System.IO.Ports port raises DataReceived; under Mono, the
 * port is opened as a device file and read on a background thread. Both paths feed the same
 * buffer, which is split on Delimiter. Every constructor wires the port events and starts a
 * 3-second job that makes one reopen attempt on a closed port, then waits for Reset before trying
 * again. Connect applies the line settings before opening, Close shuts whichever stream is in use,
 * and Send writes UTF-8 bytes.
 */
using Torrozo.Core.Util;
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;
using Torrozo.Core.RT.Log;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.SMIFs.Fortrend
{
    public class SerialPortEx
    {
        /// <summary>
        /// Permits one reopen attempt by OnMonitor. It starts true, so the first tick may open the
        /// port; it is cleared before each attempt and set again only by Reset.
        /// </summary>
        private bool _retryConnect = true;
        private PeriodicJob _monitorThread;

        #region Field

        public event Action<string> OnReceivedEvent;

        private readonly SerialPort _serialPort = new();
        private string _portName = "COM1";
        private int _baudRate = 9600;
        private Parity _parity = Parity.None;
        private StopBits _stopBits = StopBits.One;
        private int _dataBits = 8;

        /// <summary>
        /// Public and changeable; OnDataReceived splits on it, and each raised message keeps it at
        /// its end.
        /// </summary>
        public string Delimiter = "\r\n";

        /// <summary>
        /// Mono's SerialPort opens no pseudo-terminal (its modem-line calls fail there) and raises no
        /// DataReceived: under Mono the port is opened as a device file, without the line settings
        /// (a pseudo-terminal has none), and read on its own thread.
        /// </summary>
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;
        /// <summary>
        /// Holds the open Mono stream and is null while the port is closed. Under Mono, IsOpen
        /// depends only on this field, and Receive compares against it to tell whether its own
        /// stream is still the current one.
        /// </summary>
        private UnixStream _stream;
        #endregion

        #region Attribute

        /// <summary>
        /// 串口名称
        /// </summary>
        public string PortName
        {
            get { return _portName; }
            set { _portName = value; }
        }
        /// <summary>
        /// 波特率
        /// </summary>
        public int BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }
        /// <summary>
        /// 检验位
        /// </summary>
        public Parity Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }
        /// <summary>
        /// 数据位
        /// </summary>
        public int DataBits
        {
            get { return _dataBits; }
            set { _dataBits = value; }
        }
        /// <summary>
        /// 停止位
        /// </summary>
        public StopBits StopBits
        {
            get { return _stopBits; }
            set { _stopBits = value; }
        }
        /// <summary>
        /// 串口状态
        /// </summary>
        public bool IsOpen => IsMono ? _stream != null : _serialPort != null && _serialPort.IsOpen;

        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public SerialPortEx()
        {
            BoundEvents();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="portName">串口名称</param>
        public SerialPortEx(string portName)
        {
            _portName = portName;
            BoundEvents();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="portName">串口名称</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="parity">检验位</param>
        /// <param name="dataBits">数据位</param>
        /// <param name="stopBits">停止位</param>
        public SerialPortEx(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            _portName = portName;
            _baudRate = baudRate;
            _parity = parity;
            _dataBits = dataBits;
            _stopBits = stopBits;
            BoundEvents();
        }

        public SerialPortEx(string portName, int baudRate, string parity, int dataBits, string stopBits)
        {
            _portName = portName;
            _baudRate = baudRate;
            _dataBits = dataBits;
            _parity = (Parity)Enum.Parse(typeof(Parity), parity);
            _stopBits = (StopBits)Enum.Parse(typeof(StopBits), stopBits);
            BoundEvents();
        }

        /// <summary>
        /// bound events
        /// </summary>
        private void BoundEvents()
        {
            _serialPort.DataReceived += OnDataReceived;
            _serialPort.ErrorReceived += OnErrorReceived;
            // Every instance starts its own reconnect job with a 3000 ms period.
            _monitorThread = new PeriodicJob(3000, OnMonitor, _serialPort.PortName ?? "", true, true);
        }
        #endregion
        /// <summary>
        /// 动作
        /// </summary>
        /// <returns></returns>
        public void Reset()
        {
            _retryConnect = true;
        }
        /// <summary>
        /// 动作
        /// </summary>
        /// <returns></returns>
        private bool OnMonitor()
        {
            try
            {
                // Exceptions from Open are swallowed, and _retryConnect stays false, so after a
                // failed attempt no further attempts happen until Reset is called. On .NET, Open
                // uses whatever settings Connect last applied to _serialPort.
                if (!IsOpen)
                {
                    if (_retryConnect)
                    {
                        _retryConnect = false;
                        Open();
                        if (IsOpen)
                        {
                            LOG.Info($"Retry Connect {"PortName : " + _serialPort?.PortName} success");
                        }
                    }
                }
            }
            catch (Exception e)
            {

            }
            return true;
        }
        /// <summary>
        /// 串口接收事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // ReadExisting returns whatever text is buffered, which can be part of one message or
            // several; the string overload reassembles them.
            OnDataReceived(_serialPort.ReadExisting());
        }

        /// <summary>
        /// For example, if the buffer holds "AB" and "C\r\nD" arrives, the method raises "ABC\r\n"
        /// and keeps "D" for the next call.
        /// </summary>
        private void OnDataReceived(string data)
        {
            _buffer.Append(data);
            string str = _buffer.ToString();
            int index;
            while ((index = str.IndexOf(Delimiter)) != -1)
            {
                string dataStr = str.Substring(0, index + Delimiter.Length);
                _buffer.Remove(0, index + Delimiter.Length);
                str = _buffer.ToString();
                // Handlers run on the thread that read the data: the SerialPort event thread or
                // the Mono receive thread.
                OnReceivedEvent?.Invoke(dataStr);
            }
        }

        private StringBuilder _buffer = new();

        /// <summary>
        /// 串口错误事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void OnErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            LOG.Error(_serialPort.PortName + e.ToString());
        }
        /// <summary>
        /// 连接
        /// </summary>
        /// <returns></returns>
        public void Connect()
        {
            try
            {
                // The port is closed first because SerialPort refuses buffer-size changes while
                // open, and this also lets Connect be called again to apply new settings.
                if (IsOpen)
                {
                    Close();
                }
                _serialPort.PortName = _portName;
                _serialPort.BaudRate = _baudRate;
                _serialPort.Parity = _parity;
                _serialPort.DataBits = _dataBits;
                _serialPort.StopBits = _stopBits;
                _serialPort.ReadBufferSize = 4096;
                _serialPort.WriteBufferSize = 4096;
                Open();
            }
            catch (Exception ex)
            {
                // A failed open is only logged; IsOpen stays false.
                LOG.Error(ex.Message, ex);
            }
        }
        /// <summary>
        /// Opens the port; under Mono as a device file read by its own thread.
        /// </summary>
        private void Open()
        {
            if (!IsMono)
            {
                _serialPort.Open();
                return;
            }
            // O_NOCTTY stops the device from becoming the process's controlling terminal; the next
            // call throws when open returns -1.
            int fd = Syscall.open(_portName, OpenFlags.O_RDWR | OpenFlags.O_NOCTTY);
            UnixMarshal.ThrowExceptionForLastErrorIf(fd);
            var stream = new UnixStream(fd, true);
            _stream = stream;
            // Each open starts a new background thread tied to that stream, so it does not keep
            // the process alive.
            new Thread(() => Receive(stream)) { Name = _portName, IsBackground = true }.Start();
        }

        /// <summary>
        /// Reads the port under Mono; when the line fails (the far end is gone) the port is closed.
        /// </summary>
        private void Receive(UnixStream stream)
        {
            var buffer = new byte[4096];
            try
            {
                int count;
                // Read returns 0 at end of file, which ends the loop; each chunk is decoded as
                // ASCII on its own.
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    OnDataReceived(Encoding.ASCII.GetString(buffer, 0, count));
            }
            catch (Exception e)
            {
                // After Close or a reopen, _stream no longer refers to this stream, so an old
                // thread neither logs its read failure nor closes the newer stream.
                if (_stream == stream)
                    LOG.Error(_portName + " " + e.Message);
            }
            if (_stream == stream)
                Close();
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        public void Close()
        {
            try
            {
                if (_stream != null)
                {
                    _stream.Close();
                    // Setting the field to null marks the Mono port as closed for IsOpen and tells
                    // the receive thread its stream is no longer current.
                    _stream = null;
                }
                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }
            }
            catch (Exception e)
            {
                LOG.Error(e.Message, e);
            }
        }
        /// <summary>
        /// 清缓冲区
        /// </summary>
        public void DiscardBuffer()
        {
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();
        }
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="sendMsg"></param>
        /// <returns></returns>
        public bool Send(string sendMsg)
        {
            try
            {
                if (IsOpen)
                {
                    // Returns true once the write call returns, and false when the port is closed
                    // or the write throws; both failures are logged.
                    var data = Encoding.UTF8.GetBytes(sendMsg);
                    if (IsMono)
                        _stream.Write(data, 0, data.Length);
                    else
                        _serialPort.Write(data, 0, data.Length);
                    return true;
                }
                LOG.Error(_serialPort.PortName + " is not open");
                return false;
            }
            catch (Exception e)
            {
                LOG.Error(e.Message, e);
                return false;
            }
        }
    }
}
