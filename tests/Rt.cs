using System;
using Torrozo.RT;

// The test classes run one after another: under Mono, test classes starting together (loading and
// compiling their code at once) now and then crashed the test host natively.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Torrozo.Tests
{
    /// <summary>
    /// The RT started once in the test process, as Program.Main starts it.
    /// </summary>
    public static class Rt
    {
        private static readonly Lazy<bool> _started = new Lazy<bool>(() =>
        {
            // Tests wait on pool threads; the PLC stand-in notifies on them too.
            System.Threading.ThreadPool.SetMinThreads(32, 32);
            // The far ends of the devices, started before the RT as the README says.
            DeviceEnds.Start();
            Program.Start();
            return true;
        });

        public static void Started()
        {
            _ = _started.Value;
        }
    }
}
