namespace Torrozo.Core.RT.Device.Devices
{
    /// <summary>
    /// A valve that can be turned open (true) or closed (false).
    /// </summary>
    public interface IValve
    {
        bool TurnValve(bool isOn, out string reason);
    }
}
