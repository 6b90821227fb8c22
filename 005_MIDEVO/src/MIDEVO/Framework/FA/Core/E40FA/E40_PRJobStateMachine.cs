/*
 * Runs one process job as a state machine. Init wires each job message to the state it may arrive
 * in, the entry handler to run and the state to move to. Most entry handlers send the controller a
 * state-change event carrying the job id, materials, recipe and recipe variables, log the change,
 * and then act on the job, the controller's PRJobQueue or the owning control job. Outside callers
 * feed messages through CheckToPostMessage, which drops any the current state cannot take, or
 * through PostMessage. The PROCESS_COMPLETE, ABORTED and STOPPED handlers post JobTerminate
 * themselves, so those states end in NO_STATE.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FACore.Fsm;
using FACore.Util;
using FACore;
using System.Diagnostics;
using Torrozo.Core.RT.Log;
using FabConnect.SecsGemInterface.Common;

namespace MIDEVO.Framework.FA.Core.E40FA
{
    /// <summary>
    /// One instance per process job: it holds that job, the controller it reports to, and the fsm
    /// that the Entity base uses to run the transitions set up in Init.
    /// </summary>
    public class E40_PRJobStateMachine : Entity
    {
        /// <summary>
        /// Cast to int and passed to the fsm as message ids; each value only has an effect in the
        /// states where Init registers a transition for it.
        /// </summary>
        public enum ProcessJobMsg
        {
            ProcessResourceAllocated,
            Setup_WFStart,
            Setup_Processing,
            JobStartRequest,
            ProcessComplete,
            MaterialRemoved,
            PauseJobRequest,
            JobPaused,
            ResumeJob,
            CancelJobRequest,
            StopJobRequest,
            AbortJobRequest,
            JobAborted,
            JobStopped,
            JobTerminate,
        }

        /// <summary>
        /// Casts the fsm's integer state back to PRJobState; the entry handlers read it to pick an
        /// event by the state they are leaving.
        /// </summary>
        public PRJobState CurrentPjState
        {
            get { return (PRJobState)fsm.State; }
        }
        /// <summary>
        /// Touched only in CheckToPostMessage, which sets RST before each message it accepts.
        /// </summary>
        private R_TRIG _transitionTrig = new R_TRIG();
        private E40ProcessJob _processjob;

        public string Name; // for pjID

        private MIDEVO.Framework.FA.Core.FAControl.FAJobController _controller;
 
        /// <summary>
        /// The job's objID serves as Name and as the prefix of the fsm's name; the machine starts
        /// in QUEUED.
        /// </summary>
        public E40_PRJobStateMachine(E40ProcessJob pj, MIDEVO.Framework.FA.Core.FAControl.FAJobController controller)
        {
            Name = pj.objID;
            _processjob = pj;
            _controller = controller;
            fsm = new StateMachine<E40_PRJobStateMachine>(pj.objID + "PRJobState", (int)PRJobState.QUEUED, 50);
        }

        protected override bool Init()
        {
            // QUEUED is the only state given an entry action this way; the other states get their
            // entry work from the handler on each transition into them.
            EnterExitTransition((int)PRJobState.QUEUED, FsmEnterPOOLED, (int)FSM_MSG.NONE, null);

            // Timer ticks in QUEUED do nothing. The job stays queued until
            // ProcessResourceAllocated, or until an abort, stop or cancel removes it outright.
            Transition<PRJobState, FSM_MSG>(PRJobState.QUEUED, FSM_MSG.TIMER, FsmMonitorPOOLED, PRJobState.QUEUED);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.QUEUED, ProcessJobMsg.ProcessResourceAllocated, FsmEnterSettingUp, PRJobState.SETTING_UP);

            // Timer ticks while SETTING_UP move the job on once set up: to PROCESSING with
            // PRProcessStart, else to WAITING_FOR_START.
            Transition<PRJobState, FSM_MSG>(PRJobState.SETTING_UP, FSM_MSG.TIMER, FsmMonitorSettingUp, PRJobState.SETTING_UP);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.SETTING_UP, ProcessJobMsg.Setup_WFStart, FsmEnterWFS, PRJobState.WAITING_FOR_START);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.SETTING_UP, ProcessJobMsg.Setup_Processing, FsmEnterProcessing, PRJobState.PROCESSING);
            // PROCESSING can be entered from SETTING_UP, WAITING_FOR_START, PAUSING and PAUSED;
            // FsmEnterProcessing picks its event from which of these it left.
            Transition<PRJobState, ProcessJobMsg>(PRJobState.WAITING_FOR_START, ProcessJobMsg.JobStartRequest, FsmEnterProcessing, PRJobState.PROCESSING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PROCESSING, ProcessJobMsg.ProcessComplete, FsmEnterProcessComplete, PRJobState.PROCESS_COMPLETE);
            // Material removal from any of the three end states ends the job at once, the same as
            // the JobTerminate those states post to themselves.
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PROCESS_COMPLETE, ProcessJobMsg.MaterialRemoved, FsmEnterExtinct, PRJobState.NO_STATE);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.ABORTED, ProcessJobMsg.MaterialRemoved, FsmEnterExtinct, PRJobState.NO_STATE);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.STOPPED, ProcessJobMsg.MaterialRemoved, FsmEnterExtinct, PRJobState.NO_STATE);

            // Pause is accepted only from SETTING_UP, WAITING_FOR_START and PROCESSING; a
            // PauseJobRequest in any other state finds no transition.
            Transition<PRJobState, ProcessJobMsg>(PRJobState.SETTING_UP, ProcessJobMsg.PauseJobRequest, FsmEnterPausing, PRJobState.PAUSING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.WAITING_FOR_START, ProcessJobMsg.PauseJobRequest, FsmEnterPausing, PRJobState.PAUSING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PROCESSING, ProcessJobMsg.PauseJobRequest, FsmEnterPausing, PRJobState.PAUSING);

            Transition<PRJobState, ProcessJobMsg>(PRJobState.PAUSING, ProcessJobMsg.JobPaused, FsmEnterPaused, PRJobState.PAUSED);
            // Resume is allowed both before the pause has finished (PAUSING) and after it
            // (PAUSED).
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PAUSING, ProcessJobMsg.ResumeJob, FsmEnterProcessing, PRJobState.PROCESSING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PAUSED, ProcessJobMsg.ResumeJob, FsmEnterProcessing, PRJobState.PROCESSING);

            // Stop is accepted from every active state after QUEUED. STOPPING has no timer
            // transition, so it waits for JobStopped or an abort.
            Transition<PRJobState, ProcessJobMsg>(PRJobState.SETTING_UP, ProcessJobMsg.StopJobRequest, FsmEnterStopping, PRJobState.STOPPING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.WAITING_FOR_START, ProcessJobMsg.StopJobRequest, FsmEnterStopping, PRJobState.STOPPING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PROCESSING, ProcessJobMsg.StopJobRequest, FsmEnterStopping, PRJobState.STOPPING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PAUSED, ProcessJobMsg.StopJobRequest, FsmEnterStopping, PRJobState.STOPPING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PAUSING, ProcessJobMsg.StopJobRequest, FsmEnterStopping, PRJobState.STOPPING);

            // Abort is accepted from every active state, STOPPING included, so an abort can
            // override a stop already under way.
            Transition<PRJobState, ProcessJobMsg>(PRJobState.SETTING_UP, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, PRJobState.ABORTING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.WAITING_FOR_START, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, PRJobState.ABORTING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PROCESSING, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, PRJobState.ABORTING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PAUSED, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, PRJobState.ABORTING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PAUSING, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, PRJobState.ABORTING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.STOPPING, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, PRJobState.ABORTING);


            // Timer ticks in ABORTING do nothing; only JobAborted moves the job on to ABORTED.
            Transition<PRJobState, FSM_MSG>(PRJobState.ABORTING, FSM_MSG.TIMER, FsmMonitorAborting, PRJobState.ABORTING);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.ABORTING, ProcessJobMsg.JobAborted, FsmEnterAborted, PRJobState.ABORTED);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.STOPPING, ProcessJobMsg.JobStopped, FsmEnterStopped, PRJobState.STOPPED);

            // PROCESSING can go straight to STOPPED on JobStopped, skipping STOPPING and its
            // stopping event.
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PROCESSING, ProcessJobMsg.JobStopped, FsmEnterStopped, PRJobState.STOPPED);

            // In QUEUED, abort, stop and cancel skip the active states and go straight to
            // NO_STATE; FsmEnterExtinct also takes the id off PRJobQueue.
            Transition<PRJobState, ProcessJobMsg>(PRJobState.QUEUED, ProcessJobMsg.AbortJobRequest, FsmEnterExtinct, PRJobState.NO_STATE);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.QUEUED, ProcessJobMsg.StopJobRequest, FsmEnterExtinct, PRJobState.NO_STATE);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.QUEUED, ProcessJobMsg.CancelJobRequest, FsmEnterExtinct, PRJobState.NO_STATE);

            // The end states post JobTerminate to themselves on entry, so these three transitions
            // carry them on to NO_STATE without outside help.
            Transition<PRJobState, ProcessJobMsg>(PRJobState.PROCESS_COMPLETE, ProcessJobMsg.JobTerminate, FsmEnterExtinct, PRJobState.NO_STATE);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.ABORTED, ProcessJobMsg.JobTerminate, FsmEnterExtinct, PRJobState.NO_STATE);
            Transition<PRJobState, ProcessJobMsg>(PRJobState.STOPPED, ProcessJobMsg.JobTerminate, FsmEnterExtinct, PRJobState.NO_STATE);

            // Running is set only after every transition is registered.
            Running = true;
            return true;
        }

        #region State Entry and Monitor

        /// <summary>
        /// Entry action for QUEUED. It sends PJ_CREATED, logs the change and puts the job id at the
        /// tail of the controller's PRJobQueue.
        /// </summary>
        private bool FsmEnterPOOLED(object[] args)
        {
            // send PJ_CREATED
            // pj_created (1, pjid, pjstate:0[p], prev:13[pj_created], rcpid, prid, prvariname, prvarivalue, info)
            SerializableDictionary<string, object> dictargs = new SerializableDictionary<string, object>();
            dictargs["PRJobID"] = _processjob.objID;
            // PrvPRJobState is fixed to NO_STATE here; later handlers take it from fsm.State.
            dictargs["PRJobState"] = (int)PRJobState.QUEUED;
            dictargs["PrvPRJobState"] = (int)PRJobState.NO_STATE;
            dictargs["PRMtlNameList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecID"] = _processjob.RecID;
            dictargs["RecipeID"] = _processjob.RecID;
            dictargs["ProcessCarrierIDList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecVariableList"] = ConvertToSecsDataItem(_processjob.RecVariableList);
            _controller.NotifyEvent(CEIDName.PJ_CREATED, dictargs);

            _controller.InformPostEvent("E40", "Process Job:" + _processjob.objID + " state change from "
                + String.Format("{0} to {1}.", (PRJobState)fsm.State, PRJobState.QUEUED));

            // The id is removed before it is added again, so entering QUEUED a second time does
            // not leave a second copy from this handler.
            if (_controller.PRJobQueue.Contains(_processjob.objID))
                _controller.PRJobQueue.Remove(_processjob.objID);
            _controller.PRJobQueue.AddLast(_processjob.objID);

            _controller.InformPRJobStateChange(_processjob, PRJobState.QUEUED);
            return true;
        }

        private bool FsmMonitorPOOLED(object[] args)
        {
            return true;
        }

        /// <summary>
        /// Runs on ProcessResourceAllocated, which is only accepted from QUEUED, so PrvPRJobState
        /// here is always QUEUED.
        /// </summary>
        private bool FsmEnterSettingUp(object[] args)
        {
            SerializableDictionary<string, object> dictargs = new SerializableDictionary<string, object>();
            dictargs["PRJobID"] = _processjob.objID;
            dictargs["PRJobState"] = (int)PRJobState.SETTING_UP;
            dictargs["PrvPRJobState"] = fsm.State;
            dictargs["PRMtlNameList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecID"] = _processjob.RecID;
            dictargs["RecipeID"] = _processjob.RecID;
            dictargs["ProcessCarrierIDList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecVariableList"] = ConvertToSecsDataItem(_processjob.RecVariableList);
            _controller.NotifyEvent(CEIDName.PJ_SETTINGUP, dictargs);

            _controller.InformPostEvent("E40", "Process Job:" + _processjob.objID + " state change from "
                + String.Format("{0} to {1}.", (PRJobState)fsm.State, PRJobState.SETTING_UP));

            // Pre-conditioning starts before the id leaves PRJobQueue and before the control job
            // is told it is executing.
            _processjob.PerformPreConditioning();
            // Leaving QUEUED ends the job's place in the queue; this and FsmEnterExtinct are the
            // only places the id is removed.
            if (_controller.PRJobQueue.Contains(_processjob.objID))
                _controller.PRJobQueue.Remove(_processjob.objID);

            // The control job is told only if the controller knows it by the job's ControlJobID.
            if (_controller.FAControlJobs.ContainsKey(_processjob.ControlJobID))
                    _controller.FAControlJobs[_processjob.ControlJobID].CJExcuting();
            return true;
        }

        /// <summary>
        /// The job is polled on every timer tick in SETTING_UP; the state is left only when
        /// Setup_WFStart or Setup_Processing arrives, or a pause, stop or abort.
        /// </summary>
        private bool FsmMonitorSettingUp(object[] args)
        {
            _processjob.MaterialReadyForProcessing();
            return true;
        }

        /// <summary>
        /// Entered only from SETTING_UP through Setup_WFStart. It sends PJ_WAITINGFORSTART; the job
        /// then waits for JobStartRequest.
        /// </summary>
        private bool FsmEnterWFS(object[] args)
        {
            SerializableDictionary<string, object> dictargs = new SerializableDictionary<string, object>();
            dictargs["PRJobID"] = _processjob.objID;
            dictargs["PRJobState"] = (int)PRJobState.WAITING_FOR_START;
            dictargs["PrvPRJobState"] = fsm.State;
            dictargs["PRMtlNameList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecID"] = _processjob.RecID;
            dictargs["RecipeID"] = _processjob.RecID;
            dictargs["ProcessCarrierIDList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecVariableList"] = ConvertToSecsDataItem(_processjob.RecVariableList);
            _controller.NotifyEvent(CEIDName.PJ_WAITINGFORSTART, dictargs);

            _controller.InformPostEvent("E40", "Process Job:" + _processjob.objID + " state change from "
                                               + String.Format("{0} to {1}.", (PRJobState)fsm.State, PRJobState.WAITING_FOR_START));
            return true;
        }

        /// <summary>
        /// Entry handler for PROCESSING, shared by first start, start after waiting, and resume. It
        /// builds the usual payload, sends one event chosen by origin, logs the change, and tells
        /// the job processing has started.
        /// </summary>
        private bool FsmEnterProcessing(object[] args)
        {
            SerializableDictionary<string, object> dictargs = new SerializableDictionary<string, object>();
            dictargs["PRJobID"] = _processjob.objID;
            dictargs["PRJobState"] = (int)PRJobState.PROCESSING;
            dictargs["PrvPRJobState"] = fsm.State;
            dictargs["PRMtlNameList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecID"] = _processjob.RecID;
            dictargs["RecipeID"] = _processjob.RecID;
            dictargs["ProcessCarrierIDList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecVariableList"] = ConvertToSecsDataItem(_processjob.RecVariableList);

            // During an entry handler fsm.State still holds the state being left, so the event is
            // chosen by origin: SETTING_UP, WAITING_FOR_START and PAUSED or PAUSING each get their
            // own event.
            if (CurrentPjState == PRJobState.SETTING_UP)
                _controller.NotifyEvent(CEIDName.PJ_PROCESSING_4, dictargs);
            // The three checks cover the four possible origins, so each entry sends exactly one
            // event. For example, ResumeJob in PAUSED gives PJ_RESUMED with PrvPRJobState set to
            // PAUSED.
            if (CurrentPjState == PRJobState.WAITING_FOR_START)
                _controller.NotifyEvent(CEIDName.PJ_PROCESSING_5, dictargs);
            if (CurrentPjState == PRJobState.PAUSED || CurrentPjState == PRJobState.PAUSING)
                _controller.NotifyEvent(CEIDName.PJ_RESUMED, dictargs);


            _controller.InformPostEvent("E40", "Process Job:" + _processjob.objID + " state change from "
                                               + String.Format("{0} to {1}.", (PRJobState)fsm.State, PRJobState.PROCESSING));
            // InformProcessStart is called on every entry into PROCESSING, resumes included, not
            // only on the first start.
            _processjob.InformProcessStart();
            return true;
        }

        /// <summary>
        /// Entered from PROCESSING on ProcessComplete. It sends PJ_PRCOMPLETED, runs
        /// post-conditioning, and then queues the step to NO_STATE.
        /// </summary>
        private bool FsmEnterProcessComplete(object[] args)
        {
            SerializableDictionary<string, object> dictargs = new SerializableDictionary<string, object>();
            dictargs["PRJobID"] = _processjob.objID;
            dictargs["PRJobState"] = (int)PRJobState.PROCESS_COMPLETE;
            dictargs["PrvPRJobState"] = fsm.State;
            dictargs["PRMtlNameList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecID"] = _processjob.RecID;
            dictargs["RecipeID"] = _processjob.RecID;
            dictargs["ProcessCarrierIDList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecVariableList"] = ConvertToSecsDataItem(_processjob.RecVariableList);
            _controller.NotifyEvent(CEIDName.PJ_PRCOMPLETED, dictargs);

            _controller.InformPostEvent("E40", "Process Job:" + _processjob.objID + " state change from "
                                               + String.Format("{0} to {1}.", (PRJobState)fsm.State, PRJobState.PROCESS_COMPLETE));
            _processjob.PerformPostConditioning();
            // PostMessage always returns true, so this handler always succeeds. The JobTerminate
            // it posts takes PROCESS_COMPLETE to NO_STATE through FsmEnterExtinct.
            return PostMessage((int)(ProcessJobMsg.JobTerminate));
        }

        /// <summary>
        /// Shared entry handler for NO_STATE, reached from QUEUED (abort, stop, cancel) and from
        /// the three end states (MaterialRemoved or JobTerminate). It sends PJ_COMPLETED with the
        /// left state as PrvPRJobState, asks the control job to try to complete, and drops the id
        /// from PRJobQueue.
        /// </summary>
        private bool FsmEnterExtinct(object[] args)
        {
            SerializableDictionary<string, object> dictargs = new SerializableDictionary<string, object>();
            dictargs["PRJobID"] = _processjob.objID;
            dictargs["PRJobState"] = 0;
            dictargs["PrvPRJobState"] = fsm.State;
            dictargs["PRMtlNameList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecID"] = _processjob.RecID;
            dictargs["RecipeID"] = _processjob.RecID;
            dictargs["ProcessCarrierIDList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecVariableList"] = ConvertToSecsDataItem(_processjob.RecVariableList);
            _controller.NotifyEvent(CEIDName.PJ_COMPLETED, dictargs);

            _controller.InformPostEvent("E40", "Process Job:" + _processjob.objID + " state change from "
                                               + String.Format("{0} to {1}.", (PRJobState)fsm.State, PRJobState.NO_STATE));
            // ControlJobID is checked for null here before the dictionary lookup. The control job
            // is passed this job's id so it can judge its own completion.
            if (_processjob.ControlJobID != null && _controller.FAControlJobs.ContainsKey(_processjob.ControlJobID))
            {
                _controller.FAControlJobs[_processjob.ControlJobID]._TryCJComplete(_processjob.objID);
            }
            // Needed when the job dies in QUEUED; after SETTING_UP the id is already gone, and
            // Contains makes the removal a no-op.
            if (_controller.PRJobQueue.Contains(_processjob.objID))
                _controller.PRJobQueue.Remove(_processjob.objID);
            return true;
        }

        /// <summary>
        /// Entered from SETTING_UP, WAITING_FOR_START or PROCESSING. It sends PJ_PAUSING; the job
        /// stays in PAUSING until JobPaused, ResumeJob, a stop or an abort arrives.
        /// </summary>
        private bool FsmEnterPausing(object[] args)
        {
            SerializableDictionary<string, object> dictargs = new SerializableDictionary<string, object>();
            dictargs["PRJobID"] = _processjob.objID;
            dictargs["PRJobState"] = (int)PRJobState.PAUSING;
            dictargs["PrvPRJobState"] = fsm.State;
            dictargs["PRMtlNameList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecID"] = _processjob.RecID;
            dictargs["RecipeID"] = _processjob.RecID;
            dictargs["ProcessCarrierIDList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecVariableList"] = ConvertToSecsDataItem(_processjob.RecVariableList);
            _controller.NotifyEvent(CEIDName.PJ_PAUSING, dictargs);

            _controller.InformPostEvent("E40", "Process Job:" + _processjob.objID + " state change from "
                                               + String.Format("{0} to {1}.", (PRJobState)fsm.State, PRJobState.PAUSING));
            return true;
        }

        /// <summary>
        /// Entered only from PAUSING on JobPaused; it sends PJ_PAUSED.
        /// </summary>
        private bool FsmEnterPaused(object[] args)
        {
            SerializableDictionary<string, object> dictargs = new SerializableDictionary<string, object>();
            dictargs["PRJobID"] = _processjob.objID;
            dictargs["PRJobState"] = (int)PRJobState.PAUSED;
            dictargs["PrvPRJobState"] = fsm.State;
            dictargs["PRMtlNameList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecID"] = _processjob.RecID;
            dictargs["RecipeID"] = _processjob.RecID;
            dictargs["ProcessCarrierIDList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecVariableList"] = ConvertToSecsDataItem(_processjob.RecVariableList);
            _controller.NotifyEvent(CEIDName.PJ_PAUSED, dictargs);

            _controller.InformPostEvent("E40", "Process Job:" + _processjob.objID + " state change from "
                                               + String.Format("{0} to {1}.", (PRJobState)fsm.State, PRJobState.PAUSED));
            return true;
        }

        /// <summary>
        /// Entry handler for STOPPING, reached from SETTING_UP, WAITING_FOR_START, PROCESSING,
        /// PAUSED and PAUSING.
        /// </summary>
        private bool FsmEnterStopping(object[] args)
        {
            SerializableDictionary<string, object> dictargs = new SerializableDictionary<string, object>();
            dictargs["PRJobID"] = _processjob.objID;
            dictargs["PRJobState"] = (int)PRJobState.STOPPING;
            dictargs["PrvPRJobState"] = fsm.State;
            dictargs["PRMtlNameList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecID"] = _processjob.RecID;
            dictargs["RecipeID"] = _processjob.RecID;
            dictargs["ProcessCarrierIDList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecVariableList"] = ConvertToSecsDataItem(_processjob.RecVariableList);
            // The else branch covers the two paused origins. For example, a stop while PAUSING
            // sends PJ_STOPPING_12, and a stop while PROCESSING sends PJ_STOPPING_11.
            if (CurrentPjState == PRJobState.SETTING_UP || CurrentPjState == PRJobState.PROCESSING || CurrentPjState == PRJobState.WAITING_FOR_START)
                _controller.NotifyEvent(CEIDName.PJ_STOPPING_11, dictargs);
            else
                _controller.NotifyEvent(CEIDName.PJ_STOPPING_12, dictargs);

            _controller.InformPostEvent("E40", "Process Job:" + _processjob.objID + " state change from "
                                               + String.Format("{0} to {1}.", (PRJobState)fsm.State, PRJobState.STOPPING));
            return true;
        }
        /// <summary>
        /// Entry handler for ABORTING, reached from the five active states and from STOPPING; an
        /// abort in QUEUED goes to FsmEnterExtinct instead.
        /// </summary>
        private bool FsmEnterAborting(object[] args)
        {
            SerializableDictionary<string, object> dictargs = new SerializableDictionary<string, object>();
            dictargs["PRJobID"] = _processjob.objID;
            dictargs["PRJobState"] = (int)PRJobState.ABORTING;
            dictargs["PrvPRJobState"] = fsm.State;
            dictargs["PRMtlNameList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecID"] = _processjob.RecID;
            dictargs["RecipeID"] = _processjob.RecID;
            dictargs["ProcessCarrierIDList"] = ConvertToSecsDataItem(_processjob.PRMtlNameList);
            dictargs["RecVariableList"] = ConvertToSecsDataItem(_processjob.RecVariableList);
            // Each of the six possible origins matches exactly one of the three checks, so one
            // aborting event is sent. For example, an abort during STOPPING sends PJ_ABORTING_15.
            if (CurrentPjState == PRJobState.SETTING_UP || CurrentPjState == PRJobState.PROCESSING || CurrentPjState == PRJobState.WAITING_FOR_START)
                _controller.NotifyEvent(CEIDName.PJ_ABORTING_13, dictargs);
            if (CurrentPjState == PRJobState.PAUSED || CurrentPjState == PRJobState.PAUSING )
                _controller.NotifyEvent(CEIDName.PJ_ABORTING_14, dictargs);
            if (CurrentPjState == PRJobState.STOPPING)
                _controller.NotifyEvent(CEIDName.PJ_ABORTING_15, dictargs);

            _controller.InformPostEvent("E40", "Process Job:" + _processjob.objID + " state change from "
                                               + String.Format("{0} to {1}.", (PRJobState)fsm.State, PRJobState.ABORTING));

            return true;
        }

        /// <summary>
        /// Keeps timer ticks in ABORTING legal without acting on them.
        /// </summary>
        private bool FsmMonitorAborting(object[] args)
        {
            return true;
        }

        /// <summary>
        /// Sends no state event of its own. It posts JobTerminate at once, so the job goes on to
        /// NO_STATE, and the PJ_COMPLETED sent there carries ABORTED as the previous state.
        /// </summary>
        private bool FsmEnterAborted(object[] args)
        {
            return PostMessage((int)ProcessJobMsg.JobTerminate);
        }

        /// <summary>
        /// Like FsmEnterAborted: no event here, just an immediate JobTerminate. PJ_COMPLETED then
        /// reports STOPPED as the previous state.
        /// </summary>
        private bool FsmEnterStopped(object[] args)
        {
            return PostMessage((int)ProcessJobMsg.JobTerminate);
        }

        /// <summary>
        /// The answer comes straight from the fsm for msg; this class keeps no record of its own.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        /// <summary>
        /// Returns true for any msg in any state. Filtering by state is done in CheckToPostMessage.
        /// </summary>
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return true;
        }

        /// <summary>
        /// Entry point for outside requests. A message the current state has no transition for is
        /// refused and not posted; for example, a PauseJobRequest while QUEUED returns false.
        /// </summary>
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            if (false == fsm.FindTransition(fsm.State, msg))
            {
                return false;
            }

            // RST is set only when the message is accepted, just before it is posted.
            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;
        }

        /// <summary>
        /// Posts without checking the current state and always returns true. The end-state handlers
        /// use it to chain JobTerminate.
        /// </summary>
        public bool PostMessage(int msg, params object[] args)
        {
            fsm.PostMsg(msg, args);
            return true;
        }

        #endregion

        #region Private

        /// <summary>
        /// Builds a list with one two-item entry per material: the carrier id, then a list of that
        /// material's slots. For example, a carrier with slots 1 and 2 becomes L[carrier, L[1, 2]].
        /// </summary>
        private SECsDataItem ConvertToSecsDataItem(PRMtlName[] pRMtls)
        {
            //structure of PRMtlName
            //L;
            //    L carrierid , slotid;
            //    L carrierid , slotid;
            //    L carrierid , slotid;
            SECsDataItem ret = new SECsDataItem(SECsFormat.L);
            // A null array gives an empty list, not null, so the event payload always has the key.
            if (pRMtls != null)
            {
                foreach (PRMtlName list in pRMtls)
                {
                    SECsDataItem item = new SECsDataItem(SECsFormat.L);
                    item.Add("CarrierId", list.CarrierID);
                    SECsDataItem item2 = new SECsDataItem(SECsFormat.L);
                    // A material with no slots still gets an entry, with an empty inner slot list.
                    foreach (int slot in list.Slots)
                    {
                        item2.Add("Slot", slot, (SECsFormat)10);
                    }
                    item.Add(item2);
                    ret.Add(item);
                }
            }
            return ret;
        }
        /// <summary>
        /// Overload for recipe variables: each variable becomes a two-item list of its name and its
        /// value. A null array gives an empty list.
        /// </summary>
        private SECsDataItem ConvertToSecsDataItem(RecipeVariable[] recipeVaris)
        {
            SECsDataItem ret = new SECsDataItem(SECsFormat.L);
            if (recipeVaris != null)
            {
                foreach (RecipeVariable varis in recipeVaris)
                {
                    SECsDataItem item = new SECsDataItem(SECsFormat.L);
                    item.Add("CarrierId", varis.RecipeVarName);
                    // The value is added without a label or format, unlike the name on the line
                    // above.
                    item.Add(varis.RecipeVarValue);
                    ret.Add(item);
                }
            }
            return ret;
        }
        #endregion
    }
}
