namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Temps.Filters
{
    public abstract partial class FilterBase
    {
        /// <summary>
        /// The filtered value for the reading just buffered; may throw, Update then gives the raw
        /// reading.
        /// </summary>
        protected abstract double HandleFilter(double data);
    }
}
