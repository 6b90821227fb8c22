/*
 * Drives the GEM bridge from both ends. Host sends a SECS message as the factory host would and
 * returns the equipment's reply. Screen calls an operation as the GEM screen would. Results are
 * checked through DATA.Poll, the equipment's variables and the messages in its host inbox. The
 * constructor first answers S1F13 and then sets the control mode to OnlineRemote, and Dispose sets
 * System and LoadLock offline again. Remote commands go through Command, which builds the S2F41
 * body and gives back the reply's HCACK.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Kxware.Automation.Secs;
using Kxware.Connectivity.Remoting;
using Kxware.ToolAutomation;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.Gem;
using MIDEVO.Framework.Common.OperationCenter;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.DBCore;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.Util;
using Xunit;

namespace Torrozo.Tests
{
    /// <summary>
    /// The GEM bridge as the start joins it: the factory host played through the Kxware driver
    /// stand-in, the GEM screen through InvokeClient. In the collection of FaTests, as both drive
    /// the scheduler's jobs.
    /// </summary>
    [Collection("FA")]
    public class GemTests : IDisposable
    {
        /// <summary>
        /// The one equipment held by GemManager, used both to send host messages and to read what
        /// the equipment sent to the host.
        /// </summary>
        private readonly Equipment _equipment;

        public GemTests()
        {
            Rt.Started();
            _equipment = GemManager.Instance.Equipment;
            // An S1F13 with an empty list moves the communication state to Communicating before
            // the control mode is set.
            Host(1, 13, new SecsList());
            Screen("GEM_SetControlMode", "OnlineRemote");
        }

        public void Dispose()
        {
            // Puts both modules back offline, so each test starts with them offline whatever the
            // previous test left.
            OP.DoOperation("System.SetOffline");
            OP.DoOperation("LoadLock.SetOffline");
        }

        [Fact]
        public void HostSwitchesControlModeAndIsRefusedWhileLocal()
        {
            // The constructor already made the control mode remote, so GO-REMOTE is answered 5
            // rather than 0.
            Assert.Equal(5, Command("GO-REMOTE"));
            Assert.Equal(0, Command("GO-LOCAL"));
            Assert.Equal("Local", DATA.Poll("GEM.ControlMode"));
            // While local, the equipment answers the Online command with 2 and LoadLock stays
            // offline.
            Assert.Equal(2, Command("Online", ("ModuleID", "LoadLock")));
            Assert.False((bool)DATA.Poll("LoadLock.IsOnline"));
            Assert.Equal(0, Command("GO-REMOTE"));
            Assert.Equal("Remote", DATA.Poll("GEM.ControlMode"));
        }

        [Fact]
        public void HostSelectsCreatesStartsAndStopsAJob()
        {
            // The job flow needs System and LoadLock online first. PP-SELECT then publishes the
            // PPID without its folder and extension, so "Sequence\\Demo.seq" becomes "Demo".
            Assert.Equal(0, Command("Online", ("ModuleID", "System")));
            Assert.Equal(0, Command("Online", ("ModuleID", "LoadLock")));
            Assert.Equal(0, Command("PP-SELECT", ("PPID", "Sequence\\Demo.seq"), ("LotID", "L-9")));
            Assert.Equal("Demo", DATA.Poll("GEM.PPID"));
            Assert.Equal("L-9", DATA.Poll("GEM.LotID"));

            // Builds a 25-entry slot list, "1,0" followed by 23 times ",1", which leaves the
            // second slot unselected.
            string slots = "1,0" + string.Concat(Enumerable.Repeat(",1", 23));
            Assert.Equal(0, Command("CREATE-JOB", ("CarrierID", "CassAL"), ("PPID", "Sequence\\Demo.seq"), ("LotID", "L-9"), ("SelectSlotID", slots), ("JobID", "GEM-J1")));
            Assert.Equal(0, Command("START", ("JobID", "GEM-J1")));
            Assert.Equal("AutoRunning", DATA.Poll("Rt.Status"));
            // STOP ends the running job, and the scheduler then lists it as Aborted. The slot
            // selection stays published per carrier under GEM.SelectSlotID_ followed by the
            // carrier name.
            Assert.Equal(0, Command("STOP"));

            Assert.Equal("Aborted", ((Dictionary<string, string>)DATA.Poll("Scheduler.Jobs"))["GEM-J1"]);
            Assert.Equal(slots, DATA.Poll("GEM.SelectSlotID_CassAL"));
            Assert.Equal(0, Command("Offline", ("ModuleID", "LoadLock")));
            Assert.False((bool)DATA.Poll("LoadLock.IsOnline"));
        }

        [Fact]
        public void JobCommandsAreRefusedWithTheirCode()
        {
            // With no parameters, and before the modules are set online below, CREATE-JOB and
            // START both get 2.
            Assert.Equal(2, Command("CREATE-JOB"));
            Assert.Equal(2, Command("START"));
            OP.DoOperation("System.SetOnline");
            OP.DoOperation("LoadLock.SetOnline");
            // Once the modules are online, these commands with parameter values the equipment does
            // not take get 3. An unknown command gets 1, and no GEM-J2 job is created.
            Assert.Equal(3, Command("CREATE-JOB", ("CarrierID", "CassAR"), ("PPID", "P"), ("LotID", "L"), ("SelectSlotID", "1,1"), ("JobID", "GEM-J2")));
            Assert.Equal(3, Command("PP-SELECT", ("PPID", "P")));
            Assert.Equal(3, Command("Mapping", ("CarrierID", "LP1")));
            Assert.Equal(1, Command("FLY"));
            Assert.False(((Dictionary<string, string>)DATA.Poll("Scheduler.Jobs")).ContainsKey("GEM-J2"));
        }

        [Fact]
        public void HostCreatesAndDeletesWafersAndTraysAndMapsCarriers()
        {
            // Slot IDs are sent as text. Tray slot 0 is deleted before the mappings, while the
            // other deletes come after them.
            Assert.Equal(0, Command("CreateWafer", ("ModuleID", "CassAR"), ("SlotID", "2")));
            Assert.Equal(0, Command("CreateTray", ("ModuleID", "CassBL"), ("SlotID", "0")));
            Assert.Equal(0, Command("CreateTray", ("ModuleID", "CassBL"), ("SlotID", "1")));
            Assert.Equal(0, Command("DeleteTray", ("ModuleID", "CassBL"), ("SlotID", "0")));
            Assert.Equal(0, Command("Mapping", ("CarrierID", "CassAR")));
            Assert.Equal(0, Command("Mapping", ("CarrierID", "CassBL")));
            Assert.Equal(0, Command("DeleteWafer", ("ModuleID", "CassAR"), ("SlotID", "2")));
            Assert.Equal(0, Command("DeleteTray", ("ModuleID", "CassBL"), ("SlotID", "1")));

            Assert.StartsWith("113", (string)DATA.Poll("CassAR.SlotMap"));
            Assert.StartsWith("13", (string)DATA.Poll("CassBL.SlotMap"));
            Assert.True(Singleton<MIDEVO.Framework.Common.SubstrateTrackings.WaferManager>.Instance.GetWafers(ModuleName.CassAR).All(w => w.IsEmpty));
        }

        [Fact]
        public void ScreenSetsSoftwareVersionAndEnablesGem()
        {
            Screen("GEM_SetSoftwareVersion", "2.5");
            // The S1F14 body is a list whose second item is the model and revision list, so [1][1]
            // is the software revision just set.
            Assert.Equal("2.5", ((SecsList)((SecsList)Host(1, 13, new SecsList()).Body)[1])[1].GetValueAsString());

            // Disabled, the equipment answers nothing and Host returns null. Once enabled it is
            // NotCommunicating and answers S1F1 with function 0, until S1F13 establishes
            // communication again.
            Screen("GEM_SetEnable", false);
            Assert.Equal("Disabled", DATA.Poll("GEM.CommunicationState"));
            Assert.Null(Host(1, 1, null));
            Screen("GEM_SetEnable", true);
            Assert.Equal("NotCommunicating", DATA.Poll("GEM.CommunicationState"));
            Assert.Equal(0, Host(1, 1, null).Function);
            Host(1, 13, new SecsList());
            Assert.Equal("Communicating", DATA.Poll("GEM.CommunicationState"));
        }

        [Fact]
        public void ScreenSetsControlMode()
        {
            // In Offline, the host's S2F41 is answered with function 0 instead of an S2F42.
            Screen("GEM_SetControlMode", "Offline");
            Assert.Equal("Offline", DATA.Poll("GEM.ControlMode"));
            Assert.Equal(0, Host(2, 41, null).Function);
            Screen("GEM_SetControlMode", "OnlineLocal");
            Assert.Equal("Local", DATA.Poll("GEM.ControlMode"));
        }

        [Fact]
        public void ScreenReadsTheRecipesTheHostIsTold()
        {
            const string demo = "Furnace\\Process\\Demo.rcp";
            Assert.Contains(demo, (List<string>)DATA.Poll("GEM.SequenceRecipeNameList"));
            // Selecting a recipe from the published list loads its text into
            // GEM.SequenceRecipeContent. A name that climbs out of the recipe folder is refused.
            Screen("GEM_SelectSequenceRecipeChanged", demo);
            Assert.Contains("RecipeName=\"Demo\"", (string)DATA.Poll("GEM.SequenceRecipeContent"));
            Assert.False(OP.DoOperation("GEM_SelectSequenceRecipeChanged", "..\\Config\\System.xml"));
        }

        [Fact]
        public void TerminalMessagesComeInAndAreConfirmedAndGoOut()
        {
            // S10F3 carries a terminal ID and the text. The S10F4 acknowledge is 0, and the
            // message is listed with its ID in brackets.
            var s10f4 = Host(10, 3, L(new SecsBinary(0), new SecsAscii("Lot L2 on hold")));
            Assert.Equal(0, s10f4.Body.GetValueAsInt(-1));
            Assert.Contains("[0] Lot L2 on hold", (string)DATA.Poll("GEM.RecvMsgFromHost"));

            // Remembers how many messages the host inbox held, so only the two sent by the
            // operations below are read.
            int mark = _equipment.HostInbox().Length;
            Screen("GEM_TerminalMessageConfirm");
            Screen("GEM_SendMessageToHost", "Door open");
            var sent = _equipment.HostInbox().Skip(mark).ToList();
            // The confirmation goes out first and the typed message second, with its text as the
            // list's second item.
            Assert.Equal(2u, Convert.ToUInt32(((SecsList)sent[0].Body)[1].GetValueAsString()));
            Assert.Equal("Door open", ((SecsList)sent[1].Body)[1].GetValueAsString());
        }

        [Fact]
        public void ProgramAndSecsLogsFillAndAreCleared()
        {
            // An S1F1 with the wait bit is logged as "S1F1 W". Both logs must be emptied by their
            // own clear operations.
            Host(1, 1, null);
            Assert.Contains("S1F1 W", (string)DATA.Poll("GEM.SecsLog"));
            Assert.Contains("Control state", (string)DATA.Poll("GEM.ProgramLog"));

            Screen("GEM_ClearSecsLog");
            Screen("GEM_ClearProgramLog");
            Assert.DoesNotContain("S1F1 W", (string)DATA.Poll("GEM.SecsLog"));
            Assert.DoesNotContain("Control state", (string)DATA.Poll("GEM.ProgramLog"));
        }

        [Fact]
        public void ScreenClearsModuleAlarmsThenAll()
        {
            // The two alarms are on different modules, each with an info variable, so clearing PM1
            // alone can be told apart from clearing all.
            _equipment.SetAlarm("SystemAlarm", "EMO", new[] { "SystemAlarmInfo" }, new object[] { "EMO pressed" });
            _equipment.SetAlarm("PM1Alarm", "Overheat", new[] { "PM1AlarmInfo" }, new object[] { "Overheat" });

            Screen("GEM_ClearModuleAlarm", "PM1");
            Assert.Equal(new[] { "SystemAlarm" }, _equipment.GetAlarms().Where(a => a.Active).Select(a => a.Name));
            Screen("GEM_ClearAllAlarm");
            Assert.DoesNotContain(_equipment.GetAlarms(), a => a.Active);
            // Clearing all also blanks the info variable. The alarm and alarm-info lists still
            // hold both alarms.
            Assert.Equal("", _equipment.GetValue("SystemAlarmInfo", null));
            Assert.Contains((List<string>)DATA.Poll("GEM.AlarmInfoList"), i => i.Contains("ID:2 PM1 alarm"));
            Assert.Equal(2, ((List<AlarmData>)DATA.Poll("GEM.AlarmList")).Count);
        }

        [Fact]
        public void RecipeChangeIsReportedWithItsData()
        {
            int mark = _equipment.HostInbox().Length;
            Screen("GEM_PPChange", "Demo", "Modified");

            // Only the single stream 6 message sent after the mark is taken as the event report.
            var s6f11 = _equipment.HostInbox().Skip(mark).Single(m => m.Stream == 6);
            // The S6F11 body is data ID, event ID and report list, so [2][0][1] is the first
            // report's variables: the recipe name and the change kind.
            Assert.Equal("<L[2] <A \"Demo\"> <A \"Modified\">>", ((SecsList)((SecsList)((SecsList)s6f11.Body)[2])[0])[1].ToSML(SmlFormat.OneLine));
            Assert.Contains((List<string>)DATA.Poll("GEM.EventInfoList"), i => i.Contains("PPChange") && i.Contains("PPChangeName <A \"Demo\">"));
            Assert.Contains((List<EventData>)DATA.Poll("GEM.EventList"), e => e.EventName == "PPChange" && e.EventId == 1);
        }

        [Fact]
        public void MonitorCopiesRecordedDataIntoDataVariables()
        {
            OP.DoOperation("LoadLock.SetOnline");
            // The monitor copies recorded data into the equipment's variables on its own, so the
            // test waits up to three seconds before reading the variable list.
            Assert.True(Until(() => true.Equals(_equipment.GetValue("LoadLock.IsOnline", null))));
            Assert.Contains((List<VariableData>)DATA.Poll("GEM.VariableList"), v => v.Name == "LoadLock.IsOnline" && v.SmlValue == "<BOOLEAN True>");
        }

        [Fact]
        public void CoatingIsSeededFromTheDatabaseUpdatedAndGrown()
        {
            const string sql = "insert into tray_thickness_main (tray_number, tray_coating_thickness, tray_max_thickness, create_time) values (@p0, @p1, @p2, @p3)";
            // Two rows are inserted for tray B8, one an hour older. GetCoating must take the newer
            // one, 4.5 and 12.0. The finally removes both rows even when an assert fails.
            DB.Insert(sql, "B8", 3.0, 10.0, DateTime.Now.AddHours(-1));
            DB.Insert(sql, "B8", 4.5, 12.0, DateTime.Now);
            try
            {
                GemManager.Instance.GetCoating();
                Assert.Equal(4.5, _equipment.GetValue("B8Coating", null));
                Assert.Equal(12.0, _equipment.GetValue("B8CoatingMax", null));
            }
            finally
            {
                DB.ExecuteNonQuery("delete from tray_thickness_main where tray_number = @p0", false, "B8");
            }

            // The update sets coating 1.5 and max 9.0, and the grow adds 0.25, giving 1.75 with
            // the max unchanged. An unknown tray is refused.
            Screen("GEM_UpdateCoating", "B7", 1.5, 9.0);
            Screen("GEM_GrowCoating", "B7", 0.25);
            Assert.Equal(1.75, _equipment.GetValue("B7Coating", null));
            Assert.Equal(9.0, _equipment.GetValue("B7CoatingMax", null));
            Assert.False(OP.DoOperation("GEM_GrowCoating", "Z9", 0.25));
        }

        [Fact]
        public void ProcessProgramRequestIsAnswered()
        {
            // S7F7 names process program "Demo", and the whole reply is compared as one line of
            // SML.
            var s7f8 = (SecsList)Host(7, 7, new SecsAscii("Demo")).Body;

            Assert.Equal("<L[2] <U4 0> <BOOLEAN True>>", s7f8.ToSML(SmlFormat.OneLine));
        }

        private static void Screen(string operation, params object[] args)
        {
            // Goes through the client service the screens use, so the operation is dispatched as
            // it would be from the UI.
            Singleton<InvokeClient>.Instance.Service.DoOperation(operation, args);
        }

        private DataMessage Host(int stream, int function, SecsValue body)
        {
            // Sets the wait bit and returns the equipment's reply, which is null when none comes.
            return _equipment.HostSend(new DataMessage(stream, function, true) { Body = body });
        }

        /// <summary>
        /// The host's remote command (S2F41) with its parameters as text; the HCACK of the reply.
        /// </summary>
        private int Command(string command, params (string Name, string Value)[] parameters)
        {
            // The S2F41 body is the command text, then a list of name and value pairs. The first
            // item of the S2F42 reply is HCACK, read as -1 if it is not an integer.
            var body = L(new SecsAscii(command), L(parameters.Select(p => (SecsValue)L(new SecsAscii(p.Name), new SecsAscii(p.Value))).ToArray()));
            return ((SecsList)Host(2, 41, body).Body)[0].GetValueAsInt(-1);
        }

        private static SecsList L(params SecsValue[] items)
        {
            var list = new SecsList();
            // Children are added in argument order.
            foreach (var item in items)
                list.AddChild(item);
            return list;
        }

        private static bool Until(Func<bool> condition)
        {
            // Polls every 50 ms for up to three seconds, then checks once more so a condition met
            // at the end still counts.
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 3000)
                Thread.Sleep(50);
            return condition();
        }
    }
}
