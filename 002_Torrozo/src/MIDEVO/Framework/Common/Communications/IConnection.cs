namespace MIDEVO.Framework.Common.Communications
{
    /// <summary>
    /// A device reached over a link (serial, TCP, a camera SDK): its address and connection state.
    /// </summary>
    public interface IConnection
    {
        string Address { get; }

        bool IsConnected { get; }

        bool Connect();

        bool Disconnect();
    }
}
