/*
 * Checks the IO layer against the PLC at PM1's configured address and port. Outputs set through
 * IO.DO and IO.AO must appear in the PLC's MAIN.PM1.IO symbols. Inputs written in the PLC must
 * come back through IO.DI and IO.AI. Setting changes are pushed to the PLC, and read-back
 * mismatches are counted in RT.log through ManagerTests.ReadLog while WithoutSimulatorMode has
 * simulator mode off. The last test builds a module of its own to show that writes are refused
 * while its PLC is stopped.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using MIDEVO.Framework.Common.Twincat;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.SCCore;
using TwinCAT.Ads;
using Xunit;

namespace Torrozo.Tests
{
    /// <summary>
    /// IO and the PLC link as the start joins them, against the PLC stand-in at PM1's address.
    /// </summary>
    public class IoTests
    {
        private readonly AdsPlc _plc;

        public IoTests()
        {
            Rt.Started();
            // A direct handle on the PLC that PM1 uses, so the test can read and write its symbols
            // beside the IO layer.
            _plc = AdsPlc.At(SC.GetStringValue("Twincat.PM1.Address"), SC.GetValue<int>("Twincat.PM1.Port"));
        }

        [Fact]
        public void OutputWrittenByNameReachesItsPlcSymbol()
        {
            var shutter = IO.DO["PM1.doShutterOpen"];
            // Writing the opposite of the current value makes sure the PLC symbol really changes.
            bool next = !shutter.Value;

            Assert.True(shutter.SetValue(next, out string reason), reason);
            IO.AO["PM1.aoHeaterSetPoint"].FloatValue = 123.5f;

            Assert.Equal(next, _plc.Read("MAIN.PM1.IO.doShutterOpen", typeof(bool)));
            Assert.Equal(123.5f, _plc.Read("MAIN.PM1.IO.aoHeaterSetPoint", typeof(float)));
        }

        [Fact]
        public void InputChangedInThePlcIsReadBackThroughItsAccessor()
        {
            _plc.Write("MAIN.PM1.IO.diShutterClose", true);
            _plc.Write("MAIN.PM1.IO.aiChamberPressure", 12.5f);
            _plc.Write("MAIN.PM1.IO.aiHeaterPower", (short)300);

            // Inputs reach the accessors by polling, so each read waits up to ten seconds.
            Assert.True(Until(() => IO.DI["PM1.diShutterClose"].Value));
            Assert.True(Until(() => IO.AI["PM1.aiChamberPressure"].FloatValue == 12.5f));
            Assert.True(Until(() => IO.AI["PM1.aiHeaterPower"].Value == 300));
        }

        [Fact]
        public void SettingChangedIsPushedToThePlcAndReadBack()
        {
            // Keeps the value in 11..510. The PLC's PV is given the same value first, and with it
            // no mismatch is logged.
            int next = SC.GetValue<int>("PM1.Process.PumpDownTime") % 500 + 11;
            _plc.Write("MAIN.PM1.Process.PumpDownTime.PV", next);

            int errors = WithoutSimulatorMode(() => SC.SetItemValue("PM1.Process.PumpDownTime", next), "PM1.Process.PumpDownTime");

            Assert.Equal(next, _plc.Read("MAIN.PM1.Process.PumpDownTime.SV", typeof(int)));
            Assert.Equal(0, errors);
        }

        [Fact]
        public void SettingNotTakenByThePlcIsLogged()
        {
            // Here the PLC's PV is left alone: the SV still takes the new value, but exactly one
            // mismatch is logged.
            double next = SC.GetValue<double>("PM1.Process.BasePressure") % 9 + 1;

            int errors = WithoutSimulatorMode(() => SC.SetItemValue("PM1.Process.BasePressure", next), "PM1.Process.BasePressure");

            Assert.Equal(next, _plc.Read("MAIN.PM1.Process.BasePressure.SV", typeof(double)));
            Assert.Equal(1, errors);
        }

        [Fact]
        public void WriteIsRefusedWithItsReasonWhileThePlcIsNotConnected()
        {
            // A module on a PLC of its own, linked and mapped as the start does it.
            var plc = AdsPlc.At("127.0.0.2.1.1", 851);
            // The manager is registered under module "Test" before IO.Initialize loads a map
            // naming that module, and it is started only afterwards.
            var ado = new TwincatAdoManager();
            ado.Initialize("127.0.0.2.1.1", 851);
            TwincatAdoObjectManager.Instance.InitializeModuleAdoManager("Test", ado);
            string map = Path.GetTempFileName();
            File.WriteAllText(map, "<IoMap><Module name='Test'><DO name='doPump' symbol='MAIN.Test.doPump' /></Module></IoMap>");
            IO.Initialize(map);
            // The map file is deleted as soon as IO.Initialize returns, so the map has to be read
            // during that call.
            File.Delete(map);
            ado.Start();
            var pump = IO.DO["Test.doPump"];

            // With the PLC stopped the write fails, the reason says it is not connected, and the
            // output stays false. After the restart the same write succeeds.
            plc.Running = false;
            Assert.False(pump.SetValue(true, out string reason));
            Assert.Contains("not connected", reason);
            Assert.False(pump.Value);

            plc.Running = true;
            Assert.True(pump.SetValue(true, out reason), reason);
            Assert.Equal(true, plc.Read("MAIN.Test.doPump", typeof(bool)));
        }

        /// <summary>
        /// Runs the change with simulator mode off, so that a read-back mismatch is logged, and
        /// gives how many mismatches of the setting it logged.
        /// </summary>
        private static int WithoutSimulatorMode(Func<bool> change, string setting)
        {
            string error = $"Twincat write variable {setting} error";
            // Counts matches already in the log, so lines from earlier tests and runs are not
            // counted.
            int before = Count(error);
            SC.SetItemValue("System.IsSimulatorMode", false);
            try
            {
                Assert.True(change());
            }
            finally
            {
                // Turned back on even when the change fails, so later tests still run with
                // simulator mode on.
                SC.SetItemValue("System.IsSimulatorMode", true);
            }
            return Count(error) - before;
        }

        private static int Count(string text)
        {
            // Counts the log lines that contain the text.
            return ManagerTests.ReadLog().Split('\n').Count(l => l.Contains(text));
        }

        private static bool Until(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 5 ms and gives up with false after ten seconds.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 10000)
                    return false;
                Thread.Sleep(5);
            }
            return true;
        }
    }
}
