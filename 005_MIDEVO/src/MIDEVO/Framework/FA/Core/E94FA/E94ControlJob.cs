/*
 * Represents one control job. Host-side data is kept in a key/value attribute list created in the
 * constructor, and typed properties read that list with ATTRIBUTE keys. The lifecycle state lives
 * in an E94_ControlJobStateMachine. The CJ commands post messages to that machine and report any
 * refusal through a Status. Process jobs are always reached by ID through the shared
 * FAJobController, and every lookup checks FAProcessJobs first. CJSelected, CJExcuting and
 * TriggerCJCommandTransition push verified process jobs into setup, or pause, stop, abort or tear
 * them down, and _TryCJComplete moves the job toward its end state once all its process jobs have
 * finished. The constructor builds the machine but does not start it; InitSM does that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MIDEVO.Framework.FA.Core.E40FA;
using MIDEVO.Framework.FA.Core.FAControl;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;

namespace MIDEVO.Framework.FA.Core.E94FA
{
    /// <summary>
    /// Pairs a source carrier ID and its slot numbers with a destination carrier ID and its slot
    /// numbers.
    /// </summary>
    public struct  MtrlOutSpecPair
    {
        public string sourceCarID { set; get; }
        public string DestCarID { set; get; }
        public List<Int32> sourceSlots { set; get; }
        public List<Int32> destSlots { set; get; }
    }
    /// <summary>
    /// A control job whose attributes are stored by name in m_attrSettingList and whose state is
    /// owned by m_CtrlJobStateMachine; the State property copies that state into the attribute list
    /// each time it is read.
    /// </summary>
    public class E94ControlJob : OssBase, IE94ControlJob, IObject
    {
        private IE94CtrJobCallBack m_CtrCallBack;
        private E94_ControlJobStateMachine m_CtrlJobStateMachine;
        /// <summary>
        /// Shared controller that holds FAProcessJobs, CTRLJOBQUEUE and PRJobQueue; process jobs
        /// are looked up there by ID, and missing IDs are skipped.
        /// </summary>
        private FAJobController _controller;

		#region OSS Attributes
        [DataMember]
        public string ObjType { set; get; }
        [DataMember]
        public string ObjtID { set; get; }
        /// <summary>
        /// Serialized auto-property, separate from the attribute list; the CarrierInputSpec
        /// property below reads the attribute list, not this value.
        /// </summary>
        [DataMember]
        public List<string> CarrierIputSpec { set; get; }
        [DataMember]
        public ProcessOrderManagement ProcessingOrderMgmt { set; get; }
        [DataMember]
        public DateTime CreateTime { set; get; }
        [DataMember]
        public DateTime CompleteTime { set; get; }
        #endregion

        public E94_ControlJobStateMachine CtrlJobStateMachine
        {
            get { return m_CtrlJobStateMachine; }
        }

		#region Construction and Destruction
        /// <summary>
        /// The attribute list starts empty, so list and string getters return null until their keys
        /// are set, and QueueEnable, StartMethod and ProcessOrderManagement throw when read because
        /// they unbox a null.
        /// </summary>
        public E94ControlJob(string objId, IE94CtrJobCallBack callback, FAJobController controller)
            : base(objId)
        {
            m_CtrCallBack = callback;
            this._controller = controller;
            this.m_attrSettingList = new AttrSettingList();
            // The machine gets this job and the controller, so it can reach both the job's
            // attributes and the process jobs.
            m_CtrlJobStateMachine = new E94_ControlJobStateMachine(this, controller);
        }
        public void InitSM()
        {
            m_CtrlJobStateMachine.Initialize();    
        }
		#endregion

		/// <summary>
		/// Writes the machine's current CJState into the State attribute on every read, so that
		/// attribute is only as fresh as the last read of this property.
		/// </summary>
		public CtrlJobState State
		{
			get
			{
                CtrlJobState newOne = m_CtrlJobStateMachine.CJState;
                SetMemberAttr(ATTRIBUTE.State, newOne);

                return newOne;
			}
		}

        /// <summary>
        /// Reads and writes the QueueEnable key directly; setting it adds the key the first time.
        /// </summary>
        public bool QueueEnable
        {
            get
            {
                return (bool)this.GetMemberAttr(ATTRIBUTE.QueueEnable);
            }
            set
            {
                SetMemberAttr(ATTRIBUTE.QueueEnable, value);
            }
        }

        /// <summary>
        /// Returns null for a missing key and for a key present with a null value.
        /// </summary>
        protected object GetMemberAttr(string key)
        {
            if (m_attrSettingList.ContainsKey(key))
            {
                if (m_attrSettingList[key] == null) return null;

                return m_attrSettingList[key];
            }
            else
                return null;
        }

        /// <summary>
        /// Adds the key if it is absent and overwrites it otherwise, so each key holds one value;
        /// setting QueueEnable to true and then false leaves false.
        /// </summary>
        protected void SetMemberAttr(string key, object attrValue)
        {
            if (m_attrSettingList.ContainsKey(key))
                m_attrSettingList[key] = attrValue;
            else
                m_attrSettingList.Add(key, attrValue);
        }

        public List<string> CarrierInputSpec
        {
            get { return (List<string>)(GetMemberAttr(ATTRIBUTE.CarrierInputSpec)); }
        }

        /// <summary>
        /// Builds a new list on every read by resolving each ID in CurrentPRJob against
        /// FAProcessJobs; if the IDs are PJ1 and PJ2 and only PJ1 is known, the result has one
        /// entry, and a null ID list gives an empty list.
        /// </summary>
        public List<IE40ProcessJob> CurrentPrJob
        {
            get
            {
                List<IE40ProcessJob> PrJobs = new List<IE40ProcessJob>();

                if (this.CurrentPRJob == null) return PrJobs;

                foreach (string prJob in this.CurrentPRJob)
                {
                    if (_controller.FAProcessJobs.ContainsKey(prJob))
                    {
                        PrJobs.Add(_controller.FAProcessJobs[prJob]);
                    }
                }

                return PrJobs;
            }
        }

        /// <summary>
        /// Raw process job IDs; CurrentPrJob, which differs only in case, resolves them to job
        /// objects.
        /// </summary>
        public List<string> CurrentPRJob
        {
            get { return (List<string>)(GetMemberAttr(ATTRIBUTE.CurrentPRJob)); }
        }

        public string DataCollectionPlan
        {
            get { return (string)(GetMemberAttr(ATTRIBUTE.DataCollectionPlan)); }
        }

        public List<MtrlOutByStatus> MtrlOutByStatus
        {
            get { return (List<MtrlOutByStatus>)(GetMemberAttr(ATTRIBUTE.MtrlOutByStatus)); }
        }

        public List<MtrlOutSpec> MtrlOutSpec
        {
            get { return (List<MtrlOutSpec>)(GetMemberAttr(ATTRIBUTE.MtrlOutSpec)); }
        }

        public List<int> PauseEvent
        {
            get { return (List<int>)(GetMemberAttr(ATTRIBUTE.PauseEvent)); }
        }

        public List<PRJobStatusList> PRJobStatusList
        {
            get { return (List<PRJobStatusList>)(GetMemberAttr(ATTRIBUTE.PRJobStatusList)); }
        }

        public List<ProcessCtrl> ProcessingCtrlSpec
        {
            get { return (List<ProcessCtrl>)(GetMemberAttr(ATTRIBUTE.ProcessingCtrlSpec)); }
        }

        public ProcessOrderMgmtType ProcessOrderManagement
        {
            get { return (ProcessOrderMgmtType)(GetMemberAttr(ATTRIBUTE.ProcessOrderManagement)); }
        }

        /// <summary>
        /// True selects the automatic path in CJSelected and CJExcuting, which checks carriers
        /// before setup; false sends the job to WaitingForStart.
        /// </summary>
        public bool StartMethod
        {
            get { return (bool)(GetMemberAttr(ATTRIBUTE.StartMethod)); }
        }

        /// <summary>
        /// make Equipment object jump to final state after deleting object
        /// </summary>
        public void Terminate()
        {
            m_CtrlJobStateMachine.Terminate();
        }


        /// <summary>
        /// Acts only while this job's ID is in the controller's CTRLJOBQUEUE. It removes the ID,
        /// posts OBJECT_SELECTED, and then starts execution only when the first current process job
        /// has at least one material name.
        /// </summary>
        public void  CJSelected()
        {
            if (!_controller.CTRLJOBQUEUE.Contains(objID))
                return;

            _controller.CTRLJOBQUEUE.Remove(objID);

            m_CtrlJobStateMachine.CheckToPostMessage(MessageName.OBJECT_SELECTED);

            // Goes on only when there is at least one current process job with material.
            if (this.CurrentPrJob.Count != 0 && this.CurrentPrJob[0].PRMtlNameList.Length != 0)
            {
                // With automatic start, _TryCJExecuting first sets up the ready process jobs one
                // at a time, and CJExcuting then posts PREPARED; otherwise CJExcuting goes
                // straight to WAITING_FOR_START.
                if (StartMethod)
                {
                    if (this._TryCJExecuting())
                        this.CJExcuting();
                }
                else
                    this.CJExcuting();
            }
        }

        /// <summary>
        /// Returns whether the machine accepted ALL_MATERIAL_ARRIVED in its current state.
        /// </summary>
        public bool  MaterialArrived()
        {
            return m_CtrlJobStateMachine.CheckToPostMessage(MessageName.ALL_MATERIAL_ARRIVED, null);
        }

        /// <summary>
        /// Posts the prepared message only when at least one process job has verified carriers, so
        /// without them the job stays where it is. The message is posted behind a selection still
        /// waiting in the queue, and the machine acts on it only in Selected.
        /// </summary>
        public void CJExcuting()
        {
            if (StartMethod)
            {
                // Only process jobs whose first carrier passed both ID and slot map verification
                // are returned.
                ThreadSafeList<string> canSetUpPrJobs = CheckPRJobsToSetUp(ProcessingCtrlSpec);

                if (canSetUpPrJobs.Count > 0)
                {
                    m_CtrlJobStateMachine.PostMsg(MessageName.PREPARED);

                    this.TriggerPRJobsToSetUp(canSetUpPrJobs);
                }
            }
            else
                m_CtrlJobStateMachine.PostMsg(MessageName.WAITING_FOR_START);

        }

        /// <summary>
        /// Trigger PRJObs Set Up which are ready
        /// </summary>
        /// <returns></returns>
        private bool _TryCJExecuting()
        {
            // Always returns true; it only triggers setup for process jobs with material that have
            // not yet started and whose carrier is verified.
            bool isReady = true;

            foreach (IE40ProcessJob prJob in this.CurrentPrJob)
            {
                if (prJob.PRMtlNameList.Length != 0)
                {
                    // The verified set is recomputed over the whole ProcessingCtrlSpec on each
                    // pass, and only this one job is triggered, so jobs already started are left
                    // alone.
                    if (!prJob.PRProcessStart && CheckPRJobsToSetUp(ProcessingCtrlSpec).Contains(prJob.objID))
                    {
                        ThreadSafeList<string> prJobList = new ThreadSafeList<string>();
                        prJobList.Add(prJob.objID);

                        this.TriggerPRJobsToSetUp(prJobList);
                    }
                }
 
            }

            return isReady;
        }

        /// <summary>
        /// Calls ProcessResourceAllocated on each listed process job that is still in FAProcessJobs
        /// and silently skips IDs that are gone.
        /// </summary>
        private void TriggerPRJobsToSetUp(ThreadSafeList<string> jobList)
        {
            foreach (string obj in jobList)
            {
                if (_controller.FAProcessJobs.ContainsKey(obj))
                {
                    E40ProcessJob prJob = _controller.FAProcessJobs[obj];
                    prJob.ProcessResourceAllocated();
                }

            }
        }

        /// <summary>
        /// Status starts as SUCCESS. If the machine refuses START, GetStatus sets FAILURE and adds
        /// a Command_not_valid_for_current_state error. The other CJ commands below follow this
        /// same pattern with their own message.
        /// </summary>
        public void CJStart(out Status Status)
        {
            Status = new Status();
            Status.ackCode = OBJACK.SUCCESS;

            if (!m_CtrlJobStateMachine.CheckToPostMessage(MessageName.START, null))
            {
                Status.ackCode = OBJACK.FAILURE;
                GetStatus(this.objID,
                    "CJStart",
                    ErrorCode.Command_not_valid_for_current_state,
                    ref Status);
            }
        }

        /// <summary>
        /// Reports failure only when the machine refuses PAUSE; the process jobs are paused later
        /// in TriggerCJCommandTransition.
        /// </summary>
        public void CJPause(out Status Status)
        {
            Status = new Status();
            Status.ackCode = OBJACK.SUCCESS;

            if (!m_CtrlJobStateMachine.CheckToPostMessage(MessageName.PAUSE, null))
            {
                Status.ackCode = OBJACK.FAILURE;
                GetStatus(this.objID,
                    "CJPause",
                    ErrorCode.Command_not_valid_for_current_state,
                    ref Status); 
            }
        }

        /// <summary>
        /// Same pattern with RESUME; the process jobs are resumed in TriggerCJCommandTransition.
        /// </summary>
        public void CJResume(out Status Status)
        {
            Status = new Status();
            Status.ackCode = OBJACK.SUCCESS;

            if (!m_CtrlJobStateMachine.CheckToPostMessage(MessageName.RESUME, null))
            {
                Status.ackCode = OBJACK.FAILURE;
                GetStatus(this.objID,
                    "CJResume",
                    ErrorCode.Command_not_valid_for_current_state,
                    ref Status); 
            }
        }

        /// <summary>
        /// Same pattern with CANCEL; whether process jobs are removed depends on the Action passed
        /// to TriggerCJCommandTransition.
        /// </summary>
        public void CJCancel(out Status Status)
        {
            Status = new Status();
            Status.ackCode = OBJACK.SUCCESS;

            if (!m_CtrlJobStateMachine.CheckToPostMessage(MessageName.CANCEL, null))
            {
                Status.ackCode = OBJACK.FAILURE;
                GetStatus(this.objID,
                    "CJCancel",
                    ErrorCode.Command_not_valid_for_current_state,
                    ref Status);             
            }
        }

        /// <summary>
        /// Same pattern with DESELECTED; TriggerCJCommandTransition does nothing to process jobs
        /// for CJDeselect.
        /// </summary>
        public void CJDeselect(out Status Status)
        {
            Status = new Status();
            Status.ackCode = OBJACK.SUCCESS;

            if (!m_CtrlJobStateMachine.CheckToPostMessage(MessageName.DESELECTED, null))
            {
                Status.ackCode = OBJACK.FAILURE;
                GetStatus(this.objID,
                    "CJDeselect",
                    ErrorCode.Command_not_valid_for_current_state,
                    ref Status); 
            }
        }

        /// <summary>
        /// Same pattern with STOP; TriggerCJCommandTransition then stops the process jobs.
        /// </summary>
        public void CJStop(out Status Status)
        {
            Status = new Status();
            Status.ackCode = OBJACK.SUCCESS;

            if (!m_CtrlJobStateMachine.CheckToPostMessage(MessageName.STOP, null))
            {
                Status.ackCode = OBJACK.FAILURE;
                GetStatus(this.objID,
                    "CJStop",
                    ErrorCode.Command_not_valid_for_current_state,
                    ref Status);                 
            }
        }

        /// <summary>
        /// Same pattern with ABORT; TriggerCJCommandTransition then aborts the process jobs.
        /// </summary>
        public void CJAbort(out Status Status)
        {
            Status = new Status();
            Status.ackCode = OBJACK.SUCCESS;

            if (!m_CtrlJobStateMachine.CheckToPostMessage(MessageName.ABORT, null))
            {
                Status.ackCode = OBJACK.FAILURE;
                GetStatus(this.objID,
                    "CJAbort",
                    ErrorCode.Command_not_valid_for_current_state,
                    ref Status);                 
            }
        }

        /// <summary>
        /// Moves this job to the head of CTRLJOBQUEUE without posting to the machine; a queue A, B,
        /// C becomes C, A, B for C. If the job is not queued, the result is FAILURE with
        /// Unknown_object_in_Object_Specifier.
        /// </summary>
        public void CJHOQ(out Status Status)
        {
            Status = new Status();
            Status.ackCode = OBJACK.SUCCESS;

            if (_controller.CTRLJOBQUEUE.Contains(objID))
            {
                _controller.CTRLJOBQUEUE.Remove(objID);
                _controller.CTRLJOBQUEUE.AddFirst(objID);
            }
            else
                GetStatus(this.objID,
                    "CJHOQ",
                    ErrorCode.Unknown_object_in_Object_Specifier,
                    ref Status); 
        }

        /// <summary>
        /// remove PRJob
        /// </summary>
        /// <param name="PRJobList"></param>
        public void RemovePRJobs(List<IE40ProcessJob> PRJobList)
        {
            // Only QUEUED process jobs still in FAProcessJobs are affected: each is aborted,
            // completed, terminated, given 100 ms, disposed and removed; jobs in any other state
            // are left as they are.
            foreach (IE40ProcessJob prJob in PRJobList)
            {
                if (prJob.PRJobState == PRJobState.QUEUED)
                {
                    if (_controller.FAProcessJobs.ContainsKey(prJob.objID))
                    {
                        _controller.FAProcessJobs[prJob.objID].RequestAbort();
                        _controller.FAProcessJobs[prJob.objID].AbortComplete();
                        _controller.FAProcessJobs[prJob.objID].Terminate();
                        System.Threading.Thread.Sleep(100);
                        _controller.FAProcessJobs[prJob.objID].Dispose();
                        _controller.FAProcessJobs.Remove(prJob.objID);
                    }
                }

            }
        }

        /// <summary>
        /// remove PRJob; the others are asked to stop or abort, as newPJState says
        /// </summary>
        /// <param name="PRJobList"></param>
        private void HandlePRJobs(List<IE40ProcessJob> PRJobList, Action action, PRJobState newPJState)
        {
            // Logs the target state and action before any process job is touched.
            _controller.FACallBack.PostLog("E94", newPJState.ToString() + "," + action.ToString());

            foreach (IE40ProcessJob prJob in PRJobList)
            {
                if (_controller.FAProcessJobs.ContainsKey(prJob.objID))
                {
                    // Reference taken before the map entry is removed, so Dispose still has the
                    // object afterwards.
                    E40ProcessJob obj = _controller.FAProcessJobs[prJob.objID];
                    // Only a QUEUED job under REMOVEJOBS is torn down. Any other job gets
                    // RequestStop when newPJState is STOPPING, and RequestAbort for any other
                    // state, even under REMOVEJOBS.
                    if (prJob.PRJobState == PRJobState.QUEUED && action == Action.REMOVEJOBS)
                    {
                        _controller.FAProcessJobs[prJob.objID].RequestAbort();
                        _controller.FAProcessJobs[prJob.objID].AbortComplete();
                        _controller.FAProcessJobs[prJob.objID].Terminate();
                        System.Threading.Thread.Sleep(100);
                        obj.Dispose();
                        _controller.FAProcessJobs.Remove(prJob.objID);
                    }
                    else if (newPJState == PRJobState.STOPPING)
                        obj.RequestStop();
                    else
                        obj.RequestAbort();
                }
            }
        }

        /// <summary>
        /// Sets FAILURE and appends one ErrorInfo whose text is the enum name with underscores
        /// turned into spaces, so Command_not_valid_for_current_state becomes "Command not valid
        /// for current state". It then logs function name, object ID and that text. Repeated calls
        /// add more entries.
        /// </summary>
        private void GetStatus(string objID, string FunctionName, ErrorCode errorCode, ref Status Status)
        {
            ErrorInfo error;

            Status.ackCode = OBJACK.FAILURE;

            error = default(ErrorInfo);
            error.ErrorCode = errorCode;
            error.ErrorText = errorCode.ToString().Replace('_', ' ');
            Status.errorInfo.Add(error);

            _controller.PostLog("E94", FunctionName + "," + objID + "," + error.ErrorText);
        }

        /// <summary>
        /// Applies an accepted command to this job's process jobs. Action matters only for
        /// CJCancel, CJStop and CJAbort, and CJDeselect and CJHOQ change nothing here.
        /// </summary>
        internal void TriggerCJCommandTransition(Action cmdAction, CrtlJobCMD ctrlJobCmd)
        {
            switch (ctrlJobCmd)
            {
                case CrtlJobCMD.CJStart:
                    // Allocates resources to every verified process job in ProcessingCtrlSpec,
                    // without the not-yet-started check that _TryCJExecuting makes.
                    ThreadSafeList<string> canSetUpPrJobs = CheckPRJobsToSetUp(ProcessingCtrlSpec);

                    foreach (string obj in canSetUpPrJobs)
                    {
                        if (_controller.FAProcessJobs.ContainsKey(obj))
                            _controller.FAProcessJobs[obj].ProcessResourceAllocated();                       
                    }
                    break;
                case CrtlJobCMD.CJPause:
                    foreach (string obj in this.CurrentPRJob)
                    {
                        if (_controller.FAProcessJobs.ContainsKey(obj))
                            _controller.FAProcessJobs[obj].RequestPause();
                    }
                    break;
                case CrtlJobCMD.CJResume:
                    foreach (string obj in this.CurrentPRJob)
                    {
                        if (_controller.FAProcessJobs.ContainsKey(obj))
                            _controller.FAProcessJobs[obj].RequestResume();
                    }
                    break;
                case CrtlJobCMD.CJCancel:
                    // Under REMOVEJOBS every current process job is torn down whatever its state;
                    // under any other action the process jobs are left untouched.
                    if (cmdAction == Action.REMOVEJOBS)
                    {
                        foreach (string obj in this.CurrentPRJob)
                        {
                            if (_controller.FAProcessJobs.ContainsKey(obj))
                            {
                                // Held, as the FA monitor may drop the extinct job meanwhile.
                                E40ProcessJob prJob = _controller.FAProcessJobs[obj];
                                _controller.FAProcessJobs[obj].RequestAbort();
                                _controller.FAProcessJobs[obj].AbortComplete();
                                _controller.FAProcessJobs[obj].Terminate();
                                System.Threading.Thread.Sleep(100);
                                prJob.Dispose();
                                _controller.FAProcessJobs.Remove(obj);
                            }
                        }

                    }
                    break;
                case CrtlJobCMD.CJDeselect:
                    break;
                case CrtlJobCMD.CJStop:
                    // With SAVEJOBS, QUEUED jobs stay in FAProcessJobs but are taken out of the
                    // list CurrentPRJob returns before HandlePRJobs runs. For example, a queued
                    // PJ1 is kept while a running PJ2 gets RequestStop; under REMOVEJOBS, PJ1 is
                    // instead destroyed by HandlePRJobs.
                    if (cmdAction == Action.SAVEJOBS)
                    {
                        List<IE40ProcessJob> deleteJobList = new List<IE40ProcessJob>();
                        foreach (string obj in this.CurrentPRJob)
                        {
                            if (!_controller.FAProcessJobs.ContainsKey(obj))
                                continue;

                            if (_controller.FAProcessJobs[obj].PRJobState == PRJobState.QUEUED)
                            {
                                deleteJobList.Add(_controller.FAProcessJobs[obj]);
                            }
                        }

                        foreach (IE40ProcessJob job in deleteJobList)
                        {
                            this.CurrentPrJob.Remove(job);
                            this.CurrentPRJob.Remove(job.objID);
                        }
                    }
                    // CurrentPrJob is rebuilt from the ID list here, so it reflects the removals
                    // above.
                    this.HandlePRJobs(this.CurrentPrJob, cmdAction, PRJobState.STOPPING);
                    break;
                case CrtlJobCMD.CJAbort:
                    // Mirrors CJStop, but HandlePRJobs receives ABORTING, so the remaining process
                    // jobs get RequestAbort instead of RequestStop.
                    if (cmdAction == Action.SAVEJOBS)
                    {
                        List<IE40ProcessJob> deleteJobList = new List<IE40ProcessJob>();
                        foreach (string obj in this.CurrentPRJob)
                        {
                            if (!_controller.FAProcessJobs.ContainsKey(obj))
                                continue;

                            if (_controller.FAProcessJobs[obj].PRJobState == PRJobState.QUEUED)
                            {
                                deleteJobList.Add(_controller.FAProcessJobs[obj]);
                            }
                        }

                        foreach (IE40ProcessJob job in deleteJobList)
                        {
                            this.CurrentPrJob.Remove(job);
                            this.CurrentPRJob.Remove(job.objID);
                        }
                    }
                    this.HandlePRJobs(this.CurrentPrJob, cmdAction, PRJobState.ABORTING);
                    break;
                case CrtlJobCMD.CJHOQ:
                    break;
            }
        }

        /// <summary>
        /// Logs the command name and always answers Successful; the parameters are not read.
        /// </summary>
        public void PRJobCommand(PRCmdName PRCmdName, CmdParameter[] CmdParam, out PRStatus Status)
        {
            _controller.PostLog("E94", objID + "," + PRCmdName.ToString());
            Status = new PRStatus();
            Status.ack = PRAck.Successful;
        }

        /// <summary>
        /// check wether prjob which created from current ctrl job are ready to be executed base on Carrier status
        /// </summary>
        /// <param name="proCtrlList"></param>
        /// <returns></returns>
        private ThreadSafeList<string> CheckPRJobsToSetUp(List<ProcessCtrl> proCtrlList)
        {
            // A process job qualifies when it is in both FAProcessJobs and PRJobQueue, has at
            // least one carrier, and that first carrier is found on a load port with ID and slot
            // map both verified. IDs come back in ProcessingCtrlSpec order.
            ThreadSafeList<string> jobList = new ThreadSafeList<string>();

            foreach (ProcessCtrl prjobStatus in proCtrlList)
            {
                if (_controller.FAProcessJobs.ContainsKey(prjobStatus.PRJobID) 
                    && _controller.PRJobQueue.Contains(prjobStatus.PRJobID))
                {
                    E40ProcessJob prJob = _controller.FAProcessJobs[prjobStatus.PRJobID];
                    E87FA.FACarrier carrier;

                    // Only the first carrier is checked; for carriers C1 and C2, a verified C1 is
                    // enough.
                    if (prJob.Carriers != null && prJob.Carriers.Count != 0
                        && _controller.GetCarrierOnLoadPort(prJob.Carriers[0], out carrier))
                    {
                        if (carrier.CarrierIdStatus == E87FA.CarrierIDStatus.ID_VERIFICATION_OK
                            && carrier.SlotMapStatus == FACore.E87FA.SlotMapStatus.SLOT_MAP_VERIFICATION_OK)
                            jobList.Add(prJob.objID);
                    }
                }
            }
            return jobList;
        }

        public void _TryCJComplete(string CompletedPRJobID)
        {
            // Finishing requires every current process job to be PROCESS_COMPLETE, ABORTED,
            // STOPPED or NO_STATE, and an empty list also counts as finished.
            bool TryCJComplete = true;

            foreach (IE40ProcessJob prJob in this.CurrentPrJob)
            {
                if (prJob.PRJobState == PRJobState.PROCESS_COMPLETE 
                    || prJob.PRJobState == PRJobState.ABORTED 
                    || prJob.PRJobState == PRJobState.STOPPED
                    || prJob.PRJobState == PRJobState.NO_STATE)
                    continue;

                TryCJComplete = false;
                break;
            }

            // Chooses the end message by control job state: Queued cancels; Paused resumes and
            // then posts COMPLETED without checking; Completed terminates; Selected and
            // WaitingForStart abort; any other state completes.
            if (TryCJComplete)
            {
                if (this.State == CtrlJobState.Queued)
                    m_CtrlJobStateMachine.CheckToPostMessage(MessageName.CANCEL);
                else if (this.State == CtrlJobState.Paused)
                {
                    m_CtrlJobStateMachine.CheckToPostMessage(MessageName.RESUME);
                    m_CtrlJobStateMachine.PostMsg(MessageName.COMPLETED);
                }
                else if (this.State == CtrlJobState.Completed)
                {
                    m_CtrlJobStateMachine.Terminate();
                }
                else if (this.State == CtrlJobState.Selected
                    || this.State == CtrlJobState.WaitingForStart)
                    m_CtrlJobStateMachine.CheckToPostMessage(MessageName.ABORT);
                else                    
                    m_CtrlJobStateMachine.CheckToPostMessage(MessageName.COMPLETED);
            }
        }

    }

    /// <summary>
    /// Attribute-list keys for the control job. ProcessOrderManagement stores under the text
    /// "ProcessOrderMgmt", and CtrlJobID is not published in Names.
    /// </summary>
    public class ATTRIBUTE : E39FA.ATTRIBUTE
    {
        public const string CtrlJobID = "CtrlJobID";
        public const string CarrierInputSpec = "CarrierInputSpec";
        public const string CurrentPRJob = "CurrentPRJob";
        public const string DataCollectionPlan = "DataCollectionPlan";
        public const string MtrlOutByStatus = "MtrlOutByStatus";
        public const string MtrlOutSpec = "MtrlOutSpec";
        public const string PauseEvent = "PauseEvent";
        public const string PRJobStatusList = "PRJobStatusList";
        public const string ProcessingCtrlSpec = "ProcessingCtrlSpec";
        public const string ProcessOrderManagement = "ProcessOrderMgmt";
        public const string StartMethod = "StartMethod";
        public const string State = "State";

        //the only one not from CtrlJob class
        public const string QueueEnable = "QueueEnable";

        /// <summary>
        /// Appends the twelve control job attribute names after the base names.
        /// </summary>
        public override List<string> Names
        {
            get
            {
                List<string> strs = base.Names;
                strs.InsertRange(strs.Count, new string[]{
					CarrierInputSpec, 
					CurrentPRJob, 
					DataCollectionPlan, 
					MtrlOutByStatus, 
					MtrlOutSpec, 
					PauseEvent,
					PRJobStatusList,
					ProcessingCtrlSpec, 
					ProcessOrderManagement, 
					StartMethod, 
					State,
                    QueueEnable});
                return strs;
            }
        }
    }

    /// <summary>
    /// Names of the eight control job services, appended after the base service names.
    /// </summary>
    public class SERVICE : E39FA.SERVICE
    {
        public const string CJStart = "CJStart";
        public const string CJPause = "CJPause";
        public const string CJResume = "CJResume";
        /// <summary>
        /// This value matches the plain text "CJCancel".
        /// </summary>
        public const string CJCancel = "CJCancel";
        public const string CJDeselect = "CJDeselect";
        public const string CJStop = "CJStop";
        public const string CJAbort = "CJAbort";
        public const string CJHOQ = "CJHOQ";


        public override List<string> Names
        {
            get
            {
                List<string> strs = base.Names;
                strs.InsertRange(strs.Count, new string[] 
                    {
                        CJStart,
                        CJPause,
                        CJResume,
                        CJCancel,
                        CJDeselect,
                        CJStop,
                        CJAbort,
                        CJHOQ
                    });
                return strs;
            }
        }
    }

    /// <summary>
    /// Gives each service its parameter names. CJCancel, CJStop and CJAbort also take Action, which
    /// TriggerCJCommandTransition reads as REMOVEJOBS or SAVEJOBS.
    /// </summary>
    public class SERVICEPARAMETER : E39FA.SERVICEPARAMETER
    {
        public const string OBJACK = "OBJACK";
        public const string Action = "Action";
        public const string CtrlJobID = "CtrlJobID";
        public const string Status = "Status";

        public override ServiceParameterDefList Names
        {
            get
            {
                ServiceParameterDefList defList = base.Names;

                defList.Add(SERVICE.CJStart, new List<string>(new string[] { SERVICEPARAMETER.CtrlJobID }));
                defList.Add(SERVICE.CJPause, new List<string>(new string[] { SERVICEPARAMETER.CtrlJobID }));
                defList.Add(SERVICE.CJResume, new List<string>(new string[] { SERVICEPARAMETER.CtrlJobID }));
                defList.Add(SERVICE.CJCancel, new List<string>(new string[] { SERVICEPARAMETER.CtrlJobID, SERVICEPARAMETER.Action }));
                defList.Add(SERVICE.CJDeselect, new List<string>(new string[] { SERVICEPARAMETER.CtrlJobID }));
                defList.Add(SERVICE.CJStop, new List<string>(new string[] { SERVICEPARAMETER.CtrlJobID, SERVICEPARAMETER.Action }));
                defList.Add(SERVICE.CJAbort, new List<string>(new string[] { SERVICEPARAMETER.CtrlJobID, SERVICEPARAMETER.Action }));
                defList.Add(SERVICE.CJHOQ, new List<string>(new string[] { SERVICEPARAMETER.CtrlJobID }));

                return defList;
            }
        }
    }
}
