namespace MIDEVO.Framework.Common.Device.Bases
{
    /// <summary>
    /// What a signal tower lamp is asked to do; Off is the state a lamp starts in.
    /// </summary>
    public enum TowerLightStatus
    {
        Off,
        On,
        Flash,
    }

    /// <summary>
    /// The kind of a signal tower lamp: a Single lamp flashes a set number of times, then goes off.
    /// </summary>
    public enum LightType
    {
        Single,
    }
}
