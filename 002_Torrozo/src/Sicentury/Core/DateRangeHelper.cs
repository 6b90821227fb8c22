using System;
using System.Collections.Generic;

namespace Sicentury.Core
{
    /// <summary>
    /// A time range from Start to End.
    /// </summary>
    public class DateRangeHelper
    {
        public DateRangeHelper(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }
        public DateTime End { get; }
        public TimeSpan Diff => End - Start;

        /// <summary>
        /// Cuts the range into slices of at most the given hours, also cut at midnight, so each
        /// slice lies within one day (the data is stored in one table per day).
        /// </summary>
        public static IEnumerable<DateRangeHelper> SplitInToHours(DateRangeHelper range, int hours)
        {
            var slices = new List<DateRangeHelper>();
            DateTime start = range.Start;
            while (start < range.End)
            {
                DateTime end = start.AddHours(hours);
                if (start.Date.AddDays(1) < end)
                    end = start.Date.AddDays(1);
                if (range.End < end)
                    end = range.End;
                slices.Add(new DateRangeHelper(start, end));
                start = end;
            }
            return slices;
        }
    }
}
