/*
 * Holds one event to report: its name, named data values in objDvid, and an alarm flag.
 */
using System.Collections.Generic;

namespace MIDEVO.Framework.FA.Core.FAInterface
{

    public class FAEventItem
    {
        public string EventName { get; set; }
        public Dictionary<string, object> objDvid { get; set; }
        public bool IsAlarm { get; set; }


    }
}
