namespace Torrozo.Core.RT.Device
{
    /// <summary>
    /// A device or module of the RT: initialized at start, monitored periodically, reset on the
    /// operator's demand and terminated at stop.
    /// </summary>
    public interface IDevice
    {
        bool Initialize();
        void Monitor();
        void Terminate();
        void Reset();
    }
}
