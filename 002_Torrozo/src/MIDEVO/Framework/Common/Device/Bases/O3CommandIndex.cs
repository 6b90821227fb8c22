/*
 * Enumerates device commands as integer indices counted upward from zero.
 */
using Torrozo.Core.RT.Device;



namespace MIDEVO.Framework.Common.Device.Bases
{
    public enum O3CommandIndex
    {
        /// <summary>
        /// Later members count up implicitly, so ReadRDStatus is 4.
        /// </summary>
        RunOnOff = 0,
        ReadRunningStatus,
            SetPowerSV,
        ReadPPower,
        ReadRDStatus,
    }


}
