namespace MIDEVO.Framework.Common.Equipment
{
    /// <summary>
    /// The equipment's modules. A load port's number is its value, so (ModuleName)1 is LP1.
    /// </summary>
    public enum ModuleName
    {
        System = 0,
        LP1 = 1,
        LP2 = 2,
        PM1,
        SMIFA,
        SMIFB,
        LoadLock,
        CassAL,
        CassAR,
        CassBL,
    }
}
