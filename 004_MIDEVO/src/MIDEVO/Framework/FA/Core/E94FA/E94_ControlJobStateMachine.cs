/*
 * Tracks one control job's lifecycle as a state machine and reports each state change to the host
 * as an event plus an info log. E94ControlJob builds it in InitSM and drives it with ControlJobMsg
 * values sent through CheckToPostMessage, which posts a message only if the current state has a
 * transition for it. Init registers the transition table: QUEUED to SELECTED, then
 * WAITING_FOR_START or EXECUTING, EXECUTING to and from PAUSED, then COMPLETED and finally NONE.
 * Most handlers build the same parameter dictionary with the job ID, the new state and the state
 * being left, and pick their event from the state being left.
 */
using Torrozo.Core.RT.Fsm;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.FA.Core.FAControl;
using CJO = MIDEVO.Framework.FA.Core.E94FA.E94ControlJob;
using FACore = MIDEVO.Framework.FA.Core;

namespace MIDEVO.Framework.FA.Core.E94FA

{
    public class E94_ControlJobStateMachine: Entity,IEntity
    {
        /// <summary>
        /// Message codes are cast to int for the fsm. Selected_WFS and Selected_Executing are not
        /// host requests: FsmExitSELECTED or E94ControlJob.MaterialReadyForProcessing posts them,
        /// depending on StartMethod.
        /// </summary>
        public enum ControlJobMsg
        {
            CancelJobRequest,
            AbortJobRequest,
            StopJobRequest,
            ProcessResourceReady,
            DeselectedRequest,
            MaterialArrived,
            Selected_WFS,
            Selected_Executing,
            StartJobRequest,
            PauseJobRequest,
            ResumeJobRequest,
            ProcessCompleted,
            MaterialRemoved
        }

        /// <summary>
        /// Passed in Init as the exit message for QUEUED, together with a null exit handler. It
        /// matches no ControlJobMsg value.
        /// </summary>
        private const int NoExitMessage = 0x0FFFFFF1;


        private CJO _ctrljob;
        /// <summary>
        /// Set on the first entry into QUEUED and on a deselect, so CJ_CREATED is sent at most once
        /// per job.
        /// </summary>
        private bool _createdReported;
        public string Name;

        /// <summary>
        /// The cast back to ControlJobState works because every state given to the fsm comes from
        /// that enum.
        /// </summary>
        public ControlJobState CJState
        {
            get
            {
                return (ControlJobState)this.fsm.State;
            }
        }
           
        R_TRIG _transitionTrig = new R_TRIG();

        /// <summary>
        /// The job's ObjtID must be set before this runs, because both Name and the fsm name are
        /// taken from it here. The fsm starts in QUEUED.
        /// </summary>
        public E94_ControlJobStateMachine(CJO cj)
        {
            _ctrljob = cj;
            Name = cj.ObjtID;
            fsm = new StateMachine<E94_ControlJobStateMachine>(cj.ObjtID + "ControJobState", (int)ControlJobState.QUEUED, 500);
        }     

        /// <summary>
        /// Each Transition call gives the from state, the message, the handler and the to state.
        /// Stop and abort lead to COMPLETED from SELECTED, WAITING_FOR_START, EXECUTING or PAUSED,
        /// but end a QUEUED job directly in NONE. A pair that is not listed, such as
        /// PauseJobRequest while SELECTED, makes CheckToPostMessage return false. Running is set
        /// only after the table is complete.
        /// </summary>
        protected override bool Init()
        {
            EnterExitTransition((int)ControlJobState.QUEUED, FsmEnterQueued, NoExitMessage, null);
            Transition(ControlJobState.QUEUED, ControlJobMsg.CancelJobRequest, FsmEnterExtinct, ControlJobState.NONE);
            Transition(ControlJobState.QUEUED, ControlJobMsg.AbortJobRequest, FsmEnterExtinct, ControlJobState.NONE);
            Transition(ControlJobState.QUEUED, ControlJobMsg.StopJobRequest, FsmEnterExtinct, ControlJobState.NONE);
            Transition(ControlJobState.QUEUED, ControlJobMsg.ProcessResourceReady, FsmEnterSelected, ControlJobState.SELECTED);
            Transition(ControlJobState.SELECTED, ControlJobMsg.DeselectedRequest, FsmEnterQueued, ControlJobState.QUEUED);
            // MaterialArrived keeps the job in SELECTED, and its handler then posts the next
            // message.
            Transition(ControlJobState.SELECTED, ControlJobMsg.MaterialArrived, FsmExitSELECTED, ControlJobState.SELECTED);
            Transition(ControlJobState.SELECTED, ControlJobMsg.Selected_WFS, FsmEnterWFS, ControlJobState.WAITING_FOR_START);
            Transition(ControlJobState.SELECTED, ControlJobMsg.Selected_Executing, FsmEnterExecuting, ControlJobState.EXECUTING);
            Transition(ControlJobState.WAITING_FOR_START, ControlJobMsg.StartJobRequest, FsmEnterExecuting, ControlJobState.EXECUTING);
            Transition(ControlJobState.EXECUTING, ControlJobMsg.PauseJobRequest, FsmEnterPaused, ControlJobState.PAUSED);
            Transition(ControlJobState.PAUSED, ControlJobMsg.ResumeJobRequest, FsmEnterExecuting, ControlJobState.EXECUTING);
            Transition(ControlJobState.EXECUTING, ControlJobMsg.ProcessCompleted, FsmEnterCompleted, ControlJobState.COMPLETED);
            Transition(ControlJobState.EXECUTING, ControlJobMsg.StopJobRequest, FsmEnterCompletedByStop, ControlJobState.COMPLETED);
            Transition(ControlJobState.EXECUTING, ControlJobMsg.AbortJobRequest, FsmEnterCompletedByAbort, ControlJobState.COMPLETED);
            Transition(ControlJobState.SELECTED, ControlJobMsg.StopJobRequest, FsmEnterCompletedByStop, ControlJobState.COMPLETED);
            Transition(ControlJobState.SELECTED, ControlJobMsg.AbortJobRequest, FsmEnterCompletedByAbort, ControlJobState.COMPLETED);
            Transition(ControlJobState.WAITING_FOR_START, ControlJobMsg.StopJobRequest, FsmEnterCompletedByStop, ControlJobState.COMPLETED);
            Transition(ControlJobState.WAITING_FOR_START, ControlJobMsg.AbortJobRequest, FsmEnterCompletedByAbort, ControlJobState.COMPLETED);
            Transition(ControlJobState.PAUSED, ControlJobMsg.StopJobRequest, FsmEnterCompletedByStop, ControlJobState.COMPLETED);
            Transition(ControlJobState.PAUSED, ControlJobMsg.AbortJobRequest, FsmEnterCompletedByAbort, ControlJobState.COMPLETED);
            Transition(ControlJobState.COMPLETED, ControlJobMsg.MaterialRemoved, FsmEnterExtinct, ControlJobState.NONE);

            Running = true;
            return true;
        }

        private bool FsmEnterQueued(object[] args)
        {
            SerializableDictionary<string, object> param = new SerializableDictionary<string, object>();
            param["CJID"] = _ctrljob.ObjtID;
            param["CJState"] = (int)ControlJobState.QUEUED;
            // Per the deselect logic below, fsm.State still holds the state being left while a
            // handler runs, so PrvCJState records the source state.
            param["PrvCJState"] = this.fsm.State;


            // Coming back from SELECTED means a deselect. Otherwise the created event is sent
            // only once, on the first entry after the job is created.
            if (CJState == ControlJobState.SELECTED)
            {
                // Also set here, so no later entry into QUEUED reports CJ_CREATED after a
                // deselect.
                _createdReported = true;
                Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_DESELECT, param);
                Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Deselect");
            }
            else if (!_createdReported)
            {
                _createdReported = true;
                Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_CREATED, param);
                Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Created");
            }

            return true;
        }

        /// <summary>
        /// Shared by cancel, abort and stop from QUEUED and by MaterialRemoved from COMPLETED. The
        /// state being left picks the event, so aborting or stopping a queued job is reported as
        /// CJ_CANCELED, and removal after completion as CJ_DELETED.
        /// </summary>
        private bool FsmEnterExtinct(object[] args)
        {
            SerializableDictionary<string, object> param = new SerializableDictionary<string, object>();
            param["CJID"] = _ctrljob.ObjtID;
            param["CJState"] = (int)ControlJobState.NONE;
            param["PrvCJState"] = this.fsm.State;

            if (CJState == ControlJobState.QUEUED)
            {
                Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_CANCELED, param);
                Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Canceled");
            }

            if (CJState == ControlJobState.COMPLETED)
            {
                Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_DELETED, param);
                Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Deleted");
            }

            return true;
        }

        /// <summary>
        /// Reached only from QUEUED through ProcessResourceReady.
        /// </summary>
        private bool FsmEnterSelected(object[] args)
        {
            SerializableDictionary<string, object> param = new SerializableDictionary<string, object>();
            param["CJID"] = _ctrljob.ObjtID;
            param["CJState"] = (int)ControlJobState.SELECTED;
            param["PrvCJState"] = this.fsm.State;

            Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_SELECTED, param);
            Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Selected");
            return true;
        }


        /// <summary>
        /// Sends no event of its own and makes the same choice as MaterialReadyForProcessing. With
        /// StartMethod true it posts Selected_Executing, which leads to EXECUTING with
        /// CJ_EXECUTING_5. With false it posts Selected_WFS, which leads to WAITING_FOR_START. The
        /// message goes through CheckToPostMessage, so it is dropped if the current state has no
        /// matching transition.
        /// </summary>
        private bool FsmExitSELECTED(object[] args)
        {
            if (_ctrljob.StartMethod)
                CheckToPostMessage((int)ControlJobMsg.Selected_Executing);
            else
                CheckToPostMessage((int)ControlJobMsg.Selected_WFS);
            return true;
        }

        /// <summary>
        /// Reached only from SELECTED through Selected_WFS. The job stays here until
        /// StartJobRequest, stop or abort arrives.
        /// </summary>
        private bool FsmEnterWFS(object[] args)
        {
            SerializableDictionary<string, object> param = new SerializableDictionary<string, object>();
            param["CJID"] = _ctrljob.ObjtID;
            param["CJState"] = (int)ControlJobState.WAITING_FOR_START;
            param["PrvCJState"] = this.fsm.State;

            Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_WAITINGFORSTART, param);
            Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Waiting For Start");
            return true;
        }

        /// <summary>
        /// Used by exactly three transitions, and the state being left picks one event. SELECTED
        /// gives CJ_EXECUTING_5, WAITING_FOR_START gives CJ_EXECUTING_7, and PAUSED, after
        /// ResumeJobRequest, gives CJ_RESUMED.
        /// </summary>
        private bool FsmEnterExecuting(object[] args)
        {
            SerializableDictionary<string, object> param = new SerializableDictionary<string, object>();
            param["CJID"] = _ctrljob.ObjtID;
            param["CJState"] = (int)ControlJobState.EXECUTING;
            param["PrvCJState"] = this.fsm.State;


            if (CJState == ControlJobState.SELECTED)
            {
                Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_EXECUTING_5, param);
                Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Executing");
            }

            if (CJState == ControlJobState.WAITING_FOR_START)
            {
                Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_EXECUTING_7, param);
                Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Executing");
            }

            if (CJState == ControlJobState.PAUSED)
            {
                Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_RESUMED, param);
                Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Resumed");
            }

            return true;
        }

        /// <summary>
        /// Reached only from EXECUTING through PauseJobRequest.
        /// </summary>
        private bool FsmEnterPaused(object[] args)
        {
            SerializableDictionary<string, object> param = new SerializableDictionary<string, object>();
            param["CJID"] = _ctrljob.ObjtID;
            param["CJState"] = (int)ControlJobState.PAUSED;
            param["PrvCJState"] = this.fsm.State;

            Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_PAUSED, param);
            Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Paused");
            return true;
        }

        /// <summary>
        /// This handler and the two after it all report CJState as COMPLETED and differ only in the
        /// event. ProcessCompleted sends CJ_COMPLETED, a stop sends CJ_STOPPED and an abort sends
        /// CJ_ABORTED. Leaving COMPLETED then needs MaterialRemoved.
        /// </summary>
        private bool FsmEnterCompleted(object[] args)
        {
            SerializableDictionary<string, object> param = new SerializableDictionary<string, object>();
            param["CJID"] = _ctrljob.ObjtID;
            param["CJState"] = (int)ControlJobState.COMPLETED;
            param["PrvCJState"] = this.fsm.State;

            Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_COMPLETED, param);
            Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Completed");
            return true;
        }

        /// <summary>
        /// Handles StopJobRequest from SELECTED, WAITING_FOR_START, EXECUTING or PAUSED. PrvCJState
        /// tells these sources apart.
        /// </summary>
        private bool FsmEnterCompletedByStop(object[] args)
        {
            SerializableDictionary<string, object> param = new SerializableDictionary<string, object>();
            param["CJID"] = _ctrljob.ObjtID;
            param["CJState"] = (int)ControlJobState.COMPLETED;
            param["PrvCJState"] = this.fsm.State;

            Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_STOPPED, param);
            Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Stopped");
            return true;
        }

        /// <summary>
        /// Handles AbortJobRequest from the same four states as a stop. A QUEUED job goes to
        /// FsmEnterExtinct instead.
        /// </summary>
        private bool FsmEnterCompletedByAbort(object[] args)
        {
            SerializableDictionary<string, object> param = new SerializableDictionary<string, object>();
            param["CJID"] = _ctrljob.ObjtID;
            param["CJState"] = (int)ControlJobState.COMPLETED;
            param["PrvCJState"] = this.fsm.State;

            Torrozo.Core.RT.Event.EV.Notify(FACore.CEIDName.CJ_ABORTED, param);
            Torrozo.Core.RT.Event.EV.PostInfoLog("System", "ControlJob: " + this._ctrljob.ObjtID + " Aborted");
            return true;
        }

        private bool FsmEnterNone(object[] args)
        {
            return true;
        }


        /// <summary>
        /// Delegates to the fsm's CheckExecuted for the given message code.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        /// <summary>
        /// Returns false and posts nothing when the current state has no transition for msg, for
        /// example CJStart on a QUEUED job. E94ControlJob's request methods return this result
        /// unchanged. The check uses the state at call time, so true means only that the message
        /// was posted. args are passed to the fsm as given.
        /// </summary>
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            if (this.fsm.FindTransition(this.fsm.State, msg))
            {
                // Reset on every accepted message, before it is posted.
                _transitionTrig.RST = true;
                fsm.PostMsg(msg, args);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
