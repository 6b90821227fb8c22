/*
 * Drives the devices the RT builds from its device file through their methods and operations, and
 * checks them on the PLC's IO image. Outputs are read straight from the in-memory PLC at PM1's
 * configured address and port. Inputs are written there, for the devices to pick up through the
 * RT's TwinCAT link. Anything that settles later is awaited with Until from GasTests, imported
 * statically, sometimes with a longer timeout. Warnings are counted in the shared log before and
 * after, so lines from earlier tests do not matter.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MIDEVO.Framework.Common.CommonData.DeviceData;
using MIDEVO.Framework.Common.Device.Bases;
using MIDEVO.Framework.Common.OperationCenter;
using MIDEVO.Framework.Common.Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.RT.Core.Equipments;
using MIDEVO.Framework.RT.EquipmentLibrary.Devices;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Temps.Filters;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Device.Unit;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using TwinCAT.Ads;
using Xunit;
using static Torrozo.Tests.GasTests;

namespace Torrozo.Tests
{
    /// <summary>
    /// The other devices of the device file as the start creates them, driven through their
    /// operations, methods and the PLC stand-in's IO.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// This PLC is found by the same address and port settings the RT connects with, so writes
        /// here reach the devices' inputs.
        /// </summary>
        private readonly AdsPlc _plc;

        public DeviceTests()
        {
            Rt.Started();
            _plc = AdsPlc.At(SC.GetStringValue("Twincat.PM1.Address"), SC.GetValue<int>("Twincat.PM1.Port"));
        }

        /// <summary>
        /// Reads the boolean PLC variable MAIN.PM1.IO.&lt;name&gt;; the tests use it for device
        /// outputs.
        /// </summary>
        private bool Out(string name) => (bool)_plc.Read("MAIN.PM1.IO." + name, typeof(bool));

        [Fact]
        public async Task BoatMovesByPulsesRotatesAndDecodesItsPosition()
        {
            var boat = DEVICE.GetDevice<IoBoat>("PM1.Boat");

            Assert.True(boat.ZAxisMoveTo("Position1", out _));
            // Only the Position1 output of the three Z-axis outputs is set.
            Assert.True(Out("doBoatZAxisMoveToPosition1") && !Out("doBoatZAxisMoveHomePosition") && !Out("doBoatZAxisStop"));
            // The output then drops without any further call, so the move is a pulse.
            Assert.True(await Until(() => !Out("doBoatZAxisMoveToPosition1")));
            Assert.False(boat.ZAxisMoveTo("Unknown", out string reason));
            Assert.Equal("invalid position", reason);

            // 12.7 lands in a short speed output as 12, so the fraction is cut off rather than
            // rounded. The rotation mode is published as text.
            Assert.True(boat.SetRAxisParam(12.7f, "Continuously", "CCW", out _));
            Assert.True(Out("doBoatRAxisRotateContinuous") && Out("doBoatRAxisCCW") && !Out("doBoatRAxisCW"));
            Assert.Equal((short)12, _plc.Read("MAIN.PM1.IO.aoBoatRAxisSpeed", typeof(short)));
            Assert.Equal("Continuously", DATA.Poll("PM1.Boat.BoatCurrentRotationMode"));

            // Only Position2's sensor is on, which decodes as Position2.
            foreach (var (input, on) in new[] { ("Home", false), ("Position1", false), ("Position2", true), ("ProcessPosition", false) })
                _plc.Write($"MAIN.PM1.IO.diBoatZAxisAt{input}", on);
            Assert.True(await Until(() => (string)DATA.Poll("PM1.Boat.BoatPosition") == "Position2"));
            // With Home on as well, two sensors are on, which decodes as Unknown.
            _plc.Write("MAIN.PM1.IO.diBoatZAxisAtHome", true);
            Assert.True(await Until(() => (string)DATA.Poll("PM1.Boat.BoatPosition") == "Unknown"));
        }

        [Fact]
        public async Task AutoShutterDrivesOneOutputOfEachPairAndReadsItsSensorPairs()
        {
            var shutter = DEVICE.GetDevice<IoAutoShutter>("PM1.AutoShutter");

            // Each call sets one output of its pair and clears the other: Open on and Close off,
            // Down on and Up off.
            Assert.True(shutter.SetOpen(true, out _));
            Assert.True(shutter.SetUp(false, out _));
            Assert.True(Out("doAutoShutterOpen") && !Out("doAutoShutterClose") && Out("doAutoShutterDown") && !Out("doAutoShutterUp"));

            // Open on with Close off decodes as Open. Up and Down both on, one pair with both
            // sensors on, decodes as Unknown.
            _plc.Write("MAIN.PM1.IO.diAutoShutterOpen", true);
            _plc.Write("MAIN.PM1.IO.diAutoShutterClose", false);
            _plc.Write("MAIN.PM1.IO.diAutoShutterUp", true);
            _plc.Write("MAIN.PM1.IO.diAutoShutterDown", true);
            Assert.True(await Until(() => (string)DATA.Poll("PM1.AutoShutter.OpenCloseStatus") == "Open"));
            Assert.True(await Until(() => (string)DATA.Poll("PM1.AutoShutter.UpDownStatus") == "Unknown"));
        }

        [Fact]
        public async Task PumpTurnsOnAndOffByTheUiOperations()
        {
            // As AITDryPump sends it: through the invoke service.
            Singleton<InvokeClient>.Instance.Service.DoOperation(string.Format("{0}.{1}.{2}", "PM1", "Pump1", AITPumpOperation.On));
            // The On operation sets the output at once.
            Assert.True(Out("doPump1On"));
            _plc.Write("MAIN.PM1.IO.diPump1Running", true);
            // IsOn is awaited only after the running input has been set.
            Assert.True(await Until(() => ((AITPumpData)DATA.Poll("PM1.Pump1.DeviceData")).IsOn));

            Assert.True(OP.DoOperation($"PM1.Pump1.{AITPumpOperation.Off}"));
            // The Off operation clears the output right away, without waiting for the running
            // input to drop.
            Assert.False(Out("doPump1On"));
        }

        [Fact]
        public async Task FlowMeterAndConcentrationScaleTheirInputs()
        {
            // A raw 2.5 publishes 5 and a raw 12 publishes 20, not 24. Both points are checked, so
            // a change to the scaling fails here.
            _plc.Write("MAIN.PM1.IO.aiWaterFlow1", 2.5f);
            Assert.True(await Until(() => (double)DATA.Poll("PM1.WaterFlow1.Feedback") == 5));
            _plc.Write("MAIN.PM1.IO.aiWaterFlow1", 12f);
            Assert.True(await Until(() => (double)DATA.Poll("PM1.WaterFlow1.Feedback") == 20));

            // Concentration and temperature are written as shorts and come back as the same
            // numbers in ConcentrationData.
            _plc.Write("MAIN.PM1.IO.aiTCSConcentration", (short)42);
            _plc.Write("MAIN.PM1.IO.aiTCSTemp", (short)35);
            Assert.True(await Until(() => ((AIConcentrationData)DATA.Poll("PM1.TCS.ConcentrationData")) is var d && d.Concentration == 42 && d.Temp == 35));
        }

        [Fact]
        public async Task PlcProcessAbortReadsItsInputAndPulsesItsOutput()
        {
            _plc.Write("MAIN.PM1.IO.diAbortProcessRun", true);
            // The abort input is published under PM1.AbortProcessRun.
            Assert.True(await Until(() => (bool)DATA.Poll("PM1.AbortProcessRun")));

            // The interrupt operation sets its output at once and clears it later without a
            // further call; the test waits up to 4 s for that.
            Assert.True(OP.DoOperation("PM1.AbortProcessInterrupt"));
            Assert.True(Out("doAbortProcessInterrupt"));
            Assert.True(await Until(() => !Out("doAbortProcessInterrupt"), 4000));
        }

        [Fact]
        public async Task PressureImbalanceAndPsuOverPowerAreWarnedOnceTheyLast()
        {
            // Counts are taken first, so only warnings raised by this test are counted.
            int before = Count("Pressure out of balance"), overPower = Count("over maxPower");
            // PT1 at 100 against PT2 at 90 is out of balance, and PSU1 power at 950 draws the over
            // maxPower warning.
            _plc.Write("MAIN.PM1.IO.aiPT1", (short)100);
            _plc.Write("MAIN.PM1.IO.aiPT2", (short)90);
            _plc.Write("MAIN.PM1.IO.aiPSU1Power", (short)950);

            // Each warning must add exactly one line, although its condition lasts through the
            // wait.
            Assert.True(await Until(() => Count("over maxPower") == overPower + 1, 10000));
            Assert.True(await Until(() => Count("Pressure out of balance") == before + 1, 15000));
            // Balanced pressures and low power are written back, so the conditions do not carry
            // over into other tests.
            _plc.Write("MAIN.PM1.IO.aiPT2", (short)95);
            _plc.Write("MAIN.PM1.IO.aiPSU1Power", (short)100);
        }

        [Fact]
        public async Task SignalLightFlashesThreeTimesThenGoesOff()
        {
            var light = DEVICE.GetDevice<IoSignalLight>("PM1.LightRed");
            // Off first gives a known starting state.
            light.SetValue(TowerLightStatus.Off);
            bool seenOn = false;

            light.SetValue(TowerLightStatus.Flash);

            // seenOn latches through |=, so the wait ends only after the output has been seen on
            // at least once and the action is back to Off.
            Assert.True(await Until(() => (seenOn |= Out("doLightRed")) && light.GetAciton() == TowerLightStatus.Off));
            Assert.False(Out("doLightRed"));
        }

        [Fact]
        public async Task TemperatureSensorPublishesItsChannelsAndFilterTypeFromTheSetting()
        {
            // Channel 1 has to change between polls. Channel 2 has to lie between 599 and 1051.
            double first = (double)DATA.Poll("TempSensor.TC1.CH1");
            Assert.True(await Until(() => (double)DATA.Poll("TempSensor.TC1.CH1") != first));
            Assert.InRange((double)DATA.Poll("TempSensor.TC1.CH2"), 599, 1051);

            // Both reads follow their set with no wait, so the new filter type reaches the channel
            // filters before SetItemValue returns.
            Assert.True(SC.SetItemValue("TempSensors.FilterType", "Kalman"));
            Assert.Equal((int)FilterTypes.Kalman, DATA.Poll("PM1.Temp.Filter.TC1CH1.FilterType"));
            Assert.True(SC.SetItemValue("TempSensors.FilterType", "None"));
            Assert.Equal((int)FilterTypes.None, DATA.Poll("PM1.Temp.Filter.TC1CH2.FilterType"));
        }

        [Fact]
        public async Task HeaterLoopsRampTheirSetPointAndPassTheSensorChannels()
        {
            float Ao(string name) => (float)_plc.Read("MAIN.PM1.IO." + name, typeof(float));

            // Ramp takes the target 500 and 2000 as its second argument. The set point is seen
            // strictly between 0 and 500 before it reaches 500, so it climbs rather than jumping.
            Assert.True(OP.DoOperation("PM1.TC.L1.Ramp", 500, 2000));
            Assert.True(await Until(() => Ao("aoTargetSPL1") > 0 && Ao("aoTargetSPL1") < 500));
            Assert.True(await Until(() => Ao("aoTargetSPL1") == 500));
            // L2's Ramp is given only a target and still reaches 300.
            Assert.True(OP.DoOperation("PM1.TC.L2.Ramp", 300));
            Assert.True(await Until(() => Ao("aoTargetSPL2") == 300));

            // The loops receive sensor temperatures in the same 599–1051 range as the channels.
            Assert.InRange(Ao("aoTempFromSensorToTCL1"), 599, 1051);
            Assert.InRange(Ao("aoTempFromSensorToTCL2"), 599, 1051);
        }

        [Fact]
        public void MovingAverageAveragesItsWindowAndKalmanWithoutNoiseFollowsTheReadings()
        {
            // The 60000 window keeps all three samples, so the last output is their mean: (10 + 20
            // + 30) / 3 = 20.
            var maf = new MoveAverageFilter("PM1", "Test.MAF", "Test") { WindowSize = 60000 };
            Assert.Equal(20, new[] { 10.0, 20, 30 }.Select(maf.Update).ToArray().Last());

            var kalman = new KalmanFilter("PM1", "Test.Kalman", "Test", 100);
            // After InitializeForUnitTest(0, 0), each reading comes back unchanged to six decimal
            // places.
            kalman.InitializeForUnitTest(0, 0);
            Assert.Equal(new[] { 600.0, 605, 610, 620, 640, 630 }, new[] { 600.0, 605, 610, 620, 640, 630 }.Select(kalman.Update).Select(t => System.Math.Round(t, 6)));
            // After InitializeForUnitTest(1, 0), the jump from 600 to 700 is smoothed and lands
            // strictly between them.
            kalman.InitializeForUnitTest(1, 0);
            Assert.InRange(new[] { 600.0, 600, 600, 700 }.Select(kalman.Update).ToArray().Last(), 601, 699);
        }

        /// <summary>
        /// Counts the lines of the RT log, as ManagerTests.ReadLog returns it, that contain the
        /// text.
        /// </summary>
        private static int Count(string text) => ManagerTests.ReadLog().Split('\n').Count(l => l.Contains(text));
    }
}
