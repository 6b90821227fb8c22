namespace MIDEVO.Framework.Common.SubstrateTrackings
{
    /// <summary>
    /// What a carrier holds.
    /// </summary>
    public enum CarrierType
    {
        Wafer,
        Tray,
    }
}
