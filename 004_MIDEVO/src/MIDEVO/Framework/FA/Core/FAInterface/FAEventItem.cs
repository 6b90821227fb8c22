/*
 * Holds one event's name, an alarm flag and two name-keyed value maps, one of strings and one of
 * objects.
 */
using System.Collections.Generic;

namespace MIDEVO.Framework.FA.Core.FAInterface
{
    public class FAEventItem
    {
        public string EventName { get; set; }

        public Dictionary<string, string> dvid { get; set; }
        public Dictionary<string, object> objDvid { get; set; }
        public bool IsAlarm { get; set; }
    }
}
