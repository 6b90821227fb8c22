/*
 * Drives one process job through its lifecycle on a message-driven state machine and reports each
 * state entry as a collection event plus an info log line. The constructor builds the machine in
 * POOLED, and Init registers every allowed (state, message) pair with the handler to run and the
 * target state. Handlers read fsm.State as the state being left, which fills PrvPRJobState and
 * picks which event is sent. Callers move the job by posting ProcessJobMsg values:
 * CheckToPostMessage only posts if a transition exists, while PostMessage posts unconditionally.
 * The PROCESS_COMPLETE, ABORTED and STOPPED entry handlers post JobTerminate themselves, so those
 * states pass on to NONE without outside help.
 */
using System.Collections.Generic;
using Torrozo.Core.RT.Fsm;
using Torrozo.Core.RT.Event;
using Torrozo.Core.Util;

namespace MIDEVO.Framework.FA.Core.E40FA
{
    /// <summary>
    /// Wraps one E40ProcessJob; all event payloads are built from that job's ID, material list,
    /// recipe ID and recipe variables at the moment of each transition.
    /// </summary>
    public class E40_ProcessJobStateMachine : Entity
    {
        /// <summary>
        /// Message IDs for the state machine, passed as int; values run from 0 upward in
        /// declaration order, so inserting a member shifts the numbers of every later one.
        /// </summary>
        public enum ProcessJobMsg
        {
            ProcessResourceAllocated = 0,
            Setup_WFStart,
            Setup_Processing,
            JobStarted,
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
            JobTerminate
        }

        /// <summary>
        /// The job whose fields feed every event payload and log line; it is set once in the
        /// constructor and every handler dereferences it.
        /// </summary>
        private E40ProcessJob _processjob;
        public string Name;
        //定义R_TRIG边沿触发，即信号仅在发生变化的时候进行触发

        private R_TRIG _transitionTrig = new R_TRIG();

        /// <summary>
        /// The job's ObjtID serves as both Name and the prefix of the machine's name, so two jobs
        /// with the same ID produce machines with the same name.
        /// </summary>
        public E40_ProcessJobStateMachine(E40ProcessJob  pj)
        {
            Name=pj.ObjtID;
            _processjob = pj;
            // The machine starts in POOLED.
            fsm = new StateMachine<E40_ProcessJobStateMachine>(pj.ObjtID + "ProcessJobState", (int)ProcessJobState.POOLED, 500);
        }

        /// <summary>
        /// Registers the whole transition table and marks the entity running; a message posted in a
        /// state with no matching entry here has no registered transition.
        /// </summary>
        protected override bool Init()
        {
            // Only POOLED gets an enter handler through this call, so the PJ_CREATED event comes
            // from entering the start state rather than from a message.
            EnterExitTransition((int)ProcessJobState.POOLED, FsmEnterPOOLED, 0x0FFFFFF1, null);
            
            // MONITOR entries are polled handlers that keep the state unchanged; SETTING_UP's
            // monitor is what advances setup, POOLED's and ABORTING's only return true.
            Transition(ProcessJobState.POOLED, FSM_MSG.MONITOR, FsmMonitorPOOLED, ProcessJobState.POOLED);
            Transition(ProcessJobState.SETTING_UP, FSM_MSG.MONITOR, FsmMonitorSettingUp, ProcessJobState.SETTING_UP);
            // Resource allocation is the only way out of POOLED other than the cancel, stop and
            // abort entries further down that end the job directly.
            Transition(ProcessJobState.POOLED, ProcessJobMsg.ProcessResourceAllocated, FsmEnterSettingUp, ProcessJobState.SETTING_UP);
            
            // SETTING_UP has no enter-time choice of successor: FsmMonitorSettingUp picks one of
            // these two messages on a later monitor pass.
            Transition(ProcessJobState.SETTING_UP, ProcessJobMsg.Setup_WFStart, FsmEnterWFS, ProcessJobState.WAITING_FOR_START); 
            Transition(ProcessJobState.SETTING_UP, ProcessJobMsg.Setup_Processing, FsmEnterProcessing, ProcessJobState.PROCESSING);

            Transition(ProcessJobState.WAITING_FOR_START, ProcessJobMsg.JobStarted, FsmEnterProcessing, ProcessJobState.PROCESSING);

            Transition(ProcessJobState.PROCESSING, ProcessJobMsg.ProcessComplete, FsmEnterProcessComplete, ProcessJobState.PROCESS_COMPLETE);

            // MaterialRemoved ends the job from any of the three finished states, alongside the
            // JobTerminate entries below.
            Transition(ProcessJobState.PROCESS_COMPLETE, ProcessJobMsg.MaterialRemoved, FsmEnterExtinct, ProcessJobState.NONE);

            Transition(ProcessJobState.ABORTED, ProcessJobMsg.MaterialRemoved, FsmEnterExtinct, ProcessJobState.NONE);
            Transition(ProcessJobState.STOPPED, ProcessJobMsg.MaterialRemoved, FsmEnterExtinct, ProcessJobState.NONE);
            // Pause is accepted from the three active states; PAUSING then waits for JobPaused, or
            // returns straight to PROCESSING on ResumeJob.
            Transition(ProcessJobState.SETTING_UP, ProcessJobMsg.PauseJobRequest, FsmEnterPausing, ProcessJobState.PAUSING);
            Transition(ProcessJobState.WAITING_FOR_START, ProcessJobMsg.PauseJobRequest, FsmEnterPausing, ProcessJobState.PAUSING);
            Transition(ProcessJobState.PROCESSING, ProcessJobMsg.PauseJobRequest, FsmEnterPausing, ProcessJobState.PAUSING);

            Transition(ProcessJobState.PAUSING, ProcessJobMsg.JobPaused, FsmEnterPaused, ProcessJobState.PAUSED);
            // Resuming before the pause completes goes back to PROCESSING; FsmEnterProcessing sees
            // PAUSING as the source state and sends PJ_RESUMED.
            Transition(ProcessJobState.PAUSING, ProcessJobMsg.ResumeJob, FsmEnterProcessing, ProcessJobState.PROCESSING);

            Transition(ProcessJobState.PAUSED, ProcessJobMsg.ResumeJob, FsmEnterProcessing, ProcessJobState.PROCESSING);


            // Stop is accepted from every active or paused state; FsmEnterStopping sends a
            // different event for the paused sources.
            Transition(ProcessJobState.SETTING_UP, ProcessJobMsg.StopJobRequest, FsmEnterStopping, ProcessJobState.STOPPING);
            Transition(ProcessJobState.WAITING_FOR_START, ProcessJobMsg.StopJobRequest, FsmEnterStopping, ProcessJobState.STOPPING);
            Transition(ProcessJobState.PROCESSING, ProcessJobMsg.StopJobRequest, FsmEnterStopping, ProcessJobState.STOPPING);
            Transition(ProcessJobState.PAUSED, ProcessJobMsg.StopJobRequest, FsmEnterStopping, ProcessJobState.STOPPING);
            Transition(ProcessJobState.PAUSING, ProcessJobMsg.StopJobRequest, FsmEnterStopping, ProcessJobState.STOPPING);
            // Abort is accepted from the same states as stop and also from STOPPING, so a stop can
            // be escalated to an abort.
            Transition(ProcessJobState.SETTING_UP, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, ProcessJobState.ABORTING);
            Transition(ProcessJobState.WAITING_FOR_START, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, ProcessJobState.ABORTING);
            Transition(ProcessJobState.PROCESSING, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, ProcessJobState.ABORTING);
            Transition(ProcessJobState.PAUSED, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, ProcessJobState.ABORTING);
            Transition(ProcessJobState.PAUSING, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, ProcessJobState.ABORTING);
            Transition(ProcessJobState.STOPPING, ProcessJobMsg.AbortJobRequest, FsmEnterAborting, ProcessJobState.ABORTING);

            Transition(ProcessJobState.ABORTING, FSM_MSG.MONITOR, FsmMonitorAborting, ProcessJobState.ABORTING);
            Transition(ProcessJobState.ABORTING, ProcessJobMsg.JobAborted, FsmEnterAborted, ProcessJobState.ABORTED);
            Transition(ProcessJobState.STOPPING, ProcessJobMsg.JobStopped, FsmEnterStopped, ProcessJobState.STOPPED);
            // PROCESSING can also reach STOPPED on JobStopped without passing through STOPPING.
            Transition(ProcessJobState.PROCESSING, ProcessJobMsg.JobStopped, FsmEnterStopped, ProcessJobState.STOPPED);
            // A job that never received resources ends directly in NONE on abort, stop or cancel,
            // firing PJ_COMPLETED with POOLED as the previous state.
            Transition(ProcessJobState.POOLED, ProcessJobMsg.AbortJobRequest, FsmEnterExtinct, ProcessJobState.NONE);
            Transition(ProcessJobState.POOLED, ProcessJobMsg.StopJobRequest, FsmEnterExtinct, ProcessJobState.NONE);
            Transition(ProcessJobState.POOLED, ProcessJobMsg.CancelJobRequest, FsmEnterExtinct, ProcessJobState.NONE);
            // These JobTerminate entries are the targets of the messages that the
            // PROCESS_COMPLETE, ABORTED and STOPPED enter handlers post.
            Transition(ProcessJobState.PROCESS_COMPLETE, ProcessJobMsg.JobTerminate, FsmEnterExtinct, ProcessJobState.NONE);
            Transition(ProcessJobState.ABORTED, ProcessJobMsg.JobTerminate, FsmEnterExtinct, ProcessJobState.NONE);
            Transition(ProcessJobState.STOPPED, ProcessJobMsg.JobTerminate, FsmEnterExtinct, ProcessJobState.NONE);
            // Running is set only after the table is complete.
            Running = true;
            return true;
        }

        /// <summary>
        /// Enter handler for the start state; PrvPRJobState is set to NONE explicitly instead of
        /// reading fsm.State, since there is no earlier state.
        /// </summary>
        private bool FsmEnterPOOLED(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PRJobID"] = _processjob.ObjtID;
            dic["PRJobState"] = (int)ProcessJobState.POOLED;
            dic["PrvPRJobState"] = (int)ProcessJobState.NONE;
            dic["PRMtlNameList"] = _processjob.PRMtlNameList;
            dic["RecID"] = _processjob.RecID;
            dic["RecVariableList"] = _processjob.RecVariableList;
            EV.Notify(FACore.CEIDName.PJ_CREATED, dic);

            EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Created,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            return true;
        }
        /// <summary>
        /// Keeps POOLED idle on each monitor pass; leaving it needs an outside
        /// ProcessResourceAllocated message.
        /// </summary>
        private bool FsmMonitorPOOLED(params object[] args)
        {
            return true;
        }
        /// <summary>
        /// PrvPRJobState records fsm.State as read during the transition, which is the state being
        /// left, here POOLED.
        /// </summary>
        private bool FsmEnterSettingUp(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PRJobID"] = _processjob.ObjtID;
            dic["PRJobState"] = (int)ProcessJobState.SETTING_UP;
            dic["PrvPRJobState"] = fsm.State;
            dic["PRMtlNameList"] = _processjob.PRMtlNameList;
            dic["RecID"] = _processjob.RecID;
            dic["RecVariableList"] = _processjob.RecVariableList;
            EV.Notify(FACore.CEIDName.PJ_SETTINGUP, dic);

            EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Setting Up,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            
            return true;
        }
        /// <summary>
        /// Runs on each monitor pass while in SETTING_UP. If PRProcessStart is true the job goes
        /// straight to PROCESSING, otherwise to WAITING_FOR_START.
        /// </summary>
        private bool FsmMonitorSettingUp(params object[] args)
        {
            // CheckToPostMessage refuses a message with no transition from the current state, so a
            // pass that runs after the state has already changed posts nothing.
            if (_processjob.PRProcessStart)
            {

                CheckToPostMessage((int)ProcessJobMsg.Setup_Processing);
            }
            else
            {

                CheckToPostMessage((int)ProcessJobMsg.Setup_WFStart);
            }
            return true;
        }

        /// <summary>
        /// Entered only from SETTING_UP; leaving needs a JobStarted, pause, stop or abort message.
        /// </summary>
        private bool FsmEnterWFS(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PRJobID"] = _processjob.ObjtID;
            dic["PRJobState"] = (int)ProcessJobState.WAITING_FOR_START;
            dic["PrvPRJobState"] = fsm.State;
            dic["PRMtlNameList"] = _processjob.PRMtlNameList;
            dic["RecID"] = _processjob.RecID;
            dic["RecVariableList"] = _processjob.RecVariableList;
            EV.Notify(FACore.CEIDName.PJ_WAITINGFORSTART, dic);
            EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Wait For Start,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            return true;
        }

        /// <summary>
        /// Shared enter handler for every transition into PROCESSING, so the three checks below
        /// pick the event from the source state; any source not listed fires no event.
        /// </summary>
        private bool FsmEnterProcessing(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PRJobID"] = _processjob.ObjtID;
            dic["PRJobState"] = (int)ProcessJobState.PROCESSING;
            dic["PrvPRJobState"] = fsm.State;
            dic["PRMtlNameList"] = _processjob.PRMtlNameList;
            dic["RecID"] = _processjob.RecID;
            dic["RecVariableList"] = _processjob.RecVariableList;
            // Which event is sent depends on the state being left. From SETTING_UP it is
            // PJ_PROCESSING_4, from WAITING_FOR_START PJ_PROCESSING_5, and from PAUSED or PAUSING PJ_RESUMED.
            if (PJState == ProcessJobState.SETTING_UP)
            {
                EV.Notify(FACore.CEIDName.PJ_PROCESSING_4, dic);
                EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Processing,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            }
            if (PJState == ProcessJobState.WAITING_FOR_START)
            {
                EV.Notify(FACore.CEIDName.PJ_PROCESSING_5, dic);
                EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Processing,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            }
            if ((PJState == ProcessJobState.PAUSED) || (PJState == ProcessJobState.PAUSING))
            {
                EV.Notify(FACore.CEIDName.PJ_RESUMED, dic);
                EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Resumed,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            }
            return true;
        }


        /// <summary>
        /// Casts the machine's int state back to the enum; inside an enter handler it still shows
        /// the source state, which the branching handlers depend on.
        /// </summary>
        public ProcessJobState PJState { get { return (ProcessJobState)fsm.State; } }

        /// <summary>
        /// After the PJ_PRCOMPLETED event this handler posts JobTerminate, so the job moves on to
        /// NONE and fires PJ_COMPLETED without waiting for MaterialRemoved.
        /// </summary>
        private bool FsmEnterProcessComplete(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PRJobID"] = _processjob.ObjtID;
            dic["PRJobState"] = (int)ProcessJobState.PROCESS_COMPLETE;
            dic["PrvPRJobState"] = fsm.State;
            dic["PRMtlNameList"] = _processjob.PRMtlNameList;
            dic["RecID"] = _processjob.RecID;
            dic["RecVariableList"] = _processjob.RecVariableList;
            EV.Notify(FACore.CEIDName.PJ_PRCOMPLETED, dic);

            EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " PreCompleted,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));

            // The handler's result is PostMessage's, which always returns true.
            return PostMessage((int)ProcessJobMsg.JobTerminate);
        }


        /// <summary>
        /// Single end-of-job handler for every route into NONE; PrvPRJobState tells which state the
        /// job ended from, for example POOLED after a cancel or PROCESS_COMPLETE after normal
        /// completion.
        /// </summary>
        private bool FsmEnterExtinct(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PRJobID"] = _processjob.ObjtID;
            dic["PRJobState"] = (int)ProcessJobState.NONE;
            dic["PrvPRJobState"] = fsm.State;
            dic["PRMtlNameList"] = _processjob.PRMtlNameList;
            dic["RecID"] = _processjob.RecID;
            dic["RecVariableList"] = _processjob.RecVariableList;
            EV.Notify(FACore.CEIDName.PJ_COMPLETED, dic);
            EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Completed,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            return true;
        }

        /// <summary>
        /// Entered from SETTING_UP, WAITING_FOR_START or PROCESSING; the source state shows only in
        /// PrvPRJobState, since one event covers all three.
        /// </summary>
        private bool FsmEnterPausing(params object[] args)
        {

            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PRJobID"] = _processjob.ObjtID;
            dic["PRJobState"] = (int)ProcessJobState.PAUSING;
            dic["PrvPRJobState"] = fsm.State;
            dic["PRMtlNameList"] = _processjob.PRMtlNameList;
            dic["RecID"] = _processjob.RecID;
            dic["RecVariableList"] = _processjob.RecVariableList;
            EV.Notify(FACore.CEIDName.PJ_PAUSING, dic);

            EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Pausing,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));

            return true;
        }


        /// <summary>
        /// Entered only from PAUSING on JobPaused; PrvPRJobState is therefore PAUSING.
        /// </summary>
        private bool FsmEnterPaused(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PRJobID"] = _processjob.ObjtID;
            dic["PRJobState"] = (int)ProcessJobState.PAUSED;
            dic["PrvPRJobState"] = fsm.State;
            dic["PRMtlNameList"] = _processjob.PRMtlNameList;
            dic["RecID"] = _processjob.RecID;
            dic["RecVariableList"] = _processjob.RecVariableList;
            EV.Notify(FACore.CEIDName.PJ_PAUSED, dic);
            EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Paused,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            return true;
        }
        /// <summary>
        /// Splits stop events by source: active states (SETTING_UP, PROCESSING, WAITING_FOR_START)
        /// send PJ_STOPPING_11, and the remaining sources allowed by Init, PAUSED and PAUSING, send
        /// PJ_STOPPING_12.
        /// </summary>
        private bool FsmEnterStopping(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PRJobID"] = _processjob.ObjtID;
            dic["PRJobState"] = (int)ProcessJobState.STOPPING;
            dic["PrvPRJobState"] = fsm.State;
            dic["PRMtlNameList"] = _processjob.PRMtlNameList;
            dic["RecID"] = _processjob.RecID;
            dic["RecVariableList"] = _processjob.RecVariableList;
            if ((PJState == ProcessJobState.SETTING_UP) || (PJState == ProcessJobState.PROCESSING) || (PJState == ProcessJobState.WAITING_FOR_START))
            {
                EV.Notify(FACore.CEIDName.PJ_STOPPING_11, dic);
                EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Stopping,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            }
            else
            {
                EV.Notify(FACore.CEIDName.PJ_STOPPING_12, dic);
                EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Stopping,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            }

            return true;
        }

        /// <summary>
        /// Splits abort events into three groups by source: active states send PJ_ABORTING_13,
        /// paused states PJ_ABORTING_14, and STOPPING PJ_ABORTING_15; every source allowed by Init
        /// falls into one group.
        /// </summary>
        private bool FsmEnterAborting(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PRJobID"] = _processjob.ObjtID;
            dic["PRJobState"] = (int)ProcessJobState.ABORTING;
            dic["PrvPRJobState"] = fsm.State;
            dic["PRMtlNameList"] = _processjob.PRMtlNameList;
            dic["RecID"] = _processjob.RecID;
            dic["RecVariableList"] = _processjob.RecVariableList;
            if ((PJState == ProcessJobState.SETTING_UP) || (PJState == ProcessJobState.PROCESSING) || (PJState == ProcessJobState.WAITING_FOR_START))
            {
                EV.Notify(FACore.CEIDName.PJ_ABORTING_13, dic);
                EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Aborting,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            }
            if ((PJState == ProcessJobState.PAUSED) || (PJState == ProcessJobState.PAUSING))
            {
                EV.Notify(FACore.CEIDName.PJ_ABORTING_14, dic);
                EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Aborting,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            }
            if (PJState == ProcessJobState.STOPPING)
            {
                EV.Notify(FACore.CEIDName.PJ_ABORTING_15, dic);
                EV.PostInfoLog("System", "ProcessJob: " + _processjob.ObjtID + " Aborting,RecipeID: " + _processjob.RecID + " ,ProcessMaterialList: " + PRMtlNameList2String(_processjob.PRMtlNameList));
            }
            return true;
        }



        /// <summary>
        /// Keeps ABORTING unchanged on each monitor pass; leaving it needs an outside JobAborted
        /// message.
        /// </summary>
        private bool FsmMonitorAborting(params object[] args)
        {
            return true;
        }


        /// <summary>
        /// Sends no event of its own for ABORTED; it posts JobTerminate at once, so the next
        /// visible event is PJ_COMPLETED with ABORTED as the previous state.
        /// </summary>
        private bool FsmEnterAborted(params object[] args)
        {

            return PostMessage((int)ProcessJobMsg.JobTerminate);
        }


        /// <summary>
        /// Like FsmEnterAborted: posts JobTerminate straight away, so STOPPED shows up only as
        /// PrvPRJobState in the following PJ_COMPLETED event.
        /// </summary>
        private bool FsmEnterStopped(params object[] args)
        {

            return PostMessage((int)ProcessJobMsg.JobTerminate);
        }

        /// <summary>
        /// Reports whether the machine has executed the given message, as decided by
        /// fsm.CheckExecuted.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        /// <summary>
        /// Sets reason to an empty string and accepts every message; it consults neither the state
        /// nor the arguments.
        /// </summary>
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return true;
        }
        /// <summary>
        /// Guarded post: returns false and posts nothing when the current state has no transition
        /// for msg, so a caller can tell a rejected request from an accepted one.
        /// </summary>
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // The lookup uses the state at call time; a message already queued but not yet
            // processed can still change the state before this one is handled.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            // The edge trigger is reset before each accepted post.
            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;

        }

        /// <summary>
        /// Unguarded post that always returns true; the entry handlers use it for JobTerminate
        /// because each of those states has a matching transition in Init.
        /// </summary>
        public bool PostMessage(int msg, params object[] args)
        {
            fsm.PostMsg(msg, args);
            return true;
        }

        /// <summary>
        /// Builds the material text for log lines: for each entry, the CarrierID followed by each
        /// slot number and a space, then a semicolon. Carrier "C1" with slots 1 and 2 gives "C11 2
        /// ;", with no separator between carrier and first slot. An empty list gives an empty
        /// string, and a null list throws on Count.
        /// </summary>
        private string PRMtlNameList2String(List<ProcessMaterialName> PRMtlNameList)
        {
            string strRet = string.Empty;
            for (int i = 0; i < PRMtlNameList.Count; i++)
            {
                strRet += PRMtlNameList[i].CarrierID;
                for (int j = 0; j < PRMtlNameList[i].SlotID.Count; j++)
                {
                    strRet += PRMtlNameList[i].SlotID[j].ToString() + " ";
                }
                strRet += ";";
            }
            return strRet;
        }
    }
}
