/*
 * Extension shortcuts for Math.Round to a given number of decimals, using its default
 * round-half-to-even mode; floats are rounded as doubles and cast back.
 */
using System;

namespace MIDEVO.Framework.Common.MIDEVO.Framework.Common.Utilities
{
    public static class DoubleExtensions
    {
        public static double Round(this double input, int round)
        {
            return Math.Round(input, round);
        }

        public static float Round(this float input, int round)
        {
            return (float)Math.Round(input, round);
        }
    }
}
