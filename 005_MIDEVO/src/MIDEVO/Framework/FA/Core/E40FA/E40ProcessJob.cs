/*
 * Keeps a process job's identity and attributes and forwards its control requests to a state
 * machine. The constructor fixes the ID and seeds the attribute list. InitPRJob must run before
 * any Request method, because each one posts to _e40sm. The conditioning steps hand this job to
 * the callback given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.FAControl;

namespace MIDEVO.Framework.FA.Core.E40FA
{
    /// <summary>
    /// The process job as FA keeps it (the job data and life cycle are in 004's
    /// PRDataStructures.cs): its attributes are held in attrSettingList, its state in an
    /// E40_PRJobStateMachine started by InitPRJob, and its conditioning steps go to the callback.
    /// </summary>
    public partial class E40ProcessJob : IE40ProcessJob
    {
        private readonly IE40PRJobCallBack _callback;
        private readonly FAJobController _controller;

        /// <summary>
        /// The same objId becomes objID, ObjtID and the ObjID attribute, so a lookup by property
        /// and a lookup by attribute agree.
        /// </summary>
        public E40ProcessJob(string objId, IE40PRJobCallBack callback, FAJobController controller)
        {
            objID = objId;
            ObjtID = objId;
            ObjType = "ProcessJob";
            CreateTime = DateTime.Now;
            _callback = callback;
            _controller = controller;
            attrSettingList = new AttrSettingList();
            attrSettingList.Add(E39FA.ATTRIBUTE.ObjID, objId);
            attrSettingList.Add(E39FA.ATTRIBUTE.ObjType, ObjType);
        }

        public string objID { get; }
        public AttrSettingList attrSettingList { get; }
        public int handle { get; }
        public string ControlJobID { get; set; }

        public PRJobState PRJobState
        {
            get { return PJstate; }
        }

        /// <summary>
        /// The IDs of the carriers named in the material list.
        /// </summary>
        public List<string> Carriers
        {
            // With no material list this gives an empty list rather than null; a carrier named by
            // two entries appears twice.
            get { return (PRMtlNameList ?? new PRMtlName[0]).Select(m => m.CarrierID).ToList(); }
        }

        public void InitPRJob()
        {
            InitSM();
        }

        /// <summary>
        /// Each Request method only posts a message and returns the state machine's answer; the
        /// state change itself happens there, not here.
        /// </summary>
        public bool RequestStart()
        {
            return _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.JobStartRequest);
        }

        public bool RequestStop()
        {
            return _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.StopJobRequest);
        }

        public bool RequestPause()
        {
            return _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.PauseJobRequest);
        }

        public bool RequestResume()
        {
            return _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.ResumeJob);
        }

        public bool RequestAbort()
        {
            return _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.AbortJobRequest);
        }

        public bool AbortComplete()
        {
            return _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.JobAborted);
        }

        /// <summary>
        /// Stops the state machine.
        /// </summary>
        public void Terminate()
        {
            // The null-conditional lets Terminate run on a job whose InitPRJob was never called.
            _e40sm?.Terminate();
        }

        /// <summary>
        /// This only clears the attributes and leaves the state machine running, so Terminate must
        /// still be called separately.
        /// </summary>
        public void Dispose()
        {
            attrSettingList.Clear();
        }

        /// <summary>
        /// The three conditioning steps return the callback's result unchanged; FAJobController is
        /// stored but not used by them.
        /// </summary>
        public bool PerformPreConditioning()
        {
            return _callback.PerformPreConditioning(this);
        }

        public bool InformProcessStart()
        {
            return _callback.InformProcessStart(this);
        }

        public bool PerformPostConditioning()
        {
            return _callback.PerformPostConditioning(this);
        }

        private object GetMemberAttr(string key)
        {
            // A missing key yields null, so an attribute stored as null looks the same as an
            // absent one.
            return attrSettingList.TryGetValue(key, out object value) ? value : null;
        }
    }
}
