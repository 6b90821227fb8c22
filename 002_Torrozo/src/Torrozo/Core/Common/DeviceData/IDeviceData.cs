namespace Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// A device's published data, which takes the values of another instance of its kind.
    /// </summary>
    public interface IDeviceData
    {
        void Update(IDeviceData data);
    }
}
