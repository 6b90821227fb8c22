namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Hardware
{
    /// <summary>
    /// A multi-channel temperature sensor: the last temperature read of each channel.
    /// </summary>
    public interface ITempSensor
    {
        double[] Temp { get; }
    }
}
