/*
 * Tests play the host through S16 process-job and control-job messages and S14 object messages.
 * They play the equipment through FAJobController calls such as Eqp_NoteCarrier*,
 * Instance_eCtrlJobChoose, CheckPJCompleteByCJID and PJStopped, and through the job objects' own
 * completion methods. Each test first brings a carrier to verified state with Carrier, creates
 * process jobs with Pj and control jobs with Cj, then drives them and checks states by polling and
 * CEID sequences read from the host inbox. Pj and Cj record every job ID and Carrier records every
 * port, so Dispose can end what the singleton would otherwise keep across tests. Tests that shrink
 * the shared job space limits restore them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using FabConnect.SecsGemInterface.Application;
using FabConnect.SecsGemInterface.Common;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.E40FA;
using MIDEVO.Framework.FA.Core.E94FA;
using MIDEVO.Framework.FA.Core.FAControl;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using Xunit;

namespace Torrozo.Tests
{
    /// <summary>
    /// E40 process jobs, E94 control jobs and E39 GetAttr as the start joins them: the factory
    /// host played through the SECS/GEM driver stand-in, the equipment through FAJobController's
    /// Eqp_* calls and job notices. In the FA collection with FaTests, which changes the control
    /// state the job events depend on.
    /// </summary>
    [Collection("FA")]
    public class FaJobTests : IDisposable
    {
        /// <summary>
        /// The recipe sent in RCPSPEC by default, and expected as RecID in the polled process job
        /// list; the doubled backslashes are C# escapes.
        /// </summary>
        private const string Recipe = "Furnace\\Process\\Demo";
        private readonly EquipmentController _host;
        private readonly FAJobController _fa = Singleton<FAJobController>.Instance;
        /// <summary>
        /// IDs of every process and control job a test tried to create, including refused ones, so
        /// Dispose can end whichever still exist.
        /// </summary>
        private readonly List<string> _pjs = new List<string>(), _cjs = new List<string>();
        /// <summary>
        /// Ports where Carrier placed a carrier; Dispose reports one removal per entry.
        /// </summary>
        private readonly List<int> _ports = new List<int>();

        /// <summary>
        /// The same start-up as the E87 tests, but without waiting for Remote control or for an
        /// in-service port.
        /// </summary>
        public FaJobTests()
        {
            Rt.Started();
            _host = EquipmentController.Current;
            Send(1, 13, b => b.AddList());
            Send(1, 17, b => { });
            OP.DoOperation("FACommand", "FARemote");
        }

        [Fact]
        public void ProcessJobIsCreatedListedAndCounted()
        {
            // Carrier places and verifies the carrier, so that Pj's slots refer to a mapped
            // carrier.
            Carrier(1, "FJ-C1");
            // Inbox mark for Events: the creation event must be the only report naming FJ-P1 after
            // it.
            int mark = _host.HostInbox().Length;

            // One job covers slots 1 and 2 of the carrier, and Ack reads the S16F12 acknowledge
            // flag. Events must then return exactly the list {201}, so no other event named this
            // job.
            Assert.True(Ack(Pj("FJ-P1", "FJ-C1", true, 1, 2)));
            Assert.Equal(new[] { 201 }, Events(mark, "FJ-P1", 201));
            // S16F19 lists each job as a list whose items are the PRJOBID and then the state. The
            // new job is picked by ID, and its state must equal QUEUED as an integer.
            var listed = Items(Send(16, 19, b => { }).DataItem[0]).Single(j => j[0].ToString() == "FJ-P1");
            // Expected free space is the limit minus the jobs now held; for example, a limit of 10
            // with 3 jobs gives 7. S16F21 and the polled PJQueue_Space must both equal it.
            int space = SC.GetValue<int>("FA.MaxPRJobSpace") - _fa.FAProcessJobs.Count;

            Assert.Equal((int)PRJobState.QUEUED, listed[1].ToInt());
            Assert.Equal(space, Send(16, 21, b => { }).DataItem[0].ToInt());
            Assert.Equal(space, DATA.Poll("PJQueue_Space"));
            // The operator-facing job list shows the state as text and the recipe ID as it was
            // sent.
            Assert.Contains((List<WCFProcessJobInterface>)DATA.Poll("ProcessJobs"), j => j.ObjtID == "FJ-P1" && j.PJstate == "QUEUED" && j.RecID == Recipe);
        }

        [Fact]
        public void ProcessJobsAreCreatedTogether()
        {
            Carrier(1, "FJ-C2");
            // Registered by hand because PjSpec, unlike Pj, records nothing for Dispose.
            _pjs.AddRange(new[] { "FJ-P2", "FJ-P3" });

            // S16F15 nests both specs in one list; the second names a carrier that was never
            // placed.
            var s16f16 = Send(16, 15, b =>
            {
                b.AddList();
                b[0].Add("DATAID", 1u, SECsFormat.UInt4);
                b[0].AddList();
                b[0][1].Add(PjSpec("FJ-P2", "FJ-C2", true, 1));
                b[0][1].Add(PjSpec("FJ-P3", "FJ-NoCarrier", true, 1));
            });

            // The reply lists the created IDs first, here only FJ-P2. The acknowledge is false
            // with a single Invalid_attribute_value error, yet FJ-P2 remains, so one bad spec does
            // not undo the good one.
            Assert.Equal(new[] { "FJ-P2" }, Items(s16f16.DataItem[0][0]).Select(i => i.ToString()));
            Assert.False(Ack(s16f16));
            Assert.Equal(new[] { (int)ErrorCode.Invalid_attribute_value }, Errors(s16f16));
            Assert.True(_fa.FAProcessJobs.ContainsKey("FJ-P2"));
        }

        [Fact]
        public void ProcessJobCreateIsRefusedWithItsError()
        {
            // This test uses port 2, with a map whose first character differs from the all-3
            // default. FJ-P4 on slot 2 is created first, so the repeat below meets a duplicate ID.
            Carrier(2, "FJ-C3", "1311111111111111111111111");
            Pj("FJ-P4", "FJ-C3", true, 2);

            // Each refusal is checked by its single error code. The causes are a duplicate ID, an
            // unknown carrier, a slot list that includes slot 1 (Linked_Empty_Slot_On_PJCreate,
            // while slot 2 alone succeeded), and an unknown recipe.
            Assert.Equal(new[] { (int)ErrorCode.Object_identifier_in_use }, Errors(Pj("FJ-P4", "FJ-C3", true, 2)));
            Assert.Equal(new[] { (int)ErrorCode.Invalid_attribute_value }, Errors(Pj("FJ-P5", "FJ-NoCarrier", true, 2)));
            Assert.Equal(new[] { (int)ErrorCode.Linked_Empty_Slot_On_PJCreate }, Errors(Pj("FJ-P5", "FJ-C3", true, 1, 2)));
            Assert.Equal(new[] { (int)ErrorCode.Recipe_specification_related_error }, Errors(Pj("FJ-P5", "FJ-C3", true, "NoSuchRecipe", 2)));
            // Lowering MaxPRJobSpace to the current count leaves no space, so creation is refused
            // and S16F21 reports 0. The finally restores the shared limit even when an assertion
            // throws.
            int max = SC.GetValue<int>("FA.MaxPRJobSpace");
            SC.SetItemValue("FA.MaxPRJobSpace", _fa.FAProcessJobs.Count);
            try
            {
                var full = Pj("FJ-P5", "FJ-C3", true, 2);
                Assert.False(Ack(full));
                Assert.Equal(0, Send(16, 21, b => { }).DataItem[0].ToInt());
            }
            finally
            {
                SC.SetItemValue("FA.MaxPRJobSpace", max);
            }
            // None of the refused FJ-P5 requests left a job behind.
            Assert.False(_fa.FAProcessJobs.ContainsKey("FJ-P5"));
        }

        [Fact]
        public void QueuedProcessJobIsDequeued()
        {
            Carrier(1, "FJ-C6");
            Pj("FJ-P6", "FJ-C6", true, 1);

            // The S16F17 reply carries the dequeued IDs at [0][0] and the acknowledge at
            // [0][1][0]. The job leaves both the job table and PRJobQueue, and a second dequeue
            // finds nothing and is refused.
            var s16f18 = Dequeue("FJ-P6");
            Assert.Equal("FJ-P6", s16f18.DataItem[0][0][0].ToString());
            Assert.True(s16f18.DataItem[0][1][0].ToBoolean());
            Assert.False(_fa.FAProcessJobs.ContainsKey("FJ-P6"));
            Assert.DoesNotContain("FJ-P6", _fa.PRJobQueue);
            Assert.False(Dequeue("FJ-P6").DataItem[0][1][0].ToBoolean());
        }

        [Fact]
        public void ControlJobRunsItsProcessJobToCompletion()
        {
            // SmifTests.Count for the scheduler's creation message for FJ-P7 on LP1 is read before
            // and after; it must rise by exactly one.
            int created = SmifTests.Count("Scheduler: job FJ-P7 created for LP1");
            Carrier(1, "FJ-C7");
            int mark = _host.HostInbox().Length;
            Pj("FJ-P7", "FJ-C7", true, 1, 2);

            // S14F10 echoes the object ID at [0][0] and gives OBJACK at [0][2][0]. The job then
            // appears in the polled list as Queued, and CJQueue_Space equals the limit minus the
            // control jobs held.
            var s14f10 = Cj("FJ-J7", true, "FJ-C7", "FJ-P7");
            Assert.Equal("FJ-J7", s14f10.DataItem[0][0].ToString());
            Assert.Equal((int)OBJACK.SUCCESS, s14f10.DataItem[0][2][0].ToInt());
            Assert.Contains((List<WCFControlJobInterface>)DATA.Poll("ControlJobs"), j => j.ObjtID == "FJ-J7" && j.state == "Queued");
            Assert.Equal(SC.GetValue<int>("FA.MaxCtrJobSpace") - _fa.FAControlJobs.Count, DATA.Poll("CJQueue_Space"));

            // The equipment takes the next control job; its carrier is ready, so it runs.
            _fa.Instance_eCtrlJobChoose();
            WaitFor(() => CjState("FJ-J7") == CtrlJobState.Executing && PjState("FJ-P7") == PRJobState.PROCESSING);
            // The scheduler's job table, polled through the data center, marks FJ-P7 Started.
            Assert.Equal("Started", ((Dictionary<string, string>)DATA.Poll("Scheduler.Jobs"))["FJ-P7"]);
            Assert.Equal(created + 1, SmifTests.Count("Scheduler: job FJ-P7 created for LP1"));
            // Dequeue is refused once the job is processing.
            Assert.False(Dequeue("FJ-P7").DataItem[0][1][0].ToBoolean());

            // The equipment: the wafers are done.
            Assert.True(_fa.CheckPJCompleteByCJID("FJ-J7"));
            Assert.Equal(new[] { 201, 202, 204, 206, 207 }, Events(mark, "FJ-P7", 207));
            Assert.Equal(new[] { 301, 303, 305, 310 }, Events(mark, "FJ-J7", 310));
            // Both finished jobs are eventually removed from the controller's tables.
            WaitFor(() => !_fa.FAControlJobs.ContainsKey("FJ-J7") && !_fa.FAProcessJobs.ContainsKey("FJ-P7"));
        }

        [Fact]
        public void FinishedJobsFreeTheirSpace()
        {
            Carrier(1, "FJ-C21");
            Pj("FJ-P21", "FJ-C21", true, 1);
            Cj("FJ-J21", true, "FJ-C21", "FJ-P21");
            // Both limits are set to the current counts, so both queues are full. After the
            // control job completes, S16F21 and CJQueue_Space must each report 1 free.
            int pjMax = SC.GetValue<int>("FA.MaxPRJobSpace"), cjMax = SC.GetValue<int>("FA.MaxCtrJobSpace");
            SC.SetItemValue("FA.MaxPRJobSpace", _fa.FAProcessJobs.Count);
            SC.SetItemValue("FA.MaxCtrJobSpace", _fa.FAControlJobs.Count);
            try
            {
                _fa.Instance_eCtrlJobChoose();
                WaitFor(() => PjState("FJ-P21") == PRJobState.PROCESSING);
                // The return value is not checked here; the space polls below show that completion
                // took effect.
                _fa.CheckPJCompleteByCJID("FJ-J21");

                WaitFor(() => Send(16, 21, b => { }).DataItem[0].ToInt() == 1 && (int)DATA.Poll("CJQueue_Space") == 1);
                // The freed space takes a new process job on slot 2 of the same carrier, and a
                // control job for it.
                Assert.True(Ack(Pj("FJ-P22", "FJ-C21", true, 2)));
                Assert.Equal((int)OBJACK.SUCCESS, Cj("FJ-J22", true, "FJ-C21", "FJ-P22").DataItem[0][2][0].ToInt());
            }
            finally
            {
                SC.SetItemValue("FA.MaxPRJobSpace", pjMax);
                SC.SetItemValue("FA.MaxCtrJobSpace", cjMax);
            }
        }

        [Fact]
        public void ControlJobIsCommandedByTheHost()
        {
            Carrier(2, "FJ-C8");
            int mark = _host.HostInbox().Length;
            Pj("FJ-P8", "FJ-C8", true, 1);
            // With StartMethod false, the control job waits for a host start after the equipment
            // chooses it.
            Cj("FJ-J8", false, "FJ-C8", "FJ-P8");
            _fa.Instance_eCtrlJobChoose();
            WaitFor(() => CjState("FJ-J8") == CtrlJobState.WaitingForStart);

            // Each CJ command must be acknowledged, and the control and process job states are
            // polled together after each one.
            Assert.True(CjCommand("FJ-J8", CrtlJobCMD.CJStart));
            WaitFor(() => CjState("FJ-J8") == CtrlJobState.Executing && PjState("FJ-P8") == PRJobState.PROCESSING);
            Assert.True(CjCommand("FJ-J8", CrtlJobCMD.CJPause));
            WaitFor(() => CjState("FJ-J8") == CtrlJobState.Paused && PjState("FJ-P8") == PRJobState.PAUSING);
            Assert.True(CjCommand("FJ-J8", CrtlJobCMD.CJResume));
            WaitFor(() => CjState("FJ-J8") == CtrlJobState.Executing && PjState("FJ-P8") == PRJobState.PROCESSING);
            // CJAbort with Action 0 completes the control job, whose CEID list ends at 312; its
            // process job is then polled until it reads ABORTING.
            Assert.True(CjCommand("FJ-J8", CrtlJobCMD.CJAbort, 0));

            Assert.Equal(new[] { 301, 303, 306, 307, 308, 309, 312 }, Events(mark, "FJ-J8", 312));
            Assert.Equal(CtrlJobState.Completed, _fa.FAControlJobs["FJ-J8"].State);
            WaitFor(() => PjState("FJ-P8") == PRJobState.ABORTING);
        }

        [Fact]
        public void ControlJobCommandIsRefusedWithItsError()
        {
            Carrier(1, "FJ-C9");
            Pj("FJ-P9", "FJ-C9", true, 1);
            Cj("FJ-J9", true, "FJ-C9", "FJ-P9");

            // Three commands, each aimed at a queued job or at none. Resume is not valid while
            // queued. An unknown job ID and a stop on a queued job are both reported as
            // Parameters_improperly_specified. The code sits at [0][1][0] of S16F28, and the job
            // stays Queued.
            var resume = Send(16, 27, b => CjCommandBody(b, "FJ-J9", CrtlJobCMD.CJResume));
            var unknown = Send(16, 27, b => CjCommandBody(b, "FJ-NoJob", CrtlJobCMD.CJStart));
            var stop = Send(16, 27, b => CjCommandBody(b, "FJ-J9", CrtlJobCMD.CJStop));

            Assert.False(resume.DataItem[0][0][0].ToBoolean());
            Assert.Equal((int)ErrorCode.Command_not_valid_for_current_state, resume.DataItem[0][1][0].ToInt());
            Assert.Equal((int)ErrorCode.Parameters_improperly_specified, unknown.DataItem[0][1][0].ToInt());
            Assert.Equal((int)ErrorCode.Parameters_improperly_specified, stop.DataItem[0][1][0].ToInt());
            Assert.Equal(CtrlJobState.Queued, _fa.FAControlJobs["FJ-J9"].State);
        }

        [Fact]
        public void QueuedControlJobsAreReorderedAndCanceled()
        {
            Carrier(1, "FJ-C10");
            int mark = _host.HostInbox().Length;
            Pj("FJ-P10", "FJ-C10", true, 1);
            Pj("FJ-P11", "FJ-C10", true, 2);
            Cj("FJ-J10", true, "FJ-C10", "FJ-P10");
            Cj("FJ-J11", true, "FJ-C10", "FJ-P11");

            // CJHOQ moves FJ-J11 ahead of FJ-J10 in CTRLJOBQUEUE. The queue is filtered to this
            // class's IDs, so jobs from elsewhere do not affect the order check.
            Assert.True(CjCommand("FJ-J11", CrtlJobCMD.CJHOQ));
            Assert.Equal(new[] { "FJ-J11", "FJ-J10" }, _fa.CTRLJOBQUEUE.Where(_cjs.Contains));
            // CJCancel with Action 1 on FJ-J10 yields the CEID list 301, 302. It leaves only
            // FJ-J11 queued and removes FJ-P10 as well.
            Assert.True(CjCommand("FJ-J10", CrtlJobCMD.CJCancel, 1));

            Assert.Equal(new[] { 301, 302 }, Events(mark, "FJ-J10", 302));
            Assert.Equal(new[] { "FJ-J11" }, _fa.CTRLJOBQUEUE.Where(_cjs.Contains));
            Assert.False(_fa.FAProcessJobs.ContainsKey("FJ-P10"));
        }

        [Fact]
        public void ControlJobRunsOnlyOnceItsCarrierIsReady()
        {
            Carrier(2, "FJ-C12");
            Pj("FJ-P12", "FJ-C12", true, 1);
            // FJ-P23 is created with PRPROCESSSTART false on slot 2. The carrier is removed before
            // the control job is created.
            Pj("FJ-P23", "FJ-C12", false, 2);
            _fa.Eqp_NoteCarrierRemoved(2, true);
            int mark = _host.HostInbox().Length;
            Cj("FJ-J12", true, "FJ-C12", "FJ-P12", "FJ-P23");

            _fa.Instance_eCtrlJobChoose();
            // Chosen without its carrier, the job stops at Selected, and after a fixed pause both
            // process jobs are still QUEUED.
            WaitFor(() => CjState("FJ-J12") == CtrlJobState.Selected);
            Thread.Sleep(300);
            Assert.Equal(PRJobState.QUEUED, PjState("FJ-P12"));
            Assert.Equal(PRJobState.QUEUED, PjState("FJ-P23"));
            // CJDeselect returns the job to Queued and to CTRLJOBQUEUE. The carrier is then placed
            // and verified again before the second choose.
            Assert.True(CjCommand("FJ-J12", CrtlJobCMD.CJDeselect));
            WaitFor(() => CjState("FJ-J12") == CtrlJobState.Queued);
            Assert.Contains("FJ-J12", _fa.CTRLJOBQUEUE);

            Carrier(2, "FJ-C12");
            _fa.Instance_eCtrlJobChoose();
            // The second choose starts FJ-P12, and the control job's CEID list covers both rounds.
            WaitFor(() => PjState("FJ-P12") == PRJobState.PROCESSING);
            Assert.Equal(new[] { 301, 303, 304, 303, 305 }, Events(mark, "FJ-J12", 305));
        }

        [Fact]
        public void ControlJobCreateIsRefusedWithItsError()
        {
            Carrier(1, "FJ-C13");
            Pj("FJ-P13", "FJ-C13", true, 1);
            Cj("FJ-J13", true, "FJ-C13", "FJ-P13");

            // The duplicate ID gives Object_identifier_in_use. An unknown process job gives two
            // errors, Unknown_object_instance and then Missing_Process_Job, which CjErrors reads
            // at [0][2][1].
            Assert.Equal(new[] { (int)ErrorCode.Object_identifier_in_use }, CjErrors(Cj("FJ-J13", true, "FJ-C13", "FJ-P13")));
            Assert.Equal(new[] { (int)ErrorCode.Unknown_object_instance, (int)ErrorCode.Missing_Process_Job }, CjErrors(Cj("FJ-J14", true, "FJ-C13", "FJ-NoJob")));
            int max = SC.GetValue<int>("FA.MaxCtrJobSpace");
            // With the control job space full, the reply's OBJACK is FAILURE and FJ-J14 is not
            // kept.
            SC.SetItemValue("FA.MaxCtrJobSpace", _fa.FAControlJobs.Count);
            try
            {
                Assert.Equal((int)OBJACK.FAILURE, Cj("FJ-J14", true, "FJ-C13", "FJ-P13").DataItem[0][2][0].ToInt());
            }
            finally
            {
                SC.SetItemValue("FA.MaxCtrJobSpace", max);
            }
            Assert.False(_fa.FAControlJobs.ContainsKey("FJ-J14"));
        }

        [Fact]
        public void ProcessJobIsCommandedByTheHost()
        {
            Carrier(1, "FJ-C15");
            int mark = _host.HostInbox().Length;
            // Both start flags are false. After the host's CJStart, the process job waits at
            // WAITING_FOR_START for its own S16F5 START.
            Pj("FJ-P15", "FJ-C15", false, 1);
            Cj("FJ-J15", false, "FJ-C15", "FJ-P15");
            _fa.Instance_eCtrlJobChoose();
            WaitFor(() => CjState("FJ-J15") == CtrlJobState.WaitingForStart);
            CjCommand("FJ-J15", CrtlJobCMD.CJStart);
            WaitFor(() => PjState("FJ-P15") == PRJobState.WAITING_FOR_START);

            Assert.True(PjCommand("FJ-P15", "START"));
            WaitFor(() => PjState("FJ-P15") == PRJobState.PROCESSING);
            // Serializing the live job with DataContractSerializer must succeed, and the XML must
            // contain the job's ID.
            var xml = new System.IO.StringWriter();
            using (var writer = System.Xml.XmlWriter.Create(xml))
                new System.Runtime.Serialization.DataContractSerializer(typeof(E40ProcessJob)).WriteObject(writer, _fa.FAProcessJobs["FJ-P15"]);
            Assert.Contains("FJ-P15", xml.ToString());
            // PAUSE leaves the job PAUSING until the equipment calls PJPaused. RESUME works from
            // PAUSED, and the second PAUSE is resumed straight from PAUSING.
            Assert.True(PjCommand("FJ-P15", "PAUSE"));
            WaitFor(() => PjState("FJ-P15") == PRJobState.PAUSING);
            _fa.FAProcessJobs["FJ-P15"].PJPaused();
            WaitFor(() => PjState("FJ-P15") == PRJobState.PAUSED);
            Assert.True(PjCommand("FJ-P15", "RESUME"));
            WaitFor(() => PjState("FJ-P15") == PRJobState.PROCESSING);
            Assert.True(PjCommand("FJ-P15", "PAUSE"));
            WaitFor(() => PjState("FJ-P15") == PRJobState.PAUSING);
            Assert.True(PjCommand("FJ-P15", "RESUME"));
            WaitFor(() => PjState("FJ-P15") == PRJobState.PROCESSING);
            // STOP leaves the job STOPPING until PJStopped, which must return true. Both jobs'
            // CEID lists are then checked in full.
            Assert.True(PjCommand("FJ-P15", "STOP"));
            WaitFor(() => PjState("FJ-P15") == PRJobState.STOPPING);
            Assert.True(_fa.PJStopped("FJ-P15"));

            Assert.Equal(new[] { 201, 202, 203, 205, 208, 209, 210, 208, 210, 211, 207 }, Events(mark, "FJ-P15", 207));
            Assert.Equal(new[] { 301, 303, 306, 307, 310 }, Events(mark, "FJ-J15", 310));
        }

        [Fact]
        public void ProcessJobCommandIsRefusedInTheWrongState()
        {
            Carrier(2, "FJ-C16");
            int mark = _host.HostInbox().Length;
            Pj("FJ-P16", "FJ-C16", true, 1);

            // START on a queued job is refused. In this reply the error code sits at
            // [0][1][1][0][0], and the expected code is Unknown_object_instance.
            var start = Send(16, 5, b => PjCommandBody(b, "FJ-P16", "START"));
            Assert.False(start.DataItem[0][1][0].ToBoolean());
            Assert.Equal((int)ErrorCode.Unknown_object_instance, start.DataItem[0][1][1][0][0].ToInt());
            // CANCEL succeeds, and the job's events are just 201 and 207; an ABORT afterwards is
            // refused.
            Assert.True(PjCommand("FJ-P16", "CANCEL"));
            Assert.Equal(new[] { 201, 207 }, Events(mark, "FJ-P16", 207));
            Assert.False(PjCommand("FJ-P16", "ABORT"));
        }

        [Fact]
        public void OperatorCommandsReachTheJobs()
        {
            Carrier(1, "FJ-C17");
            Pj("FJ-P17", "FJ-C17", true, 1);
            Pj("FJ-P18", "FJ-C17", true, 2);
            Cj("FJ-J17", false, "FJ-C17", "FJ-P17");
            _fa.Instance_eCtrlJobChoose();
            WaitFor(() => CjState("FJ-J17") == CtrlJobState.WaitingForStart);

            // Operator commands go through OP.DoOperation with the job ID as the argument and
            // return true when accepted; an unknown control job ID returns false.
            Assert.True(OP.DoOperation("FAControlJobsOperation", "Start", "FJ-J17"));
            WaitFor(() => CjState("FJ-J17") == CtrlJobState.Executing && PjState("FJ-P17") == PRJobState.PROCESSING);
            Assert.True(OP.DoOperation("FAControlJobsOperation", "Pause", "FJ-J17"));
            WaitFor(() => CjState("FJ-J17") == CtrlJobState.Paused && PjState("FJ-P17") == PRJobState.PAUSING);
            Assert.True(OP.DoOperation("FAControlJobsOperation", "Resume", "FJ-J17"));
            WaitFor(() => CjState("FJ-J17") == CtrlJobState.Executing && PjState("FJ-P17") == PRJobState.PROCESSING);
            Assert.False(OP.DoOperation("FAControlJobsOperation", "Start", "FJ-NoJob"));

            // Starting FJ-P18, which belongs to no control job, is refused, and cancelling it
            // removes it.
            Assert.False(OP.DoOperation("FAProcessJobsOperation", "Start", "FJ-P18"));
            Assert.True(OP.DoOperation("FAProcessJobsOperation", "Cancel", "FJ-P18"));
            WaitFor(() => !_fa.FAProcessJobs.ContainsKey("FJ-P18"));
            Assert.True(OP.DoOperation("FAProcessJobsOperation", "Pause", "FJ-P17"));
            WaitFor(() => PjState("FJ-P17") == PRJobState.PAUSING);
            // Stop on the control job ends in Completed.
            Assert.True(OP.DoOperation("FAControlJobsOperation", "Stop", "FJ-J17"));
            WaitFor(() => CjState("FJ-J17") == CtrlJobState.Completed);
        }

        [Fact]
        public void ControlJobAttributesAreReadWithGetAttr()
        {
            Carrier(2, "FJ-C19");
            Pj("FJ-P19", "FJ-C19", true, 1);
            Cj("FJ-J19", true, "FJ-C19", "FJ-P19");

            // S14F1 asks for ControlJob objects. The reply's object list at [0][0] gives each job
            // as a list of its ID and its attribute list. The first attribute must be
            // CarrierInputSpec with FJ-C19 as its first value, and the item at [0][1][0][0] must
            // be 0.
            var s14f2 = Send(14, 1, b => GetAttr(b, "ControlJob"));
            var job = Items(s14f2.DataItem[0][0]).Single(j => j[0].ToString() == "FJ-J19");
            Assert.Equal("CarrierInputSpec", job[1][0][0].ToString());
            Assert.Equal("FJ-C19", job[1][0][1][0].ToString());
            Assert.Equal(0, s14f2.DataItem[0][1][0][0].ToInt());
        }

        [Fact]
        public void PausedControlJobCompletesWhenItsLastProcessJobIsAborted()
        {
            Carrier(2, "FJ-C20");
            int mark = _host.HostInbox().Length;
            Pj("FJ-P20", "FJ-C20", true, 1);
            Cj("FJ-J20", false, "FJ-C20", "FJ-P20");
            _fa.Instance_eCtrlJobChoose();
            WaitFor(() => CjState("FJ-J20") == CtrlJobState.WaitingForStart);
            Assert.True(CjCommand("FJ-J20", CrtlJobCMD.CJStart));
            WaitFor(() => CjState("FJ-J20") == CtrlJobState.Executing && PjState("FJ-P20") == PRJobState.PROCESSING);
            Assert.True(CjCommand("FJ-J20", CrtlJobCMD.CJPause));
            WaitFor(() => CjState("FJ-J20") == CtrlJobState.Paused && PjState("FJ-P20") == PRJobState.PAUSING);
            // The host aborts the process job while its control job is paused. AbortComplete then
            // ends it, and the control job's CEID list must reach 310.
            Assert.True(PjCommand("FJ-P20", "ABORT"));
            WaitFor(() => PjState("FJ-P20") == PRJobState.ABORTING);
            _fa.FAProcessJobs["FJ-P20"].AbortComplete();
            Assert.Equal(new[] { 201, 202, 204, 208, 214, 207 }, Events(mark, "FJ-P20", 207));
            Assert.Equal(new[] { 301, 303, 306, 307, 308, 309, 310 }, Events(mark, "FJ-J20", 310));
        }

        /// <summary>
        /// Ends what the test left: control jobs, process jobs, carriers (removed as the port
        /// reports it, so the port is no longer associated).
        /// </summary>
        public void Dispose()
        {
            // Only IDs still held are ended. Each control job is terminated and removed from its
            // table and its queue. Each process job then goes through its own Terminate,
            // PJTerminate, and removal from PRJobQueue.
            foreach (string cj in _cjs.Where(_fa.FAControlJobs.ContainsKey))
            {
                _fa.FAControlJobs[cj].Terminate();
                _fa.FAControlJobs.Remove(cj);
                _fa.CTRLJOBQUEUE.Remove(cj);
            }
            foreach (string pj in _pjs.Where(_fa.FAProcessJobs.ContainsKey))
            {
                _fa.FAProcessJobs[pj].Terminate();
                _fa.PJTerminate(pj);
                _fa.PRJobQueue.Remove(pj);
            }
            // Each recorded port gets a removal report, once per Carrier call.
            foreach (int port in _ports)
                _fa.Eqp_NoteCarrierRemoved(port, true);
        }

        /// <summary>
        /// The equipment: a carrier arrives on the port and its ID is read; the host verifies the
        /// ID (S3F17 ProceedWithCarrier); the slot map (default all 25 slots occupied) is read and
        /// verified.
        /// </summary>
        private void Carrier(int port, string carrierId, string slotMap = "3333333333333333333333333")
        {
            // Recorded before any step, so Dispose removes the carrier even when a later wait
            // fails.
            _ports.Add(port);
            // The ID is given both with the arrival and by the ID read, after which the carrier
            // waits for the host.
            _fa.Eqp_NoteCarrierArrived(port, carrierId);
            _fa.Eqp_NoteCarrierIdRead(port, carrierId);
            WaitFor(() => _fa.GetCarrier(carrierId)?.CarrierIdStatus == MIDEVO.Framework.FA.Core.E87FA.CarrierIDStatus.ID_WAIT_FOR_HOST);
            // ProceedWithCarrier from the host. Its reply is not checked; the final wait shows the
            // outcome.
            Send(3, 17, b =>
            {
                b.AddList();
                b[0].Add("DATAID", 1u, SECsFormat.UInt4);
                b[0].Add("CARRIERACTION", "ProceedWithCarrier", SECsFormat.ASCII);
                b[0].Add("CARRIERSPEC", carrierId, SECsFormat.ASCII);
                b[0].Add("PTN", (byte)port, SECsFormat.UInt1);
                b[0].AddList();
            });
            // The final wait needs both slot map and ID verified. The map must therefore be one
            // the model verifies without host input, as the default and the port-2 map of the
            // refusal test both are.
            _fa.Eqp_NoteCarrierSlotMapRead(port, slotMap, carrierId);
            WaitFor(() => _fa.GetCarrier(carrierId).SlotMapStatus == FACore.E87FA.SlotMapStatus.SLOT_MAP_VERIFICATION_OK
                && _fa.GetCarrier(carrierId).CarrierIdStatus == MIDEVO.Framework.FA.Core.E87FA.CarrierIDStatus.ID_VERIFICATION_OK);
        }

        private PRJobState PjState(string id)
        {
            return _fa.FAProcessJobs[id].PRJobState;
        }

        private CtrlJobState CjState(string id)
        {
            return _fa.FAControlJobs[id].State;
        }

        /// <summary>
        /// S16F11 for the carrier's slots; the reply S16F12.
        /// </summary>
        private SECsMessage Pj(string id, string carrierId, bool processStart, params int[] slots)
        {
            return Pj(id, carrierId, processStart, Recipe, slots);
        }

        private SECsMessage Pj(string id, string carrierId, bool processStart, string recipe, params int[] slots)
        {
            // Recorded before sending, so even a refused or duplicate ID is covered by Dispose's
            // check.
            _pjs.Add(id);
            var spec = PjSpec(id, carrierId, processStart, slots, recipe);
            // The spec's items are spliced into the S16F11 body after DATAID rather than nested as
            // one list, unlike the specs in S16F15.
            return Send(16, 11, b =>
            {
                b.AddList();
                b[0].Add("DATAID", 1u, SECsFormat.UInt4);
                for (int i = 0; i < spec.Count; i++)
                    b[0].Add(spec[i]);
            });
        }

        /// <summary>
        /// A process job: PRJOBID, MF carrier, the carrier and its slots, the recipe, the start
        /// method, no pause events.
        /// </summary>
        private static SECsDataItem PjSpec(string id, string carrierId, bool processStart, int slot)
        {
            return PjSpec(id, carrierId, processStart, new[] { slot }, Recipe);
        }

        private static SECsDataItem PjSpec(string id, string carrierId, bool processStart, int[] slots, string recipe)
        {
            // The layout is <L PRJOBID MF <L <L CARRIERID <L SLOTID...>>> <L PRRECIPEMETHOD
            // RCPSPEC <L>> PRPROCESSSTART <L>>. The indexes [2] and [3] address the carrier list
            // and the recipe list, and each slot number must fit a byte.
            var spec = new SECsDataItem(SECsFormat.List);
            spec.Add("PRJOBID", id, SECsFormat.ASCII);
            spec.Add("MF", (byte)PRMtlType.carrier, SECsFormat.Byte);
            spec.AddList();
            spec[2].AddList();
            spec[2][0].Add("CARRIERID", carrierId, SECsFormat.ASCII);
            spec[2][0].AddList();
            foreach (int slot in slots)
                spec[2][0][1].Add("SLOTID", (byte)slot, SECsFormat.UInt1);
            spec.AddList();
            spec[3].Add("PRRECIPEMETHOD", (byte)PRRecipeMethod.Recipe_only, SECsFormat.UInt1);
            spec[3].Add("RCPSPEC", recipe, SECsFormat.ASCII);
            spec[3].AddList();
            spec.Add("PRPROCESSSTART", processStart, SECsFormat.Boolean);
            spec.AddList();
            return spec;
        }

        /// <summary>
        /// S14F9 for a control job of the process jobs on the carrier; the reply S14F10.
        /// </summary>
        private SECsMessage Cj(string id, bool startMethod, string carrierId, params string[] pjIds)
        {
            _cjs.Add(id);
            return Send(14, 9, b =>
            {
                // S14F9 has the form <L OBJSPEC "" OBJTYPE "ControlJob" <L attributes>>. The
                // indexes attributes[1] and attributes[2] rely on the attribute order ObjID,
                // CarrierInputSpec, ProcessingCtrlSpec, StartMethod.
                b.AddList();
                b[0].Add("OBJSPEC", "", SECsFormat.ASCII);
                b[0].Add("OBJTYPE", "ControlJob", SECsFormat.ASCII);
                var attributes = new SECsDataItem(SECsFormat.List);
                b[0].Add(attributes);
                Attribute(attributes, "ObjID", new SECsDataItem(SECsFormat.ASCII) { Value = id });
                Attribute(attributes, "CarrierInputSpec", new SECsDataItem(SECsFormat.List));
                attributes[1][1].Add("CARRIERID", carrierId, SECsFormat.ASCII);
                Attribute(attributes, "ProcessingCtrlSpec", new SECsDataItem(SECsFormat.List));
                // Each process job is listed as <L PRJOBID <L>>, with an empty list after the ID.
                foreach (string pj in pjIds)
                {
                    var control = new SECsDataItem(SECsFormat.List);
                    control.Add("PRJOBID", pj, SECsFormat.ASCII);
                    control.AddList();
                    attributes[2][1].Add(control);
                }
                // With StartMethod true the job starts when chosen. With false it stays
                // WaitingForStart until a host or operator start, as the tests show.
                Attribute(attributes, "StartMethod", new SECsDataItem(SECsFormat.Boolean) { Value = startMethod });
            });
        }

        private static void Attribute(SECsDataItem attributes, string name, SECsDataItem value)
        {
            var attribute = new SECsDataItem(SECsFormat.List);
            attribute.Add("ATTRID", name, SECsFormat.ASCII);
            attribute.Add(value);
            attributes.Add(attribute);
        }

        /// <summary>
        /// S16F27 with the change-state action when given; whether S16F28 acknowledges it.
        /// </summary>
        private bool CjCommand(string id, CrtlJobCMD command, int action = -1)
        {
            // The acknowledge flag is read at [0][0][0] of S16F28.
            return Send(16, 27, b => CjCommandBody(b, id, command, action)).DataItem[0][0][0].ToBoolean();
        }

        private static void CjCommandBody(SECsDataItem body, string id, CrtlJobCMD command, int action = -1)
        {
            body.AddList();
            body[0].Add("CTLJOBID", id, SECsFormat.ASCII);
            body[0].Add("CTLJOBCMD", (byte)command, SECsFormat.UInt1);
            body[0].AddList();
            // A negative action, the default, leaves the parameter list empty. Otherwise CPNAME
            // "Action" and its byte value are added directly into that list, for example 1 for the
            // cancel and 0 for the abort in the tests.
            if (action >= 0)
            {
                body[0][2].Add("CPNAME", "Action", SECsFormat.ASCII);
                body[0][2].Add("CPVAL", (byte)action, SECsFormat.UInt1);
            }
        }

        /// <summary>
        /// S16F5; whether S16F6 acknowledges it.
        /// </summary>
        private bool PjCommand(string id, string command)
        {
            // S16F6's acknowledge flag is at [0][1][0].
            return Send(16, 5, b => PjCommandBody(b, id, command)).DataItem[0][1][0].ToBoolean();
        }

        private static void PjCommandBody(SECsDataItem body, string id, string command)
        {
            body.AddList();
            body[0].Add("DATAID", 1u, SECsFormat.UInt4);
            body[0].Add("PRJOBID", id, SECsFormat.ASCII);
            body[0].Add("PRCMDNAME", command, SECsFormat.ASCII);
            body[0].AddList();
        }

        private SECsMessage Dequeue(string id)
        {
            return Send(16, 17, b => { b.AddList(); b[0].Add("PRJOBID", id, SECsFormat.ASCII); });
        }

        private static void GetAttr(SECsDataItem body, string type)
        {
            // OBJSPEC is empty and the three trailing lists are sent empty; with that body the
            // reply lists FJ-J19 among the ControlJob objects.
            body.AddList();
            body[0].Add("OBJSPEC", "", SECsFormat.ASCII);
            body[0].Add("OBJTYPE", type, SECsFormat.ASCII);
            body[0].AddList();
            body[0].AddList();
            body[0].AddList();
        }

        private static bool Ack(SECsMessage reply)
        {
            // Shared by S16F12 and S16F16: the acknowledge flag is the first item of the status
            // list at [0][1].
            return reply.DataItem[0][1][0].ToBoolean();
        }

        /// <summary>
        /// The error codes of an E40 reply.
        /// </summary>
        private static int[] Errors(SECsMessage reply)
        {
            // Each error is a list whose first item is the code; a reply without errors gives an
            // empty array.
            return Items(reply.DataItem[0][1][1]).Select(e => e[0].ToInt()).ToArray();
        }

        private static int[] CjErrors(SECsMessage s14f10)
        {
            return Items(s14f10.DataItem[0][2][1]).Select(e => e[0].ToInt()).ToArray();
        }

        private static IEnumerable<SECsDataItem> Items(SECsDataItem list)
        {
            // Count is read once, when Items is called; children are then yielded by index from 0
            // to Count-1.
            return Enumerable.Range(0, list.Count).Select(i => list[i]);
        }

        private SECsMessage Send(int stream, int function, Action<SECsDataItem> body)
        {
            var primary = new SECsMessage(stream, function, true);
            body(primary.DataItem);
            return _host.HostSend(primary);
        }

        /// <summary>
        /// The CEIDs of the events the equipment reported for the job since mark, once the last
        /// one came.
        /// </summary>
        private int[] Events(int mark, string id, int last)
        {
            // Polls up to 50 times, 100 ms apart, for the last CEID, then returns every CEID for
            // the job in inbox order. If the last never comes, the partial list is returned and
            // the caller's equality check fails showing it.
            for (int i = 0; i < 50 && !Reported(mark, id).Contains(last); i++)
                Thread.Sleep(100);
            return Reported(mark, id);
        }

        private int[] Reported(int mark, string id)
        {
            // A report belongs to the job when its first report's first variable equals the ID, so
            // the job ID must be the first variable of each job event's first report. Reports with
            // an empty report list are skipped.
            return _host.HostInbox().Skip(mark)
                .Where(m => m.Stream == 6 && m.Function == 11 && m.DataItem[0][2].Count > 0 && m.DataItem[0][2][0][1][0].ToString() == id)
                .Select(m => m.DataItem[0]["CEID"].ToInt()).ToArray();
        }

        private static void WaitFor(Func<bool> condition, [CallerLineNumber] int line = 0)
        {
            // About five seconds of polling. The caller's position, filled in through
            // CallerLineNumber, appears in the failure message.
            for (int i = 0; i < 50 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition(), "Not so at line " + line);
        }
    }
}
