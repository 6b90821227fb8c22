using System;
using Torrozo.RT;

namespace Torrozo.Tests
{
    /// <summary>
    /// The RT started once in the test process, as Program.Main starts it.
    /// </summary>
    public static class Rt
    {
        private static readonly Lazy<bool> _started = new Lazy<bool>(() =>
        {
            Program.Start();
            return true;
        });

        public static void Started()
        {
            _ = _started.Value;
        }
    }
}
