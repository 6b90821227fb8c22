namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Temps.Filters
{
    /// <summary>
    /// A filter of a reading stream: Update takes a reading and gives the filtered value, Reset
    /// forgets the readings taken.
    /// </summary>
    public interface IFilter
    {
        double Update(double data);

        void Reset();
    }

    /// <summary>
    /// The filters a temperature reading can pass through, as the FilterType setting names them.
    /// </summary>
    public enum FilterTypes
    {
        None,
        MAF,
        Kalman,
    }
}
