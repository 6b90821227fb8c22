/*
 * Static, process-wide slots for a menu name, a change-pending flag that starts false, and one
 * wafer-history entry.
 */
using MIDEVO.Framework.Common.CommonData;

namespace MIDEVO.Framework.Common.CommonData
{
    public class Anychange
    {
        public static string menuname { get; set; }
        public static bool needchange { get; set; } = false;

        public static WaferHistoryWafer args { get; set; }
    }

}
