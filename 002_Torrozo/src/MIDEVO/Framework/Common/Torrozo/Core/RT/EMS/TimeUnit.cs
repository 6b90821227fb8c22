using System;

namespace MIDEVO.Framework.Common.Torrozo.Core.RT.EMS
{
    /// <summary>
    /// The unit a plan's times are shown in.
    /// </summary>
    public enum TimeUnit
    {
        Seconds,
        Minutes,
        Hours,
        Days,
    }

    public static class DateTimeHelper
    {
        /// <summary>
        /// The time from one date to another in the unit, negative when "to" is earlier.
        /// </summary>
        public static double DateTimeSubtraction(DateTime from, DateTime to, TimeUnit unit)
        {
            return SecondsTransform((to - from).TotalSeconds, unit);
        }

        /// <summary>
        /// Seconds expressed in the unit: 7200 seconds are 2 hours.
        /// </summary>
        public static double SecondsTransform(double seconds, TimeUnit unit)
        {
            switch (unit)
            {
                case TimeUnit.Minutes: return seconds / 60;
                case TimeUnit.Hours: return seconds / 3600;
                case TimeUnit.Days: return seconds / 86400;
                default: return seconds;
            }
        }
    }
}
