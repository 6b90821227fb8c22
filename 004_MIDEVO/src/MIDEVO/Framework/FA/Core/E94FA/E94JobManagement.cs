using System.Xml.Serialization;

namespace MIDEVO.Framework.FA.Core.E94FA
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using MIDEVO.Framework.Common.CommonData;
    using FabConnect;
    using MIDEVO.Framework.FA.Core.FAControl;
    using Torrozo.Core.RT.Event;
    using MIDEVO.Framework.FA.Core.E40FA;
    using MIDEVO.Framework.RT.EquipmentLibrary.HW.Elements;
    using MIDEVO.Framework.RT.EquipmentLibrary.LogicalPort;
    using MIDEVO.Framework.FA.Core.E40FA.PRJob;
    using Torrozo.Core.RT.OperationCenter;

    // The MtrlOutSpecPair structure pairs the CarrierId, with a specific set of slots of the substrates from that carrier
    public struct MtrlOutSpecPair
    {
        /// <summary>
        /// Source and destination data are kept as separate lists. The slots in sourceSlots are
        /// assumed to line up by position with those in destSlots.
        /// </summary>
        public string sourceCarID { get; set; }
        public string DestCarID { get; set; }
        public List<int> sourceSlots { get; set; }
        public List<int> destSlots { get; set; }
    }

    [Serializable]
    [DataContract]
    public class E94ControlJob : NotifiableItem
    {
        /// <summary>
        /// // The ObjID of the system map of the ControlJob
        /// </summary>
        [DataMember]
        public string ObjType { get; set; }

        /// <summary>
        /// the ID of the ControlJob
        /// </summary>                               
        [DataMember]
        public string ObjtID { get; set; }
        /// <summary>
        /// Allows the host to send specific process recipe (or all process recipes) to the equipment and specify the order of their execution
        /// MtrlOutByStatus uses this to return specific info
        /// </summary>
        [DataMember]
        public List<string> CurrentPRJob { get; set; }

        /// <summary>
        ///  Name of the data collection plan to be used during the processing of the substrates
        /// </summary>        
        [DataMember]
        public string DataCollectionPlan { get; set; }

        /// <summary>
        /// Specifies a list of Carrier IDs whose substrates can be processed within this ControlJob
        /// </summary>
        [DataMember]
        public List<string> CarrierIputSpec { get; set; }

        /// <summary>
        /// A pair of a CarrierID, with a specif set of slots of substrates from that carrier.
        /// </summary>
        [DataMember]
        public List<MtrlOutSpecPair> MtrlOutSpec { get; set; }

        /// <summary>
        /// The pause event enables or disables the ControlJob to be paused
        /// </summary>
        [DataMember]
        public List<int> PauseEvent { get; set; }

        /// <summary>
        /// Controls the process environment
        /// </summary>
        [DataMember]
        public List<string> ProcessingCtrlSpec { get; set; }

        /// <summary>
        /// Controls the order in which the processing of the substrates is executed
        /// </summary>
        [DataMember]
        public ProcessOrderManagement ProcessingOrderMgmt { get; set; }

        /// <summary>
        /// The startMethod enables or disables the use of substrate processing with a start(true), or khothout a star at the controlJobs(false)
        /// </summary>
        [DataMember]
        public bool StartMethod { get; set; }

        /// <summary>
        /// Created only by InitSM. Until InitSM runs, reading state or calling any job method
        /// throws NullReferenceException.
        /// </summary>
        private E94_ControlJobStateMachine _E94SM;

        /// <summary>
        /// The state of this control job.
        /// </summary>
        [DataMember]
        public ControlJobState state
        {
            get { return _E94SM.CJState; }
        }

        [DataMember]
        public DateTime CreateTime { get; set; }

        [DataMember]
        public DateTime CompleteTime { get; set; }

        /// <summary>
        /// Call this once ObjtID is set. The state machine takes the job ID for its name when it is
        /// built, so a later change to ObjtID is not reflected there.
        /// </summary>
        public void InitSM()
        {
            _E94SM = new E94_ControlJobStateMachine(this);
            _E94SM.Initialize();
        }
        ///***************E94 SM***************/
        public bool CancelJob()
        {
            // Each of these methods returns false and leaves the job as it is when the current
            // state has no transition for the message.
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.CancelJobRequest);
        }

        public bool PauseJob()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.PauseJobRequest);
        }

        public bool ProcessResourceReady()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.ProcessResourceReady);
        }

        public bool MaterialArrived()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.MaterialArrived);
        }

        public bool ProcessComplete()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.ProcessCompleted);
        }

        /// <summary>
        /// This posts the same message as ProcessComplete, so the two calls behave the same.
        /// </summary>
        public bool CJComplete()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.ProcessCompleted);
        }

        public bool CJStop()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.StopJobRequest);
        }

        public bool CJAbort()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.AbortJobRequest);
        }

        public bool CJDeselect()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.DeselectedRequest);
        }

        public bool CJResume()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.ResumeJobRequest);
        }

        public bool CJStart()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.StartJobRequest);
        }

        public bool MaterialRemoved()
        {
            return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.MaterialRemoved);
        }

        /// <summary>
        /// StartMethod true sends the job from SELECTED straight to EXECUTING. False makes it stop
        /// in WAITING_FOR_START until CJStart is called.
        /// </summary>
        public bool MaterialReadyForProcessing()
        {

            if (StartMethod)
                return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.Selected_Executing);
            else
                return _E94SM.CheckToPostMessage((int)E94_ControlJobStateMachine.ControlJobMsg.Selected_WFS);
        }
    }

}
