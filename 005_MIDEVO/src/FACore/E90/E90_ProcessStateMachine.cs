/*
 * Tracks one substrate's processing state as a table-driven state machine and reports each change
 * to the job controller. Init registers which message moves the machine from NEEDS_PROCESSING or
 * IN_PROCESS to which state, then announces the starting state itself. Callers then drive the
 * machine through CheckToPostMessage, which refuses any message the current state has no
 * transition for. Each enter handler builds a dictionary of substrate ID, new state and previous
 * state, raises a named event through _controller.NotifyEvent and writes an E90 log line. The
 * handlers read the current state as the previous one, so they rely on running while fsm.State
 * still holds the state being left.
 */
using FACore.Fsm;
using FACore.E90FA;
using FACore.Util;
using MIDEVO.Framework.FA.Core.FAControl;

namespace FACore.E90
{
    /// <summary>
    /// PROCESSED, ABORTED, STOPPED, REJECTED, LOST and SKIPPED get no outgoing transitions in Init,
    /// so once one of them is reached, CheckToPostMessage refuses every later message.
    /// </summary>
    public class E90_ProcessStateMachine : Entity, IEntity
    {
        /// <summary>
        /// Receives every event and log line this machine emits; the handlers dereference it
        /// without a check, and FsmEnterNP1 already uses it during Init, so it must be set before
        /// Init runs.
        /// </summary>
        private FAJobController _controller;
        #region Property
        public FASubstrate Substrate { get; private set; }
        /// <summary>
        /// Casts the machine's integer state back to SubstProcState; the enter handlers use this
        /// value as the previous state.
        /// </summary>
        public SubstProcState CurrentSubstrateProcState
        {
            get { return (SubstProcState)fsm.State; }
        }
        #endregion
        private R_TRIG _transitionTrig = new R_TRIG();
        /// <summary>
        /// wafer.SubstrateID is read here, so a null wafer fails at construction; the machine
        /// starts in NEEDS_PROCESSING and is named from the substrate ID, the optional name and
        /// "ProcessState", e.g. "W01" with no name gives "W01ProcessState".
        /// </summary>
        public E90_ProcessStateMachine(FASubstrate wafer, FAJobController controller, string name = "")
        {
            Substrate = wafer;
            _controller = controller;
            fsm = new StateMachine<E90_ProcessStateMachine>(wafer.SubstrateID + name + "ProcessState",
                 (int)SubstProcState.NEEDS_PROCESSING, 100);
        }

        protected override bool Init()
        {
            EnterExitTransition((int)SubstProcState.NEEDS_PROCESSING, null, (int)FSM_MSG.NONE, null);

            //Process State Define ;
            Transition(SubstProcState.NEEDS_PROCESSING, SubstProcMsg.ProcessStart, FsmEnterIP, SubstProcState.IN_PROCESS);
            Transition(SubstProcState.IN_PROCESS, SubstProcMsg.ProcessCompleted, FsmEnterPC, SubstProcState.PROCESSED);
            Transition(SubstProcState.IN_PROCESS, SubstProcMsg.ProcessAborted, FsmEnterPA, SubstProcState.ABORTED);
            Transition(SubstProcState.IN_PROCESS, SubstProcMsg.ProcessStopped, FsmEnterPS, SubstProcState.STOPPED);
            Transition(SubstProcState.IN_PROCESS, SubstProcMsg.ProcessRejected, FsmEnterPRej, SubstProcState.REJECTED);
            Transition(SubstProcState.IN_PROCESS, SubstProcMsg.SubstLost, FsmEnterLost, SubstProcState.LOST);
            Transition(SubstProcState.IN_PROCESS, SubstProcMsg.ProcessSkipped, FsmEnterSkip, SubstProcState.SKIPPED);
            // RequestReProcess is accepted only from IN_PROCESS and returns the substrate to
            // NEEDS_PROCESSING through FsmEnterNP, which raises the #13 event rather than the
            // creation event #10.
            Transition(SubstProcState.IN_PROCESS, SubstProcMsg.RequestReProcess, FsmEnterNP, SubstProcState.NEEDS_PROCESSING);
            // From NEEDS_PROCESSING all six outcomes can be reached without passing through
            // IN_PROCESS; ProcessStart is the only message that leads into IN_PROCESS.
            Transition(SubstProcState.NEEDS_PROCESSING, SubstProcMsg.ProcessCompleted, FsmEnterPC, SubstProcState.PROCESSED);
            Transition(SubstProcState.NEEDS_PROCESSING, SubstProcMsg.ProcessAborted, FsmEnterPA, SubstProcState.ABORTED);
            Transition(SubstProcState.NEEDS_PROCESSING, SubstProcMsg.ProcessStopped, FsmEnterPS, SubstProcState.STOPPED);
            Transition(SubstProcState.NEEDS_PROCESSING, SubstProcMsg.ProcessRejected, FsmEnterPRej, SubstProcState.REJECTED);
            Transition(SubstProcState.NEEDS_PROCESSING, SubstProcMsg.SubstLost, FsmEnterLost, SubstProcState.LOST);
            Transition(SubstProcState.NEEDS_PROCESSING, SubstProcMsg.ProcessSkipped, FsmEnterSkip, SubstProcState.SKIPPED);

            // The machine starts in NEEDS_PROCESSING without taking any registered transition, so
            // the initial state is announced by calling the handler directly, with NO_STATE as the
            // previous state.
            FsmEnterNP1(null);

            Running = true;
            return true;
        }

        private bool FsmEnterNP(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstProcState"] = (int)SubstProcState.NEEDS_PROCESSING;
            // Read before the switch, so after IN_PROCESS receives RequestReProcess, this holds
            // the integer value of IN_PROCESS.
            dicTmp["PrvSubstProcState"] = (int)CurrentSubstrateProcState;

            _controller.NotifyEvent("STS_NEEDS PROCESSING#13", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} process state change from {CurrentSubstrateProcState} to {SubstProcState.NEEDS_PROCESSING}");
            return true;
        }

        private bool FsmEnterSkip(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstProcState"] = (int)SubstProcState.SKIPPED;
            dicTmp["PrvSubstProcState"] = (int)CurrentSubstrateProcState;

            // The event is chosen by the state being left: STS_SKIPPED#12 when leaving IN_PROCESS
            // and STS_SKIPPED#14 when leaving NEEDS_PROCESSING; these are the only two states with
            // a ProcessSkipped transition.
            if (CurrentSubstrateProcState == SubstProcState.IN_PROCESS)
                _controller.NotifyEvent("STS_SKIPPED#12", dicTmp);
            if (CurrentSubstrateProcState == SubstProcState.NEEDS_PROCESSING)
                _controller.NotifyEvent("STS_SKIPPED#14", dicTmp);


            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} process state change from {CurrentSubstrateProcState} to {SubstProcState.SKIPPED}");
            return true;
        }

        private bool FsmEnterLost(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstProcState"] = (int)SubstProcState.LOST;
            dicTmp["PrvSubstProcState"] = (int)CurrentSubstrateProcState;

            // The split matches FsmEnterSkip: STS_LOST#12 when leaving IN_PROCESS and STS_LOST#14
            // when leaving NEEDS_PROCESSING.
            if (CurrentSubstrateProcState == SubstProcState.IN_PROCESS)
                _controller.NotifyEvent("STS_LOST#12", dicTmp);
            if (CurrentSubstrateProcState == SubstProcState.NEEDS_PROCESSING)
                _controller.NotifyEvent("STS_LOST#14", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} process state change from {CurrentSubstrateProcState} to {SubstProcState.LOST}");
            return true;
        }

        /// <summary>
        /// Unlike the skipped and lost handlers, the rejected, stopped, aborted and processed
        /// handlers raise one event name whichever source state they leave; the source state is
        /// carried only in PrvSubstProcState.
        /// </summary>
        private bool FsmEnterPRej(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstProcState"] = (int)SubstProcState.REJECTED;
            dicTmp["PrvSubstProcState"] = (int)CurrentSubstrateProcState;

            _controller.NotifyEvent("STS_REJECTED", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} process state change from {CurrentSubstrateProcState} to {SubstProcState.REJECTED}");
            return true;
        }

        private bool FsmEnterPS(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstProcState"] = (int)SubstProcState.STOPPED;
            dicTmp["PrvSubstProcState"] = (int)CurrentSubstrateProcState;

            _controller.NotifyEvent("STS_STOPPED", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} process state change from {CurrentSubstrateProcState} to {SubstProcState.STOPPED}");
            return true;
        }

        private bool FsmEnterPA(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstProcState"] = (int)SubstProcState.ABORTED;
            dicTmp["PrvSubstProcState"] = (int)CurrentSubstrateProcState;

            _controller.NotifyEvent("STS_ABORTED", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} process state change from {CurrentSubstrateProcState} to {SubstProcState.ABORTED}");
            return true;
        }

        private bool FsmEnterPC(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstProcState"] = (int)SubstProcState.PROCESSED;
            dicTmp["PrvSubstProcState"] = (int)CurrentSubstrateProcState;

            _controller.NotifyEvent("STS_PROCESSED", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} process state change from {CurrentSubstrateProcState} to {SubstProcState.PROCESSED}");
            return true;
        }

        /// <summary>
        /// At creation the previous state is reported as NO_STATE with suffix
        /// 10, unlike the reprocess entry which uses 13.
        /// </summary>
        private bool FsmEnterNP1(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstProcState"] = (int)SubstProcState.NEEDS_PROCESSING;
            dicTmp["PrvSubstProcState"] = (int)SubstProcState.NO_STATE;

            _controller.NotifyEvent("STS_NEEDS PROCESSING#10", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} process state change from None to {SubstProcState.NEEDS_PROCESSING}");
            return true;
        }

        private bool FsmEnterIP(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstProcState"] = (int)SubstProcState.IN_PROCESS;
            dicTmp["PrvSubstProcState"] = (int)CurrentSubstrateProcState;

            // Reached only from NEEDS_PROCESSING through ProcessStart, so PrvSubstProcState here
            // holds NEEDS_PROCESSING.
            _controller.NotifyEvent("STS_IN PROCESS", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} process state change from {CurrentSubstrateProcState} to {SubstProcState.IN_PROCESS}");
            return true;
        }


        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = null;

            return false;
        }

        /// <summary>
        /// Returns false without posting when the current state has no registered transition for
        /// msg, e.g. ProcessStart while IN_PROCESS; true means only that msg and args were handed
        /// to fsm.PostMsg.
        /// </summary>
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            if (!fsm.FindTransition(fsm.State, msg))
            {
                return false;
            }

            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;
        }

    }
}
