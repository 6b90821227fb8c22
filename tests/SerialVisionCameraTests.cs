using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.SubstrateTrackings;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MachineVision.HikVision;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.SMIFs.Fortrend;
using Torrozo.Common.Util;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using TwinCAT.Ads;
using Xunit;
using static Torrozo.Tests.GasTests;

namespace Torrozo.Tests
{
    /// <summary>
    /// The SMIF controller on its pseudo-terminal and the vision server, at the port and address the
    /// RT's settings name.
    /// </summary>
    internal static class DeviceEnds
    {
        public static SmifController.SmifController Smif { get; private set; }

        public static VisionServer.VisionServer Vision { get; private set; }

        public static void Start()
        {
            var settings = XDocument.Load(PathManager.GetCfgDir() + "System.xml");
            // Takes the first configs group whose name attribute matches, then the first config in
            // it with that name, and uses its value attribute or else its default. A missing group
            // or config makes First throw, so startup fails instead of using a wrong port.
            string Setting(string group, string name) => settings.Root.Elements("configs").First(g => (string)g.Attribute("name") == group)
                .Elements("config").Where(c => (string)c.Attribute("name") == name).Select(c => (string)c.Attribute("value") ?? (string)c.Attribute("default")).First();
            Smif = new SmifController.SmifController(Setting("SMIF", "PortName"));
            Smif.Start();
            // The port must be an integer string, or int.Parse throws before the vision server
            // starts.
            Vision = new VisionServer.VisionServer(int.Parse(Setting("Vision1", "Port")));
            Vision.Start();
        }
    }

    /// <summary>
    /// SMIFA's FortrendSMIF as the start creates it, over the serial line to the controller stand-in;
    /// its IO on PM1's PLC stand-in.
    /// </summary>
    public class SmifTests
    {
        private readonly AdsPlc _plc;
        private readonly FortrendSMIF _smif;

        /// <summary>
        /// xUnit builds a new instance for each test, and the Lazy in Rt keeps the RT from starting
        /// more than once.
        /// </summary>
        public SmifTests()
        {
            Rt.Started();
            _plc = AdsPlc.At(SC.GetStringValue("Twincat.PM1.Address"), SC.GetValue<int>("Twincat.PM1.Port"));
            _smif = DEVICE.GetDevice<FortrendSMIF>("SMIFA.SMIF");
        }

        /// <summary>
        /// Reads a PLC variable under MAIN.PM1.IO as a bool; the tests pass names beginning with
        /// "do", which the SMIF drives.
        /// </summary>
        private bool Out(string name) => (bool)_plc.Read("MAIN.PM1.IO." + name, typeof(bool));

        [Fact]
        public async Task StartLinksTheSmifWhichPublishesItsInputsAndPolledStatus()
        {
            // A non-empty PortStatus shows the status poll has answered at least once over the
            // link.
            Assert.True(await Until(() => _smif.IsConnected && (string)DATA.Poll("SMIFA.PortStatus") != ""));
            _plc.Write("MAIN.PM1.IO.diSMIFAPodInPlace", true);
            _plc.Write("MAIN.PM1.IO.diSMIFAAlarm", true);
            Assert.True(await Until(() => (bool)DATA.Poll("SMIFA.IsPodPresent") && (bool)DATA.Poll("SMIFA.IsSMIFAlarm")));
            // Clearing the input must also clear the published flag, so the flag follows the input
            // rather than latching.
            _plc.Write("MAIN.PM1.IO.diSMIFAAlarm", false);
            Assert.True(await Until(() => !(bool)DATA.Poll("SMIFA.IsSMIFAlarm")));
        }

        [Fact]
        public async Task SwitchModeOperationSwitchesTheControllersMode()
        {
            // The test switches through both modes, so at least one switch is a real change from
            // the controller's current mode.
            foreach (string mode in new[] { "AUTO", "MANUAL" })
            {
                Assert.True(OP.DoOperation("SMIFA.SwitchMode", mode));
                Assert.True(await Until(() => _smif.IsSwitchDone && (string)DATA.Poll("SMIFA.Mode") == mode));
            }
        }

        [Fact]
        public async Task LoadAndUnloadWaitForHomeAndTheCassetteAndTheMapCreatesWafers()
        {
            // The count taken before Reset lets the later check require exactly one new refusal
            // line.
            int refused = Count("SMIF has not home!");
            _smif.Reset();
            Assert.True(await Until(() => !(bool)DATA.Poll("SMIFA.IsHomed")));
            // Load before Home must log the refusal and leave doSMIFAStartRun off.
            _smif.Load();
            Assert.True(await Until(() => Count("SMIF has not home!") == refused + 1));
            Assert.False(Out("doSMIFAStartRun"));

            _smif.Home();
            Assert.True(await Until(() => _smif.IsHomeDone && (bool)DATA.Poll("SMIFA.IsHomed")));
            // Cassette sensor 8 on makes IsCassetteExist true, and a Load made while it is true
            // must not start the run.
            _plc.Write("MAIN.PM1.IO.diSMIFACassette8", true);
            Assert.True(await Until(() => _smif.IsCassetteExist));
            _smif.Load();
            Assert.False(Out("doSMIFAStartRun"));
            _plc.Write("MAIN.PM1.IO.diSMIFACassette8", false);
            Assert.True(await Until(() => !_smif.IsCassetteExist));
            // Unload must not start the run either, even though the cassette is now gone.
            _smif.Unload();
            Assert.False(Out("doSMIFAStartRun"));

            _smif.Load();
            Assert.True(Out("doSMIFAStartRun"));
            DeviceEnds.Smif.Load("1024");
            // Slot 3 turning non-empty shows the map has been applied to the WaferManager.
            Assert.True(await Until(() => _smif.IsLoadDone && !Singleton<WaferManager>.Instance.GetWafers(ModuleName.SMIFA)[3].IsEmpty));
            var wafers = Singleton<WaferManager>.Instance.GetWafers(ModuleName.SMIFA);
            // Slots 0, 1 and 3 of the map hold Normal, Unknown and Crossed, and slots 2 and 4 stay
            // empty.
            Assert.Equal(new[] { WaferStatus.Normal, WaferStatus.Unknown, WaferStatus.Crossed }, new[] { 0, 1, 3 }.Select(i => wafers[i].Status).ToArray());
            Assert.True(wafers[2].IsEmpty && wafers[4].IsEmpty);
            _smif.CloseDoStart();
            Assert.False(Out("doSMIFAStartRun"));
        }

        [Fact]
        public async Task PortLockAndUnlockDriveTheLockOutputAndWaitForTheController()
        {
            // The lock output goes on at once, but IsLockDone waits for the controller's Lock
            // reply.
            _smif.PortLock();
            Assert.True(Out("doSMIFAPodLock"));
            DeviceEnds.Smif.Lock();
            Assert.True(await Until(() => _smif.IsLockDone));

            // The unlock output goes off at once, but IsUnLockDone stays false until the
            // controller answers Unlock.
            _smif.PortUnLock();
            Assert.False(Out("doSMIFAPodLock"));
            Assert.False(_smif.IsUnLockDone);
            DeviceEnds.Smif.Unlock();
            Assert.True(await Until(() => _smif.IsUnLockDone));
        }

        [Fact]
        public async Task ControllerAlarmIsPostedAndItRefusesCommandsUntilReset()
        {
            // Both alarms are logged as "Alarm Code is <code>,Alarm Text: <text>", and E13 is sent
            // with an empty text to check that case.
            int refused = Count("PLUS not in the proper state"), alarms = Count("Alarm Code is E12,Alarm Text: Pod door jammed"), bare = Count("Alarm Code is E13,Alarm Text: ");
            DeviceEnds.Smif.Alarm("E12", "Pod door jammed");
            DeviceEnds.Smif.Alarm("E13", "");
            Assert.True(await Until(() => Count("Alarm Code is E12,Alarm Text: Pod door jammed") == alarms + 1 && Count("Alarm Code is E13,Alarm Text: ") == bare + 1));

            // While alarmed, the controller answers Home with a state refusal, and IsHomeDone
            // stays false.
            _smif.Home();
            Assert.True(await Until(() => Count("PLUS not in the proper state") == refused + 1));
            Assert.False(_smif.IsHomeDone);
            // Reset must come before Home for the controller to accept the command again.
            _smif.Reset();
            _smif.Home();
            Assert.True(await Until(() => _smif.IsHomeDone));
        }

        [Fact]
        public async Task LostLineIsAlarmedOnceAndRelinksOnReset()
        {
            string port = SC.GetStringValue("SMIF.PortName");
            int alarms = Count(port + " Disconnected!");
            Assert.True(await Until(() => _smif.IsConnected));
            DeviceEnds.Smif.Stop();
            Assert.True(await Until(() => !_smif.IsConnected && Count(port + " Disconnected!") == alarms + 1));

            DeviceEnds.Smif.Start();
            _smif.Reset();
            Assert.True(await Until(() => _smif.IsConnected, 5000));
            Assert.True(await Until(() => (string)DATA.Poll("SMIFA.PortStatus") != "" && _smif.IsDone));
            // Reconnecting adds no second "Disconnected!" line, so the loss is alarmed once.
            Assert.Equal(alarms + 1, Count(port + " Disconnected!"));
        }

        /// <summary>
        /// Counts log lines that contain the text, not occurrences, so a line holding it twice
        /// counts once.
        /// </summary>
        internal static int Count(string text) => ManagerTests.ReadLog().Split('\n').Count(l => l.Contains(text));
    }

    /// <summary>
    /// PM1.Vision1 (HikMV) over TCP to the vision server stand-in.
    /// </summary>
    public class VisionTests
    {
        private readonly HikMV _vision;

        public VisionTests()
        {
            Rt.Started();
            _vision = DEVICE.GetDevice<HikMV>("PM1.Vision1");
        }

        [Fact]
        public async Task ExecuteOperationSendsTheCommandAndTheReplyFillsData()
        {
            Assert.True(await Until(() => _vision.IsConnected, 6000));
            Assert.True(OP.DoOperation("PM1.Vision1.Execute", "T2"));
            Assert.True(await Until(() => _vision.IsResponded));
            Assert.Equal(new[] { 3.0, -1.0 }, _vision.Data);
            Assert.Equal("OK_2:3,-1", DATA.Poll("PM1.Vision1.RawMessage"));

            Assert.True(OP.DoOperation("PM1.Vision1.Execute", "Align"));
            // "Align" gets "NG", which never sets IsResponded, so the wait is on IsProcessing
            // ending; Data stays null.
            Assert.True(await Until(() => !_vision.IsProcessing));
            Assert.False(_vision.IsResponded);
            Assert.Null(_vision.Data);
            Assert.Equal("NG", _vision.RawMessage);
        }

        [Fact]
        public async Task CommandNotAnsweredIn5sDropsTheLinkWhichComesBack()
        {
            Assert.True(await Until(() => _vision.IsConnected, 6000));
            // Hung stops the server's replies. The device then drops the link, records "T1 no
            // Response" and clears both flags.
            DeviceEnds.Vision.Hung = true;
            _vision.Execute("T1");
            Assert.True(await Until(() => !_vision.IsConnected, 6000));
            Assert.Equal("T1 no Response", _vision.RawMessage);
            Assert.False(_vision.IsProcessing || _vision.IsResponded);

            DeviceEnds.Vision.Hung = false;
            Assert.True(await Until(() => _vision.IsConnected, 6000));
        }
    }

    /// <summary>
    /// PM1.Camera1 (HikGigeCamera) on the camera SDK stand-in.
    /// </summary>
    public class CameraTests
    {
        public CameraTests()
        {
            Rt.Started();
        }

        /// <summary>
        /// The pictures of that grab name saved today.
        /// </summary>
        private static string[] Saved(string name)
        {
            // The setting is joined straight to today's date, so it must end with a path separator
            // to name a folder inside it.
            string folder = SC.GetStringValue("Camera1.ImageFilePath") + DateTime.Now.ToString("yyyy-MM-dd");
            // Returns an empty array when today's folder does not exist yet, so the first grab of
            // the day compares against nothing.
            return Directory.Exists(folder) ? Directory.GetFiles(folder, $"*_{name}.Jpeg") : new string[0];
        }

        [Fact]
        public void GrabOperationSavesAJpegOfTheCameraOfTheSettings()
        {
            var before = Saved("Notch");

            Assert.True(OP.DoOperation("PM1.Camera1.Grab", "Notch"));

            // Single requires exactly one new file for this grab name.
            string file = Saved("Notch").Except(before).Single();
            // 0xFF 0xD8 is the JPEG start-of-image marker; the published CamBitmap starts with the
            // BMP signature "BM" instead.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(file).Take(2));
            Assert.Equal(SC.GetStringValue("Camera1.Address"), DATA.Poll("PM1.Camera1.Address"));
            Assert.Equal(new byte[] { (byte)'B', (byte)'M' }, ((byte[])DATA.Poll("PM1.Camera1.CamBitmap")).Take(2));
            // A single grab leaves the camera disconnected afterwards.
            Assert.False((bool)DATA.Poll("PM1.Camera1.IsConnected"));
        }

        [Fact]
        public async Task GrabbingStreamsFramesOnItsThreadUntilStop()
        {
            Assert.True(OP.DoOperation("PM1.Camera1.Grabbing"));
            Assert.True((bool)DATA.Poll("PM1.Camera1.IsConnected"));
            Assert.Equal("Grabbing pictures", DATA.Poll("PM1.Camera1.Message"));
            var frame = (byte[])DATA.Poll("PM1.Camera1.CamBitmap");
            // A new frame must be a different array with different bytes; if no frame had been
            // published yet, it is compared with an empty array.
            Assert.True(await Until(() => DATA.Poll("PM1.Camera1.CamBitmap") is byte[] next && next != frame && !next.SequenceEqual(frame ?? new byte[0])));

            int saved = Saved("Streamed").Length;
            Assert.True(OP.DoOperation("PM1.Camera1.Grab", "Streamed"));
            // While streaming, the saved file appears later, so the test waits for the count to
            // rise by one.
            Assert.True(await Until(() => Saved("Streamed").Length == saved + 1));

            Assert.True(OP.DoOperation("PM1.Camera1.Stop"));
            Assert.Equal("Standby", DATA.Poll("PM1.Camera1.Message"));
            Assert.False((bool)DATA.Poll("PM1.Camera1.IsConnected"));
        }
    }
}
