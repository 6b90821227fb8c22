/*
 * Covers several runtime managers after the runtime start. Leak check results are stored to file
 * and read back by a fresh manager. Display names and log definitions come from the config folder.
 * The tests also cover alarm events posted to RT.log, recipe tolerance checks, step timing in
 * module routines, and the recipe editor's step navigation through operations and data.
 * TestRoutine exposes the routine runner so step order and timeouts can be driven directly, and
 * ReadLog serves this file and IoTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.Common.Routine;
using Torrozo.Common.Util;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.Routine;
using Torrozo.Core.RT.Tolerance;
using Venus_Core;
using VenusCommon;
using Xunit;

namespace Torrozo.Tests
{
    public class ManagerTests
    {
        public ManagerTests()
        {
            Rt.Started();
        }

        [Fact]
        public void LeakCheckAddedIsReadBackFromItsFileAndDeleted()
        {
            DateTime date = new DateTime(2026, 1, 2, 3, 4, 5, 123);
            // Stored through the shared instance, then read by a new manager, so the values must
            // come from the file, including the milliseconds of the date.
            LeakCheckResultManager.Instance.AddLeakCheck("PM1", date, 60, 10, 12, 0.5, "Succeed", "ChamberOnly");

            var reader = new LeakCheckResultManager();
            reader.Initialize("PM1");
            var item = reader.GetHistoryLeakCheck("PM1").Last();
            Assert.Equal(date, item.Date);
            Assert.Equal(0.5, item.LeakRate);
            Assert.Equal("ChamberOnly", item.LeakCheckMode);

            LeakCheckResultManager.Instance.Delete("PM1", item.Id);
            Assert.DoesNotContain(LeakCheckResultManager.Instance.GetHistoryLeakCheck("PM1"), x => x.Id == item.Id);
        }

        [Fact]
        public void DisplayNamesAndLogDefinitionsLoadFromTheConfigFolder()
        {
            var display = (Dictionary<string, string>)DATA.Poll("System.Display");

            Assert.Equal("Chamber pressure", display["PM1.ChamberPressure"]);
            Assert.Contains(LogDefineManager.LogItems, x => x.Name == "RT");
        }

        [Fact]
        public void AlarmIsPostedOnceToTheLogUntilReset()
        {
            var alarm = new AlarmEventItem { EventEnum = "PM1.TestAlarm", Source = "PM1", Description = "test alarm" };
            // A fresh GUID makes the text unique, so lines from earlier runs cannot match.
            string text = "alarm " + Guid.NewGuid();

            alarm.Set(text);
            // Set twice while triggered. The single matching ERROR line tagged [PM1] shows that
            // the second Set posts nothing.
            alarm.Set(text);
            Assert.True(alarm.IsTriggered);
            alarm.Reset();
            Assert.False(alarm.IsTriggered);

            string log = ReadLog();
            Assert.Single(log.Split('\n'), l => l.Contains(text) && l.Contains("ERROR") && l.Contains("[PM1]"));
        }

        [Fact]
        public void RecipeToleranceCheckFailsAfterWarningThenAlarm()
        {
            var checker = new RecipeToleranceChecker("PM1");
            var tolerance = new ToleranceObject("Flow", 100, 10, 20, 0, ToleranceMode.Percentage);
            checker.Start(new List<ToleranceObject> { tolerance }, false);
            Thread.Sleep(5);

            Assert.Equal(RState.Running, checker.Monitor(105));
            // A first reading of 130 only raises the warning flag, and the same reading again
            // fails the check.
            Assert.Equal(RState.Running, checker.Monitor(130));
            Assert.True(tolerance.WarningFlag);
            Assert.Equal(RState.Failed, checker.Monitor(130));

            var flows = new List<ToleranceObject> { new ToleranceObject("Flow", 100, 10, 20, 0, ToleranceMode.Percentage), new ToleranceObject("Gas", 100, 10, 20, 0, ToleranceMode.Percentage) };
            checker.Start(flows, true);
            Thread.Sleep(5);
            // With two tolerances, a Flow reading of 115 beside 100 leaves the checker not stable.
            checker.Monitor(115, 100);
            Assert.False(checker.IsStable);
        }

        [Fact]
        public void RoutineStepTimesOutAndLaterStepsStayIdleUntilReset()
        {
            var routine = new TestRoutine();
            bool done = false, secondStarted = false;
            Func<bool> second = () => { secondStarted = true; return true; };

            routine.Step(() => done, second);
            // 40 ms outlasts the first step's 20 ms limit, so the step times out. Even after done
            // turns true, the second step does not start until Reset.
            Thread.Sleep(40);
            routine.Step(() => done, second);
            done = true;
            routine.Step(() => done, second);
            Assert.False(secondStarted);

            routine.Reset();
            routine.Step(() => done, second);
            routine.Step(() => done, second);
            Assert.True(secondStarted);

            var chained = new TestRoutine();
            bool thirdStarted = false;
            for (int i = 0; i < 4; i++)
                chained.Chain(() => false, () => thirdStarted = true);
            Assert.False(thirdStarted);
        }

        private class TestRoutine : ModuleRoutineBase
        {
            public TestRoutine() : base(ModuleName.PM1)
            {
            }

            public void Step(Func<bool> firstDone, Func<bool> second)
            {
                // Step 1 waits for firstDone with a 20 ms limit, then step 2 runs second with a
                // 100 ms limit.
                Runner.Start(1, () => true, firstDone, 20).End(2, second, () => true, 100);
            }

            public void Chain(Func<bool> secondDone, Func<bool> third)
            {
                Runner.Start(1, () => true, () => true, 1000).Continue(2, () => true, secondDone, 1000).End(3, third, () => true, 1000);
            }
        }

        [Fact]
        public void RecipeEditStepsMoveByOperationsAndArePublished()
        {
            var steps = new List<Tuple<string, int>> { Tuple.Create("Heat", 0), Tuple.Create("Grow", 1), Tuple.Create("Cool", 2) };

            // Steps are Heat, Grow and Cool with IDs 0 to 2. From Grow, next moves to Cool, the
            // last step, so next is disabled, and previous returns to ID 1.
            Assert.True(OP.DoOperation("SetRecipeSteps", steps));
            Assert.True(OP.DoOperation("SetCurrentStepName", Tuple.Create("Grow", 1)));
            Assert.True(OP.DoOperation("SetNextStep"));

            Assert.Equal("Cool", DATA.Poll("RecipeEdit.CurrentStepName"));
            Assert.Equal(false, DATA.Poll("RecipeEdit.IsEnableNext"));
            Assert.True(OP.DoOperation("SetPreviousStep"));
            Assert.Equal(1, DATA.Poll("RecipeEdit.CurrentStepID"));

            // With two steps, previous from Cool reaches Heat and enables next, and next in turn
            // enables previous.
            Assert.True(OP.DoOperation("SetRecipeSteps", new List<Tuple<string, int>> { Tuple.Create("Heat", 0), Tuple.Create("Cool", 1) }));
            Assert.True(OP.DoOperation("SetCurrentStepName", Tuple.Create("Cool", 1)));
            Assert.True(OP.DoOperation("SetPreviousStep"));
            Assert.Equal(true, DATA.Poll("RecipeEdit.IsEnableNext"));
            Assert.True(OP.DoOperation("SetNextStep"));
            Assert.Equal(true, DATA.Poll("RecipeEdit.IsEnablePrevious"));
        }

        internal static string ReadLog()
        {
            // FileShare.ReadWrite lets the log be read while the logger still holds it open for
            // writing.
            using (var stream = new FileStream(PathManager.GetLogDir() + "RT.log", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
