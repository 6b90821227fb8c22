namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MFCs
{
    /// <summary>
    /// A gas flow controller: its measured flow and the flow it is set to, in its unit.
    /// </summary>
    public interface IMfc
    {
        double FeedBack { get; }

        double SetPoint { get; set; }
    }
}
