/*
 * Tests the RT's database-backed parts against a running RT: process-run statistics, gas counters,
 * maintenance plans, recorded data with its history export, the user and counter tables, and
 * recipe edit history sent as an operation. Each test makes its own module or user name, so rows
 * and DATA subscriptions left by other tests or earlier runs do not match its queries. Inputs are
 * supplied by subscribing lambdas in DATA, which the code under test then polls. Results are read
 * back through DATA.Poll or with SQL through DB.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ECF.Framework.Common.DBCore;
using MIDEVO.Framework.Common.ControlDataContext;
using MIDEVO.Framework.Common.DBCore;
using MIDEVO.Framework.Common.Torrozo.Core.Common.DeviceData;
using MIDEVO.Framework.Common.Torrozo.Core.RT.EMS;
using MIDEVO.Framework.RT.Core.Managers.PDS;
using Sicentury.Core;
using Torrozo.Common.Util;
using Torrozo.Core.Common.DeviceData.IoDevice;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.DBCore;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.RT;
using Xunit;

namespace Torrozo.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so this runs before each one. Every test
        /// relies on the RT's DATA, DB and OP being up.
        /// </summary>
        public DatabaseTests()
        {
            Rt.Started();
        }

        /// <summary>
        /// Gives a name such as "T3f9a0c12": "T" plus the first 8 hex digits of a new GUID.
        /// </summary>
        private static string NewModule() => "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

        [Fact]
        public void RunStatisticsCountTheFlowSaveTheRunAndLoadItBack()
        {
            string module = NewModule();
            // The lambda answers 120 on every poll of the H2 run feedback key for this module.
            DATA.Subscribe($"{module}.Flow.H2_Run.FeedBack", () => 120.0);
            var manager = new ProcessDataStatManager(module);

            // The last part of the recipe path, Epi, is expected back as RecipeName. The check
            // only asks for an H2 of at least 2, so the exact count is left to the timing of the
            // 1.5 s run.
            manager.Begin("Sic\\Process\\Epi");
            Thread.Sleep(1500);
            manager.End();

            // RealtimeList is what the manager published after End. A second manager for the same
            // module loads its runs from the database, so matching Uids show that the run was
            // saved and read back, not only kept in memory.
            var loaded = (List<AITProcessRunData>)DATA.Poll(module + ".ProcessDataStat.RealtimeList");
            var run = new ProcessDataStatManager(module).ProcessRunDataList.Single();
            Assert.Equal("Epi", run.RecipeName);
            Assert.True(run.H2 >= 2, "H2 counted " + run.H2);
            Assert.Equal(loaded.Single().Uid, run.Uid);
        }

        [Fact]
        public void CounterSumsRunAndVentOverTheFirstSecond()
        {
            string module = NewModule();
            // The run feedback is an int and the vent feedback a string, so the counter has to
            // convert both kinds to reach 90 + 30 = 120.
            DATA.Subscribe($"{module}.Flow.Ar_Run.FeedBack", () => 90);
            DATA.Subscribe($"{module}.Flow.Ar_Vent.FeedBack", () => "30");
            var counter = new ProcessDataStatCounter("Ar", module);

            // A single Accumulate adds run and vent once.
            counter.Accumulate();

            Assert.Equal(120, counter.Total);
        }

        [Fact]
        public void PresetPlanIsDueAfterItsTimeAndResetsWhenItsItemIsMaintained()
        {
            string module = NewModule();
            var items = new MaintainerItemCollection();
            items.AddMaintainerItem(new MaintainerItem(new MaintainerItemConfigInfo("Preset", "Clean", "clean", 1, "", "")));
            // due started two hours ago with a 3600 s period in hours, so it is one hour past due.
            // notDue starts now.
            var due = new PresetMaintainer(items, "Preset", module, 1, "", true, DateTime.Now.AddHours(-2), 3600, TimeUnit.Hours);
            var notDue = new PresetMaintainer(new MaintainerItemCollection(), "Preset", module, 1, "", true, DateTime.Now, 3600, TimeUnit.Hours);
            // notDue gets its item after construction, so both ways of adding an item are covered.
            notDue.AddMaintainerItem(new MaintainerItem(new MaintainerItemConfigInfo("Preset", "Clean", "clean", 1, "", "")));

            due.Monitor();
            notDue.Monitor();
            Assert.True(due.GetInfo().IsTrigger);
            // TimeExceed is in hours: 2 h elapsed minus the 1 h period gives about 1, compared to
            // one decimal place.
            Assert.Equal(1, due.GetInfo().TimeExceed, 1);
            Assert.False(notDue.GetInfo().IsTrigger);

            // SetThreshold(0) and Reset() both return false here. SetMaintain with the item's name
            // "clean" succeeds and restarts the plan, so the next Monitor no longer triggers.
            Assert.False(due.SetThreshold(0));
            Assert.False(due.Reset());
            Assert.True(due.SetMaintain("clean", DateTime.Now));
            due.Monitor();
            Assert.False(due.GetInfo().IsTrigger);
        }

        [Fact]
        public void ProcessAndCoatingPlansReadTheirTotalsFromTheTables()
        {
            string module = NewModule();
            var item = new MaintainerItemConfigInfo("Process", "Check", "check", 1, "", "");
            var process = new ProcessMaintainer(Collection(item), "Process", module, 1, "", true, DateTime.Now, 3600, TimeUnit.Hours);
            DateTime start = DateTime.Now.AddDays(-1);
            // The coating plan starts a day back with a limit of 500.
            var coating = new CoatingMaintainer(Collection(item), "Coating", module, 2, "", true, start, 500, TimeUnit.Hours);

            process.Monitor();
            coating.Monitor();
            // On a fresh module's starting table values, neither plan triggers.
            Assert.False(process.GetInfo().IsTrigger);
            Assert.False(coating.GetInfo().IsTrigger);

            // The tables are changed directly. Process seconds of 4000 against 3600 leave 400 s
            // over, which is 400/3600 ≈ 0.111 in hours. A thickness of 620 against 500 leaves 120.
            DB.Insert("UPDATE runtime_data2 SET \"Process_Seconds\" = 4000 WHERE \"Module\" = @p0", module);
            DB.Insert("UPDATE pm_thickness_data2 SET thickness = 620 WHERE pm_name = @p0", module);
            process.Monitor();
            coating.Monitor();
            Assert.True(process.GetInfo().IsTrigger);
            Assert.Equal(400 / 3600.0, process.GetInfo().ValueExceed, 3);
            Assert.True(coating.GetInfo().IsTrigger);
            Assert.Equal(120, coating.GetInfo().ValueExceed, 3);
        }

        /// <summary>
        /// Wraps one item config in a new collection, so each maintainer gets its own.
        /// </summary>
        private static MaintainerItemCollection Collection(MaintainerItemConfigInfo config)
        {
            var items = new MaintainerItemCollection();
            items.AddMaintainerItem(new MaintainerItem(config));
            return items;
        }

        [Fact]
        public void RecordedDaysAreQueriedAcrossMidnightAndExported()
        {
            string module = NewModule();
            double temp = 20;
            // The lambda captures temp, so changing temp between the Record calls gives the two
            // samples 20 and 21.
            DATA.Subscribe($"{module}.Temp", () => temp);
            DateTime midnight = DateTime.Today;
            // The samples are taken one minute before and one minute after midnight, so they fall
            // on different days.
            DataRecorder.Instance.Record(midnight.AddMinutes(-1));
            temp = 21;
            DataRecorder.Instance.Record(midnight.AddMinutes(1));

            var items = new List<ProcessDeviceItem> { new ProcessDeviceItem { Display = "Temperature", Property = "Temp", Unit = "C" } };
            // The query range runs from 23:00 to 01:00. The series can only be [20, 21] if both
            // days' records are read.
            var slices = DateRangeHelper.SplitInToHours(new DateRangeHelper(midnight.AddHours(-1), midnight.AddHours(1)), 12);
            var series = ProcessHistoryQuery.GetProcessHistoryDeviceData(slices, module, items).Single();
            Assert.Equal(new[] { 20f, 21f }, series.DeviceValue);

            string guid = Guid.NewGuid().ToString();
            // A process row, its wafer (LP1, slot 3) and one step, Grow, covering the same two
            // hours give the export what it joins. They later appear as LP1_3,1,Grow.
            DB.Insert("INSERT INTO process_data (guid, process_in, recipe_name, process_status, process_begin_time, process_end_time, wafer_data_guid) VALUES (@p0, @p1, @p2, 'Succeed', @p3, @p4, @p5)",
                guid, module, "Sic\\Process\\" + module, midnight.AddHours(-1), midnight.AddHours(1), guid);
            DB.Insert("INSERT INTO wafer_data (wafer_id, create_station, create_slot) VALUES (@p0, 'LP1', '3')", guid);
            DB.Insert("INSERT INTO recipe_step_data (process_data_guid, step_number, step_name, step_begin_time, step_end_time, step_time) VALUES (@p0, '1', 'Grow', @p1, @p2, '7200')",
                guid, midnight.AddHours(-1), midnight.AddHours(1));
            // The export takes its columns from this key, here the single item that becomes the
            // header Temperature[C].
            DATA.Subscribe($"{module}.ProcessHistoryItemsDefault", () => items);

            ProcessHistoryQuery.ExportRecipeProcessHistory(module, "All", guid);

            string csv = null;
            // Polls up to 50 times, 100 ms apart (about 5 s), for a file under <app dir>/Export
            // whose name ends in the module and .csv.
            for (int i = 0; i < 50 && csv == null; i++, Thread.Sleep(100))
                csv = Directory.Exists(PathManager.GetAppDir() + "/Export") ? Directory.GetFiles(PathManager.GetAppDir() + "/Export", $"*{module}.csv").FirstOrDefault() : null;
            Assert.NotNull(csv);
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal("Date,Time,Wafer,Step,StepName,Temperature[C],", lines[0]);
            // lines[2] is the second data row, the sample after midnight, written with three
            // decimals and a trailing comma.
            Assert.EndsWith("LP1_3,1,Grow,21.000,", lines[2]);
            // An export for an unknown guid has no assertion. The test passes as long as the call
            // returns without throwing.
            ProcessHistoryQuery.ExportRecipeProcessHistory(module, "All", Guid.NewGuid().ToString());
        }

        [Fact]
        public void UsersAreInsertedListedAndDeleted()
        {
            // The braces in the name and the quote in the password have to survive the insert and
            // the read-back unchanged.
            string name = NewModule() + "{A}";
            UserDataRecorder.InserUser(new UserItem { Name = name, Role = "Operator", Password = "o'k", Notes = "" });

            Assert.Contains(UserDataRecorder.GetUserItems(), u => u.Name == name && u.Password == "o'k");
            UserDataRecorder.DeleteUser(name);
            Assert.DoesNotContain(UserDataRecorder.GetUserItems(), u => u.Name == name);

            // The row is inserted directly, so DeleteItem is checked on its own with a direct
            // query.
            DB.Insert("INSERT INTO stats_data_rf_pump (name) VALUES (@p0)", name);
            CounterRecorder.DeleteItem(name);
            Assert.Equal(0, DB.ExecuteDataTable("SELECT * FROM stats_data_rf_pump WHERE name = @p0", name).Rows.Count);
        }

        [Fact]
        public void RecipeEditHistorySentAsOperationReachesItsTable()
        {
            string recipe = NewModule();

            // DoOperation returns true once the operation is handled. The RecipeHistory arrives as
            // a row whose description column is read back.
            Assert.True(OP.DoOperation("SetRecipeEditHistory", new RecipeHistory { RecipeName = recipe, Chamber = "PM1", UserName = "admin", EditTime = DateTime.Now, Description = "step 2 changed" }));

            var row = DB.ExecuteDataTable("SELECT * FROM recipe_edit_history WHERE recipe_name = @p0", recipe).Rows[0];
            Assert.Equal("step 2 changed", row["description"]);
        }
    }
}
