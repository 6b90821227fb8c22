/*
 * Exercises the gas devices of a running PM1 setup by writing simulated PLC inputs over ADS,
 * starting named operations such as PM1.Mfc2.SetParameters with string arguments, and polling
 * published values through DATA or reading device objects from DEVICE. Each test sets the inputs
 * first, then invokes operations and waits with Until for values that update asynchronously.
 * SetFlows, Flow and Volume turn between sccm and the IO or published values. The PLC connection
 * and device state carry over between tests, so tests put setpoints, scales and the Running flag
 * back when they finish.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MfcCalculation;
using Newtonsoft.Json;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.DBCore;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Device.Unit;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using TwinCAT.Ads;
using Xunit;

namespace Torrozo.Tests
{
    /// <summary>
    /// The gas devices of the device file (MFCs, MFM, valves, flow per line, gas volumes), as the
    /// start creates them, driven through their operations and the PLC stand-in's IO.
    /// </summary>
    public class GasTests
    {
        /// <summary>
        /// Connection through which tests write inputs, read outputs and stop or start the PLC.
        /// </summary>
        private readonly AdsPlc _plc;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test method.
        /// </summary>
        public GasTests()
        {
            Rt.Started();
            _plc = AdsPlc.At(SC.GetStringValue("Twincat.PM1.Address"), SC.GetValue<int>("Twincat.PM1.Port"));
        }

        [Fact]
        public async Task MfcRampsItsOutputToTheTargetOverTheRampTime()
        {
            // Zeroing the input first means the ramp is timed from a known feedback of 0.
            _plc.Write("MAIN.PM1.IO.aiMfc2Flow", 0f);
            Assert.True(await Until(() => (double)DATA.Poll("PM1.Mfc2.Feedback") == 0));
            var watch = Stopwatch.StartNew();

            // Target 400 over a ramp of 1 s; at about 400 ms a linear ramp gives about 160, and
            // the 80 to 320 range allows for timing jitter.
            Assert.True(OP.DoOperation("PM1.Mfc2.SetParameters", "400;1"));
            Assert.True(await Until(() => watch.ElapsedMilliseconds > 400));
            double half = (double)DATA.Poll("PM1.Mfc2.SetPoint");
            Assert.InRange(half, 80, 320);

            Assert.True(await Until(() => (double)DATA.Poll("PM1.Mfc2.SetPoint") == 400));
            // The full target is reached only once the whole ramp time has passed.
            Assert.True(watch.ElapsedMilliseconds >= 1000);
            // Output is 400 / 100 = 4 V, the same 0..10 V to 0..1000 sccm mapping as SetFlows.
            Assert.True(await Until(() => (float)_plc.Read("MAIN.PM1.IO.aoMfc2Flow", typeof(float)) == 4f));
            var data = (AITMfcData)DATA.Poll("PM1.Mfc2.DeviceData");
            Assert.Equal((400.0, 1.0, 1000.0, "H2"), (data.SetPoint, data.Ramping, data.Scale, data.DisplayName));

            // A target of 1200 lies above the 1000 scale and must be refused.
            Assert.False(OP.DoOperation("PM1.Mfc2.Ramp", "1200"));
            // Back to zero so later tests start with no flow.
            Assert.True(OP.DoOperation("PM1.Mfc2.SetMfcFlow", "0"));
            Assert.True(await Until(() => (float)_plc.Read("MAIN.PM1.IO.aoMfc2Flow", typeof(float)) == 0));
        }

        [Fact]
        public async Task MfcOutOfToleranceWarnsThenAlarmsAfterTheTableDelayAndRefusesFlowUntilReset()
        {
            var mfc = DEVICE.GetDevice<IoMfc4>("PM1.Mfc2");
            _plc.Write("MAIN.PM1.IO.aiMfc2Flow", 0f);
            var watch = Stopwatch.StartNew();

            // The input stays at 0 while the setpoint is 400, so the feedback stays out of
            // tolerance for the whole test.
            Assert.True(OP.DoOperation("PM1.Mfc2.SetParameters", "400;0;1"));
            // At 200 ms the warning delay has not yet run out.
            await Task.Delay(200);
            Assert.False(mfc.AlarmToleranceWarning.IsTriggered);
            Assert.True(await Until(() => mfc.AlarmToleranceWarning.IsTriggered));
            Assert.InRange(watch.ElapsedMilliseconds, 950, 2500);
            Assert.False(mfc.HasAlarm);
            Assert.True(await Until(() => mfc.HasAlarm));
            Assert.InRange(watch.ElapsedMilliseconds, 1450, 3000);
            // While the alarm is on, a new setpoint is refused.
            Assert.False(OP.DoOperation("PM1.Mfc2.SetParameters", "100"));

            // After Reset the alarm clears and the setpoint is taken again.
            mfc.Reset();
            Assert.False(mfc.AlarmToleranceAlarm.IsTriggered);
            Assert.True(OP.DoOperation("PM1.Mfc2.SetParameters", "0;0;9"));
        }

        [Fact]
        public async Task MfmTakesItsSetPointWithTheAlarmTable()
        {
            // The MFM input is written as a short, where the MFC inputs take floats; at N2 scale
            // 100 the raw 50 reads as 50.
            _plc.Write("MAIN.PM1.IO.aiMfm1Flow", (short)50);
            Assert.True(await Until(() => (double)DATA.Poll("PM1.Mfm1.Feedback") == 50));

            // A setpoint equal to the feedback keeps the flow inside the band.
            Assert.True(OP.DoOperation("PM1.Mfm1.SetParameters", "50;1"));

            Assert.Equal(50f, DATA.Poll("PM1.Mfm1.SetPoint"));
            // Waiting longer than the warning delay makes the untriggered check meaningful.
            await Task.Delay(1200);
            Assert.False(DEVICE.GetDevice<IoMfm>("PM1.Mfm1").AlarmToleranceWarning.IsTriggered);
            Assert.True(OP.DoOperation("PM1.Mfm1.SetParameters", "0"));

            // With the N2 scale twice the physical one, the band follows the setpoint in flow units.
            SC.SetItemValue("PM1.MFM.Mfm1.N2Scale", 200.0);
            try
            {
                // The same raw 50 now reads as 50 * 200 / 100 = 100.
                Assert.True(await Until(() => (double)DATA.Poll("PM1.Mfm1.Feedback") == 100));
                Assert.True(OP.DoOperation("PM1.Mfm1.SetParameters", "100;1"));
                await Task.Delay(1200);
                Assert.False(DEVICE.GetDevice<IoMfm>("PM1.Mfm1").AlarmToleranceWarning.IsTriggered);
            }
            finally
            {
                // Restored in finally so later tests see the default scale even if an assert
                // fails.
                SC.SetItemValue("PM1.MFM.Mfm1.N2Scale", 100.0);
                OP.DoOperation("PM1.Mfm1.SetParameters", "0");
            }
        }

        [Fact]
        public async Task ValvesTurnByTheUiOperationAndByFlowMode()
        {
            Assert.True(OP.DoOperation("PM1.V2.GVTurnValve", true));
            // The UI operation drives the digital output and the status that is published.
            Assert.Equal(true, _plc.Read("MAIN.PM1.IO.doV2", typeof(bool)));
            Assert.Equal(true, DATA.Poll("PM1.V2.Status"));
            Assert.Equal("PM1.V2", ((AITValveData)DATA.Poll("PM1.V2.DeviceData")).UniqueName);

            // Run mode opens V1 and closes V2, and Vent does the reverse.
            Assert.True(OP.DoOperation("PM1.FlowMode.SetValve", "Run"));
            Assert.Equal((true, false), ((bool)_plc.Read("MAIN.PM1.IO.doV1", typeof(bool)), (bool)_plc.Read("MAIN.PM1.IO.doV2", typeof(bool))));
            Assert.True(OP.DoOperation("PM1.FlowMode.SetValve", "Vent"));
            Assert.Equal((false, true), ((bool)_plc.Read("MAIN.PM1.IO.doV1", typeof(bool)), (bool)_plc.Read("MAIN.PM1.IO.doV2", typeof(bool))));
            // Running is restored before the assert, so a failure cannot leave the PLC stopped for
            // later tests.
            _plc.Running = false;
            bool switched = OP.DoOperation("PM1.FlowMode.SetValve", "Run");
            _plc.Running = true;
            Assert.False(switched);

            // Status follows the open input, not only the output.
            _plc.Write("MAIN.PM1.IO.diV1Open", true);
            Assert.True(await Until(() => (bool)DATA.Poll("PM1.V1.Status")));
        }

        [Fact]
        public async Task FlowPerLineSumsTheMfcsOfTheLinesWhoseValvesMatch()
        {
            // In order: Mfc1 250, Mfc3 30, Mfc4 10, Mfc5 100, Mfc6 40 sccm.
            SetFlows(250, 30, 10, 100, 40);
            _plc.Write("MAIN.PM1.IO.diV1Open", true);
            Assert.True(OP.DoOperation("PM1.V2.GVTurnValve", false));
            Assert.True(OP.DoOperation("PM1.V3.GVTurnValve", true));
            Assert.True(OP.DoOperation("PM1.V4.GVTurnValve", true));

            Assert.True(await Until(() => Flow("Ar_Run") == 250 && Flow("Ar_Vent") == 0));
            // The inputs pass through volts as floats, so the sums are compared within 1e-3
            // instead of exactly.
            Assert.True(await Until(() => Math.Abs(Flow("PN2_Run") - 110) < 1e-3));
            Assert.True(await Until(() => Math.Abs(Flow("PN2_Vent") - 110) < 1e-3 && (double)DATA.Poll("PM1.Flow.PN2_Vent.FeedBackSpecial") == 50));

            // Turning V2 on moves Ar's 250 from the Run line to the Vent line.
            Assert.True(OP.DoOperation("PM1.V2.GVTurnValve", true));
            Assert.True(await Until(() => Flow("Ar_Run") == 0 && Flow("Ar_Vent") == 250));

            // Mfc3 and Mfc4 go to zero, and the expected drop to 100 shows how much they added to
            // PN2_Run.
            SetFlows(250, 0, 0, 100, 40);
            Assert.True(await Until(() => Flow("PN2_Run") == 100));
        }

        [Fact]
        public async Task GasVolumeQueryAddsTheRecordedRunFlowAcrossMidnight()
        {
            var day = new DateTime(2001, 2, 3);
            // Drops both day tables so that the sum holds only the four records made here.
            DB.ExecuteNonQuery("DROP TABLE IF EXISTS \"20010203.PM1\", \"20010204.PM1\"", false);
            SetFlows(300, 0, 0, 0, 0);
            _plc.Write("MAIN.PM1.IO.diV1Open", true);
            Assert.True(OP.DoOperation("PM1.V2.GVTurnValve", false));
            Assert.True(await Until(() => Flow("Ar_Run") == 300));
            // Records at 23:59:58, 23:59:59, 00:00:00 and 00:00:01, two in each day's table.
            foreach (int second in new[] { -2, -1, 0, 1 })
                DataRecorder.Instance.Record(day.AddDays(1).AddSeconds(second));

            // The window of plus or minus 10 s spans both days.
            Assert.True(OP.DoOperation("PM1.FlowName.Query", "Ar", day.AddDays(1).AddSeconds(-10), day.AddDays(1).AddSeconds(10)));

            // Four readings of 300 sccm held one second each, in sccm * s times 1.66667e-7.
            Assert.True(await Until(() => Math.Abs(Volume("Ar").RunVolume - 4 * 300 * 1.66667e-7) < 1e-12));
            Assert.Equal(0, Volume("Ar").VentVolume);
        }

        /// <summary>
        /// Each value is in sccm and is written as volts, so 250 sccm becomes 2.5.
        /// </summary>
        private void SetFlows(float mfc1, float mfc3, float mfc4, float mfc5, float mfc6)
        {
            // 0..10 V is 0..1000 sccm.
            _plc.Write("MAIN.PM1.IO.aiMfc1Flow", mfc1 / 100);
            _plc.Write("MAIN.PM1.IO.aiMfc3Flow", mfc3 / 100);
            _plc.Write("MAIN.PM1.IO.aiMfc4Flow", mfc4 / 100);
            _plc.Write("MAIN.PM1.IO.aiMfc5Flow", mfc5 / 100);
            _plc.Write("MAIN.PM1.IO.aiMfc6Flow", mfc6 / 100);
        }

        /// <summary>
        /// Rounding to 6 decimals lets float sums pass exact == checks.
        /// </summary>
        private static double Flow(string line) => Math.Round((double)DATA.Poll($"PM1.Flow.{line}.FeedBack"), 6);

        /// <summary>
        /// The value is published as a JSON array; Single throws if the gas is missing or appears
        /// twice.
        /// </summary>
        private static DataFlow Volume(string gas) =>
            JsonConvert.DeserializeObject<DataFlow[]>((string)DATA.Poll("PM1.MfcManager.DataFlow")).Single(f => f.Name == gas);

        /// <summary>
        /// Waits for the condition without holding a pool thread (the PLC stand-in's notifications
        /// and the output pulses run on the pool).
        /// </summary>
        internal static async Task<bool> Until(Func<bool> condition, int timeout = 10000)
        {
            var watch = Stopwatch.StartNew();
            // The condition is checked first, so one that already holds returns without any delay.
            while (!condition())
            {
                // Returns false instead of throwing, so the caller's Assert.True reports the
                // timeout.
                if (watch.ElapsedMilliseconds > timeout)
                    return false;
                await Task.Delay(10);
            }
            return true;
        }
    }
}
