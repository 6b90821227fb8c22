// Stand-in for SciChart's SciChart.Core assembly (the chart vendor's general helpers, not served as
// a package): only the ForEachDo extension that GemManager calls. A plain net48 library, no WPF,
// so the Runtime project can reference it.
using System;
using System.Collections.Generic;

namespace SciChart.Core.Extensions
{
    /// <summary>
    /// Extensions on sequences.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Calls the action on each item of the sequence, in order.
        /// </summary>
        public static void ForEachDo<T>(this IEnumerable<T> enumerable, Action<T> operation)
        {
            foreach (T item in enumerable)
            {
                operation(item);
            }
        }
    }
}
