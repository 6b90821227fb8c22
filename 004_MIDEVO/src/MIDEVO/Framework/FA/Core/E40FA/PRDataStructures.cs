/*
 * Defines the E40 process job as a notifiable item whose job data sits in an attribute store keyed
 * by the ATTRIBUTE names below, and whose state lives in an E40_PRJobStateMachine. After InitSM
 * has created and initialized that machine, each event method posts one ProcessJobMsg to it
 * through CheckToPostMessage, and PJstate reads the current state back. The ATTRIBUTE, SERVICE and
 * SERVICEPARAMETER classes extend their E39 bases by appending E40 attribute names, service names
 * and per-service parameter lists. PRJobList and PRStatus carry job states and acknowledgement
 * results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.Common.FAServices.SecsDataAttribute;
using System.Runtime.Serialization;
using MIDEVO.Framework.FA.Core.E39FA;

namespace MIDEVO.Framework.FA.Core.E40FA
{
    [Serializable()]
    [DataContractAttribute]
    public partial class E40ProcessJob : NotifiableItem
    {
        /// <summary>
        /// Unlike most properties below, ObjType and ObjtID are plain auto-properties, so they
        /// bypass GetMemberAttr and the attribute store.
        /// </summary>
        [DataMemberAttribute]
        public string ObjType { get; set; }
        [DataMemberAttribute]
        public string ObjtID { get; set; }
        /// <summary>
        /// Read from and written to the attribute store under ATTRIBUTE.PauseEvent. Inside this
        /// namespace ATTRIBUTE resolves to the E40 class below rather than the E39 one, so the key
        /// used is "PRPauseEvent". When GetMemberAttr gives null, reference-typed properties like
        /// this one return null.
        /// </summary>
        [DataMemberAttribute]
        public int[] PauseEvent { get { return (int[])GetMemberAttr(ATTRIBUTE.PauseEvent); } private set { attrSettingList[ATTRIBUTE.PauseEvent] = value; } }
        [DataMemberAttribute]
        public PRMtlName[] PRMtlNameList { get { return (PRMtlName[])GetMemberAttr(ATTRIBUTE.PRMtlNameList); } private set { attrSettingList[ATTRIBUTE.PRMtlNameList] = value; } }
        /// <summary>
        /// For value types the getter substitutes a fallback when the store yields null. An unset
        /// PRMtlType therefore reads as default(PRMtlType) instead of failing on the unboxing cast.
        /// </summary>
        [DataMemberAttribute]
        public PRMtlType PRMtlType { get { return (PRMtlType)(GetMemberAttr(ATTRIBUTE.PRMtlType) ?? default(PRMtlType)); } private set { attrSettingList[ATTRIBUTE.PRMtlType] = value; } }
        /// <summary>
        /// An unset value reads as false, which sends MaterialReadyForProcessing down the
        /// Setup_WFStart branch.
        /// </summary>
        [DataMemberAttribute]
        public bool PRProcessStart { get { return (bool)(GetMemberAttr(ATTRIBUTE.PRProcessStart) ?? false); } private set { attrSettingList[ATTRIBUTE.PRProcessStart] = value; } }
        [DataMemberAttribute]
        public PRRecipeMethod PRRecipeMethod { get { return (PRRecipeMethod)(GetMemberAttr(ATTRIBUTE.PRRecipeMethod) ?? default(PRRecipeMethod)); } private set { attrSettingList[ATTRIBUTE.PRRecipeMethod] = value; } }
        [DataMemberAttribute]
        public string RecID { get { return (string)GetMemberAttr(ATTRIBUTE.RecID); } private set { attrSettingList[ATTRIBUTE.RecID] = value; } }
        [DataMemberAttribute]
        public RecipeVariable[] RecVariableList { get { return (RecipeVariable[])GetMemberAttr(ATTRIBUTE.RecVariableList); } private set { attrSettingList[ATTRIBUTE.RecVariableList] = value; } }
        /// <summary>
        /// Taken from the state machine, so it reports NO_STATE until InitSM has run. The setter is
        /// there for the data contract only; a state read back is not kept.
        /// </summary>
        [DataMemberAttribute]
        public PRJobState PJstate
        {
            get
            {
                // Guards reads made before InitSM, such as during serialization of a freshly
                // created job.
                if (_e40sm == null) return PRJobState.NO_STATE;
                return _e40sm.CurrentPjState;
            }
            private set { }
        }
        [DataMemberAttribute]
        public DateTime CreateTime { get; set; }
        [DataMemberAttribute]
        public DateTime CompleteTime { get; set; }

        /// <summary>
        /// Null until InitSM runs. Every event method below dereferences it without a check, so
        /// calling one of them first throws NullReferenceException.
        /// </summary>
        private E40_PRJobStateMachine _e40sm;
        /// <summary>
        /// Builds the machine around this job and _controller, then initializes it. Calling it
        /// again replaces the machine, and PJstate reports the new machine's state from then on.
        /// </summary>
        public void InitSM()
        {
            _e40sm = new E40_PRJobStateMachine(this, _controller);
            _e40sm.Initialize();
        }

        public void ProcessResourceAllocated()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.ProcessResourceAllocated, null);
        }
        /// <summary>
        /// Posts the same ProcessResourceAllocated message as ProcessResourceAllocated does.
        /// </summary>
        public void MaterialPresentAndResourceReady()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.ProcessResourceAllocated, null);
        }
        /// <summary>
        /// Maps the wafer start to the machine's JobStartRequest message.
        /// </summary>
        public void WaferProcessStart()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.JobStartRequest, null);
        }
        /// <summary>
        /// PRProcessStart picks the event: true posts Setup_Processing, false posts
        /// Setup_WFStart.
        /// </summary>
        public void MaterialReadyForProcessing()
        {
            if (this.PRProcessStart == true)
                _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.Setup_Processing, null);
            else
                _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.Setup_WFStart, null);
        }
        public void WaferProcessComplete()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.ProcessComplete, null);
        }
        public void MaterialRemoved()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.MaterialRemoved, null);
        }
        /// <summary>
        /// The stop, abort, pause, resume and terminate requests and their completion notices pass
        /// an empty argument array. The material and processing events above pass null instead.
        /// </summary>
        public void StopPJ()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.StopJobRequest, new object[0]);
        }
        public void PJStopped()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.JobStopped, new object[0]);
        }
        public void AbortPJ()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.AbortJobRequest, new object[0]);
        }
        public void PJAborted()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.JobAborted, new object[0]);
        }
        public void PausePJ()
        {
            _e40sm.CheckToPostMessage( (int)E40_PRJobStateMachine.ProcessJobMsg.PauseJobRequest, new object[0]);
        }
        public void PJPaused()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.JobPaused, new object[0]);
        }
        public void ResumePJ()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.ResumeJob, new object[0]);
        }
        public void TerminatePJ()
        {
            _e40sm.CheckToPostMessage((int)E40_PRJobStateMachine.ProcessJobMsg.JobTerminate, new object[0]);
        }

    }
    /// <summary>
    /// As a struct, a default instance has CarrierID and SlotID both null; no list is created for
    /// SlotID.
    /// </summary>
    public struct ProcessMaterialName
    {
        [SecsDataElement]
        public string CarrierID { get; set; }
        [SecsDataElement]
        public List<Int32> SlotID { get; set; }
    }


    /// <summary>
    /// Extends the E39 attribute catalogue with the process-job attribute keys. E40ProcessJob's
    /// properties resolve their store keys here.
    /// </summary>
    public class ATTRIBUTE : MIDEVO.Framework.FA.Core.E39FA.ATTRIBUTE
    {
        public override List<string> Names
        {
            get
            {
                var names = base.Names;
                // InsertRange at names.Count appends, so the nine E40 names follow every E39 name
                // in their declared order.
                names.InsertRange(names.Count, new string[] { PauseEvent, PRJobState, PRMtlNameList, PRMtlType, PRProcessStart, PRRecipeMethod, RecID, RecVariableList, Substrates });
                return names;
            }
        }
        /// <summary>
        /// The key string differs from the constant's name; the PauseEvent property stores its
        /// value under this string.
        /// </summary>
        public const string PauseEvent = "PRPauseEvent";
        public const string PRJobState = "PRJobState";
        public const string PRMtlNameList = "PRMtlNameList";
        public const string PRMtlType = "PRMtlType";
        public const string PRProcessStart = "PRProcessStart";
        public const string PRRecipeMethod = "PRRecipeMethod";
        public const string RecID = "RecID";
        public const string RecVariableList = "RecVariableList";
        public const string Substrates = "Substrates";

    }
    /// <summary>
    /// Appends the twelve E40 service names to the E39 service list, in the same way
    /// ATTRIBUTE.Names does.
    /// </summary>
    public class SERVICE : MIDEVO.Framework.FA.Core.E39FA.SERVICE
    {
        public override List<string> Names
        {
            get
            {
                var names = base.Names;
                names.InsertRange(names.Count, new string[] { PRGetAllJobs, PRGetSpace, PRJobAlert, PRJobCommand, PRJobCreate, PRiobCreateEnh, PRJobDequeue, PRJobEvent, PRJobMultiCreate, PRJobSetRecipevariable, PRJobsetStartMethod, PRSetMtrlOrder });
                return names;
            }
        }
        public const string PRGetAllJobs = "PRGetAllJobs";
        public const string PRGetSpace = "PRGetSpace";
        public const string PRJobAlert = "PRJobAlert";
        public const string PRJobCommand = "PRJobCommand";
        public const string PRJobCreate = "PRJobCreate";
        public const string PRiobCreateEnh = "PRiobCreateEnh";
        public const string PRJobDequeue = "PRJobDequeue";
        public const string PRJobEvent = "PRJobEvent";
        public const string PRJobMultiCreate = "PRJobMultiCreate";
        public const string PRJobSetRecipevariable = "PRJobSetRecipevariable";
        public const string PRJobsetStartMethod = "PRJobsetStartMethod";
        public const string PRSetMtrlOrder = "PRSetMtrlOrder";
    }
    /// <summary>
    /// Maps each E40 service name to the ordered list of its parameter names, added on top of the
    /// E39 entries.
    /// </summary>
    public class SERVICEPARAMETER : MIDEVO.Framework.FA.Core.E39FA.SERVICEPARAMETER
    {
        public override ServiceParameterDefList Names
        {
            get
            {
                var names = base.Names;
                // The keys come from the SERVICE constants, so each entry here matches a name that
                // SERVICE.Names lists.
                names.Add(SERVICE.PRJobCreate, new List<string>() { PRJobID, PRMtlType, PRMtlName, PRRecipe, PRProcessStart, PRRecipeMethod, RecID, RecipeVariable });
                names.Add(SERVICE.PRiobCreateEnh, new List<string>() { PRJobID, PRMtlType, PRMtlName, PRRecipe, PRProcessStart, PRPauseEvent });
                names.Add(SERVICE.PRJobMultiCreate, new List<string>() { PRJobID, PRMtlType, PRMtlName, PRRecipe, PRProcessStart, PRPauseEvent });
                names.Add(SERVICE.PRJobDequeue, new List<string>() { PRJobIDList });
                names.Add(SERVICE.PRJobCommand, new List<string>() { PRJobID, PRCmdName, CmdParameter });
                names.Add(SERVICE.PRJobAlert, new List<string>() { Timestamp, PRJobID, PRJobMilestone, PRStatus });
                names.Add(SERVICE.PRJobEvent, new List<string>() { PREventID, Timestamp, PRJobID, PREventData });
                names.Add(SERVICE.PRJobSetRecipevariable, new List<string>() { PRJobID, RecipeVariable });
                names.Add(SERVICE.PRJobsetStartMethod, new List<string>() { PRJobIDList, PRProcessStart });
                names.Add(SERVICE.PRGetAllJobs, new List<string>() { PRJobIDList });
                // PRGetSpace is registered with an empty parameter list rather than being left
                // out.
                names.Add(SERVICE.PRGetSpace, new List<string>() { });
                names.Add(SERVICE.PRSetMtrlOrder, new List<string>() { PRMtrlOrder });
                return names;
            }
        }

        public const string CmdParameter = "CmdParameter";
        public const string CmdParmName = "CmdParmName";
        public const string CmdPannValue = "CmdPannValue";
        public const string PRAck = "PRAck";
        public const string PRCmdName = "PRCmdNanie";
        public const string PREventData = "PREveutData";
        public const string PREventID = "PREveiitID";
        public const string PRJobID = "PRJobID";
        public const string PRJobIDList = "PRJobIDList";
        public const string PRJobList = "PRJobList";
        public const string PRJobMilestone = "PRJobMilestone";
        public const string PRJobSpace = "PRJobSpace";
        public const string PRJobState = "PRJobState";
        public const string PRMtlName = "PRMtlName";
        public const string PRMtlType = "PRMtlType";
        public const string PRMtrlOrder = "PRMtrlOrder";
        public const string PRPauseEvent = "PRPauseEvent";
        public const string PRProcessStart = "PRProcessStart";
        public const string PRRecipe = "PRRecipe";
        public const string PRRecipeMethod = "PRRecipeMethod";
        public const string PRStatus = "PRStatus";
        public const string RecID = "RecID";
        public const string RecipeVariable = "RecipeVariable";
        public const string RecipeVarName = "RecipeVarName";
        public const string RecipeVarValue = "RecipeVarValue";
        public const string Timestamp = "Timestamp";
    }

    /// <summary>
    /// Keyed by process job ID, with one state per job, so a job ID can appear only once.
    /// </summary>
    [Description("List of process job identifiers and their states.")]
    public class PRJobList : Dictionary<string, PRJobState>
    {
    }

    [Description("Reports the acceptance or rejection of a requested operation.")]
    public class PRStatus
    {
        /// <summary>
        /// Creates an empty status list so callers can add errors without a null check. ack keeps
        /// its default value until it is set.
        /// </summary>
        public PRStatus()
        {
            status = new List<Status>();
        }

        [Description("Indication of acceptance to perform the job.")]
        public PRAck ack;

        [Description("Error information, required if PRAck is unsuccessful.")]
        public List<Status> status;
    }
}
