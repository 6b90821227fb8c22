// Stand-in for the TwinCAT.Ads types the RT's TwinCAT link uses besides the client: AdsStream,
// AdsTransMode, AdsNotificationEventArgs, TwinCAT.ConnectionState and
// TwinCAT.ConnectionStateChangedEventArgs (Beckhoff TwinCAT.Ads, not served).
using System.IO;

namespace TwinCAT.Ads
{
    /// <summary>
    /// A fixed-length memory stream that notifications copy their values into.
    /// </summary>
    public class AdsStream : MemoryStream
    {
        public AdsStream(int length) : base(new byte[length])
        {
        }
    }

    /// <summary>
    /// When a notification is sent: on change of the value.
    /// </summary>
    public enum AdsTransMode
    {
        OnChange,
    }

    /// <summary>
    /// One change notification: the value has been copied into DataStream at Offset.
    /// </summary>
    public class AdsNotificationEventArgs
    {
        internal AdsNotificationEventArgs(int notificationHandle, AdsStream dataStream, int offset)
        {
            NotificationHandle = notificationHandle;
            DataStream = dataStream;
            Offset = offset;
        }

        public int NotificationHandle { get; }

        public AdsStream DataStream { get; }

        public int Offset { get; }
    }
}

namespace TwinCAT
{
    public enum ConnectionState
    {
        Disconnected,
        Connected,
        Lost,
    }

    public class ConnectionStateChangedEventArgs : System.EventArgs
    {
        internal ConnectionStateChangedEventArgs(ConnectionState newState)
        {
            NewState = newState;
        }

        public ConnectionState NewState { get; }
    }
}
