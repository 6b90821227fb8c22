using Torrozo.Core.RT.DBCore;

namespace MIDEVO.Framework.Common.DBCore
{
    /// <summary>
    /// The deposited thickness of a PM since a maintenance start date.
    /// </summary>
    public class ThinknessDataRecorder
    {
        public static void InsertPMThinkness(string startDate, string module, double thickness)
        {
            DB.Insert("INSERT INTO pm_thickness_data2 (startdate, pm_name, thickness) VALUES (@p0, @p1, @p2)", startDate, module, thickness);
        }
    }
}
