// Stand-in for TwinCAT.Ads.TcAdsClient (Beckhoff TwinCAT.Ads, not served): the ADS client, talking
// to the PLC held in memory at the address it connects to (AdsPlc). Notifications arrive one after
// another on a pool thread, as they do from the ADS router.
using System;
using System.Threading.Tasks;
using TwinCAT;

namespace TwinCAT.Ads
{
    public class TcAdsClient
    {
        private readonly object _queueLocker = new object();
        private Task _queue = Task.CompletedTask;
        private AdsPlc _plc;
        private ConnectionState _state = ConnectionState.Disconnected;

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        public event EventHandler<AdsNotificationEventArgs> AdsNotification;

        /// <summary>
        /// Connects to the PLC at this AMS address and port; ConnectionStateChanged tells whether it runs.
        /// </summary>
        public void Connect(string netId, int port)
        {
            _plc = AdsPlc.At(netId, port);
            _plc.Attach(this);
            SetState(_plc.Running ? ConnectionState.Connected : ConnectionState.Lost);
        }

        /// <summary>
        /// Throws when the PLC does not answer.
        /// </summary>
        public void ReadState()
        {
            Plc().CheckRunning();
        }

        public int CreateVariableHandle(string variableName)
        {
            return Plc().CreateHandle(variableName);
        }

        public int AddDeviceNotification(string variableName, AdsStream dataStream, int offset, int length, AdsTransMode transMode, int cycleTime, int maxDelay, object userData)
        {
            return Plc().AddNotification(this, variableName, dataStream, offset, length);
        }

        public void WriteAny(int variableHandle, object value)
        {
            var plc = Plc();
            plc.Store(plc.SymbolOf(variableHandle), AdsPlc.ToBytes(value));
        }

        public object ReadAny(int variableHandle, Type type)
        {
            var plc = Plc();
            return plc.Read(plc.SymbolOf(variableHandle), type);
        }

        internal void SetState(ConnectionState state)
        {
            if (_state == state)
                return;
            _state = state;
            ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(state));
        }

        /// <summary>
        /// Queues a notification: its bytes are copied into the stream just before it is raised.
        /// </summary>
        internal void Notify(int handle, AdsStream stream, int offset, int length, byte[] value)
        {
            lock (_queueLocker)
            {
                _queue = _queue.ContinueWith(_ =>
                {
                    byte[] slice = new byte[length];
                    Array.Copy(value, slice, Math.Min(length, value.Length));
                    stream.Position = offset;
                    stream.Write(slice, 0, length);
                    AdsNotification?.Invoke(this, new AdsNotificationEventArgs(handle, stream, offset));
                }, TaskScheduler.Default);
            }
        }

        private AdsPlc Plc()
        {
            if (_plc == null)
                throw new InvalidOperationException("ADS error 1861: not connected");
            return _plc;
        }
    }
}
