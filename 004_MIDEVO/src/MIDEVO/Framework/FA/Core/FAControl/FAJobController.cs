/*
 * Keeps the equipment's E40 process jobs and E94 control jobs, plus one E87 carrier object per
 * load port, and moves them through their state changes for the host link. Initialize loads the
 * GEM model for the equipment, publishes job lists, queue space and link status to the data
 * center, registers operation handlers and declares the event names. Host requests and
 * operation-center commands reach the jobs through thin wrappers that look a job up by ID and
 * return false when it is not stored. A repeated pass, MonitorJob or MonitorSorterJob, prunes
 * finished jobs, advances pooled and queued jobs once a carrier's ID and slot map are verified,
 * and hands ready material pairs to the job callback or to a StartRecipe operation. Carrier
 * locations from CarrierManager are used both as load-port dictionary keys and as ModuleName
 * names, so the two naming schemes have to agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FACore;
using FACore.E87FA;
using MIDEVO.Framework.Common.Equipment;
using MIDEVO.Framework.FA.Core.E40FA;
using MIDEVO.Framework.FA.Core.E94FA;
using MIDEVO.Framework.FA.Core.FAInterface;

using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.Util;

using FabConnect.SecsGemInterface.Common;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase;

namespace MIDEVO.Framework.FA.Core.FAControl
{
    /// <summary>
    /// Acts as its own host callback: both Initialize overloads pass this instance to the base
    /// Initialize together with the model file path, so the base holds this object as its callback
    /// target and the interface methods further down answer through it.
    /// </summary>
    public class FAJobController: FAHost ,IHostCallBack
    {
        /// <summary>
        /// Optional equipment-side callback, null until JobCallBack is assigned. Every use in this
        /// class checks it for null first, so without it recipe lists come back empty, pooled and
        /// executing jobs are not assigned to the equipment, and ExecuteFACommand returns false.
        /// </summary>
        private IJobControlCallBack m_jobcallback=null;
        /// <summary>
        /// Plain read and write access to the callback; nothing else happens on assignment, so a
        /// callback set later takes effect on the next monitoring pass or host request.
        /// </summary>
        public IJobControlCallBack JobCallBack
        {
            get { return m_jobcallback; }
            set { m_jobcallback = value; }
        }

        /// <summary>
        /// Process jobs keyed by their ObjtID. PJEnhCreat swaps this field for a fresh dictionary
        /// whenever it is empty, so code that needs current contents should read FAProcessJobs
        /// again rather than keep a reference taken earlier.
        /// </summary>
        private Dictionary<string, E40ProcessJob> _processJobs = new Dictionary<string, E40ProcessJob>();
        /// <summary>
        /// Control jobs keyed by ObjtID; CJCreate replaces the instance when it is empty, in the
        /// same way as the process-job dictionary.
        /// </summary>
        private Dictionary<string, E94ControlJob> _controlJobs = new Dictionary<string, E94ControlJob>();
        /// <summary>
        /// Load-port carrier objects keyed by port name, null until one of the Initialize overloads
        /// runs. Lookups index it directly, so the key must match both the location string that
        /// CarrierManager returns and the ModuleName member name used by the port-number methods;
        /// an unmatched name throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, FACore.E87FA.CarrierOnLPObject<ILoadPort>> _faloadports;
        /// <summary>
        /// Exposes the field itself, not a copy, so callers see and can change the same dictionary
        /// the monitoring pass reads.
        /// </summary>
        public Dictionary<string, FACore.E87FA.CarrierOnLPObject<ILoadPort>> FAloadports
        {
            get { return _faloadports; }
        }
        /// <summary>
        /// Returns the live process-job dictionary; after PJEnhCreat swaps it, a reference obtained
        /// earlier no longer reflects new jobs.
        /// </summary>
        public Dictionary<string, E40ProcessJob> FAProcessJobs
        {
            get { return _processJobs; }
        }
        /// <summary>
        /// Returns the live control-job dictionary, subject to the same swap by CJCreate.
        /// </summary>
        public Dictionary<string, E94ControlJob> FAControlJobs
        {
            get { return _controlJobs; }
        }

        /// <summary>
        /// Set by both Initialize overloads from equipName; the model file path is built from the
        /// parameter directly, not from this property.
        /// </summary>
        string _equipmentName
        {
            get;
            set;
        }

        /// <summary>
        /// Overload that takes explicit port numbers and names: each entry becomes a
        /// CarrierOnLPObject constructed with the integer key and stored under the string value,
        /// e.g. {1:"LP1", 2:"LP2"} yields two ports keyed "LP1" and "LP2". It also publishes
        /// PortTransferStateList, which the count-based overload does not.
        /// </summary>
        public void Initialize(string equipName, Dictionary<int, string> lpDictionary)
        {
            _equipmentName = equipName;

            // The model path is the config directory, then equipName, then "GemModel.xml", joined
            // with no separator in between, e.g. equipName "X" gives the config directory followed
            // by "XGemModel.xml".
            Initialize(this, Torrozo.Common.Util.PathManager.GetCfgDir() + equipName + "GemModel.xml");

            // The three operation names are bound to the private handlers that take an object
            // array; the public overloads with the same names take two strings and are meant for
            // direct calls from code.
            Torrozo.Core.RT.OperationCenter.OP.Subscribe("FACommand", InvokeFaCommand);
            Torrozo.Core.RT.OperationCenter.OP.Subscribe("FAControlJobsOperation", InvokeControlJobOperation);
            Torrozo.Core.RT.OperationCenter.OP.Subscribe("FAProcessJobsOperation", InvokeProcessJobOperation);

            // Each data item is registered as a lambda, so the link, control and spooling values
            // are read from the base class at poll time instead of being captured once here.
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "CommunicationStatus", () => { return FaCommunicationState; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "ControlStatus", () => { return FaControlState; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "ControlSubStatus", () => { return FaControlSubState; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "SpoolingState", () => { return SpoolingState; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "SpoolingActual", () => { return SpoolingActual; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "SpoolingTotal", () => { return SpoolingTotal; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "SpoolingFullTime", () => { return SpoolingFullTime; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "SpoolingStartTime", () => { return SpoolingStartTime; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "IsSpoolingEnable", () => { return IsSpoolingEnable; });

            //Subscribe event
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_CREATED, "PJ_CREATED"));
            // Declares every event name this equipment can raise, each paired with a description
            // string: first process-job and control-job transitions named by CEIDName constants,
            // then GEM link, alarm, spooling and recipe events, E87 load-port and carrier events,
            // E90 substrate events, and equipment-specific events.
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_SETTINGUP, "PJ_SETTINGUP"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_WAITINGFORSTART, "PJ_WAITINGFORSTART"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_PROCESSING_4, "PJ_PROCESSING_4"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_PROCESSING_5, "PJ_PROCESSING_5"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_PRCOMPLETED, "PJ_PRCOMPLETED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_COMPLETED, "PJ_COMPLETED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_PAUSING, "PJ_PAUSING"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_PAUSED, "PJ_PAUSED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_RESUMED, "PJ_RESUMED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_STOPPING_11, "PJ_STOPPING_11"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_STOPPING_12, "PJ_STOPPING_12"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_ABORTING_13, "PJ_ABORTING_13"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_ABORTING_14, "PJ_ABORTING_14"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_ABORTING_15, "PJ_ABORTING_15"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_ABORTED, "PJ_ABORTED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_STOPPED, "PJ_STOPPED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_CANCELED, "PJ_CANCELED"));
            // Control-job transition events; like the process-job ones above, their names come
            // from CEIDName constants rather than literals.
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_CREATED, "CJ_CREATED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_CANCELED, "CJ_CANCELED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_SELECTED, "CJ_SELECTED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_DESELECT, "CJ_DESELECT"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_EXECUTING_5, "CJ_EXECUTING_5"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_WAITINGFORSTART, "CJ_WAITINGFORSTART"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_EXECUTING_7, "CJ_EXECUTING_7"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_PAUSED, "CJ_PAUSED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_RESUMED, "CJ_RESUMED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_COMPLETED, "CJ_COMPLETED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_STOPPED, "CJ_STOPPED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_ABORTED, "CJ_ABORTED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_DELETED, "CJ_DELETED"));
            // From here the event names are string literals, so the exact text, including case and
            // any embedded spaces, is the name that gets registered.
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "OFFLINE", "GEM: OFFLINE"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LOCAL", "GEM: LOCAL"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "REMOTE", "GEM: REMOTE"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "OP_COMMAND", "GEM: OP_COMMAND"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PROC_START", "GEM: PROC_START"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PROC_COMP", "GEM: PROC_COMP"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PROC_STOP", "GEM: PROC_STOP"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PROC_CHANGED", "GEM: PROC_CHANGED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "ALRM_DTC", "GEM: ALRM_DTC"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "ALRM_CLR", "GEM: ALRM_CLR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "ECCHANGED", "GEM: ECCHANGED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "MTLHARV", "GEM: MTLHARV"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "MTLHRMV", "GEM: MTLHRMV"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "SPLACTIVATED", "GEM: SPLACTIVATED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "SPLDEACTIVATED", "GEM: SPLDEACTIVATED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "SPLTRSFAIL", "GEM: SPLTRSFAIL"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "MSG_RECOGNITION", "GEM: MSG_RECOGNITION"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "RCP_CREATED", "GEM: RCP_CREATED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "RCP_CHANGED", "GEM: RCP_CHANGED"));
            // E87 load-port transfer, carrier ID, slot map, accessing, reservation, association
            // and access-mode transitions, followed by carrier handling events such as clamp, dock
            // and carrier ID read or write.
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_NtoO", "E87:Load Port Transfer State LPT_NtoO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_NtoI", "E87:Load Port Transfer State LPT_NtoI"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_OtoI", "E87:Load Port Transfer State LPT_OtoI"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_ItoO", "E87:Load Port Transfer State LPT_ItoO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_ItoTR", "E87:Load Port Transfer State LPT_ItoTR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_ItoTB", "E87:Load Port Transfer State LPT_ItoTB"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_TRtoRTL", "E87:Load Port Transfer State LPT_TRtoRTL"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_TRtoRTU", "E87:Load Port Transfer State LPT_TRtoRTU"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_RTLtoTB", "E87:Load Port Transfer State LPT_RTLtoTB"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_RTUtoTB", "E87:Load Port Transfer State LPT_RTUtoTB"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_TBtoRTL", "E87:Load Port Transfer State LPT_TBtoRTL"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_TBtoRTU", "E87:Load Port Transfer State LPT_TBtoRTU"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_TBtoTR", "E87:Load Port Transfer State LPT_TBtoTR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_NtoWFH", "E87:Carrier ID State CID_NtoWFH"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_NtoIVO", "E87:Carrier ID State CID_NtoIVO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_NtoIVF", "E87:Carrier ID State CID_NtoIVF"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_WFHtoIVO", "E87:Carrier ID State CID_WFHtoIVO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_WFHtoIVF", "E87:Carrier ID State CID_WFHtoIVF"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_DELETED", "E87:Carrier ID State CID_DELETED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_NtoINR", "E87:Carrier ID State CID_NtoINR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_INRtoIVO_6", "E87:Carrier ID State CID_INRtoIVO_6"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_INRtoIVO_11", "E87:Carrier ID State CID_INRtoIVO_11"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_INRtoWFH_7", "E87:Carrier ID State CID_INRtoWFH_7"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_INRtoWFH_10", "E87:Carrier ID State CID_INRtoWFH_10"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CSM_SMNRtoWFH", "E87:Carrier Slot Map Status CSM_SMNRtoWFH"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CSM_SMNRtoSMVO", "E87:Carrier Slot Map Status CSM_SMNRtoSMVO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CSM_WFHtoSMVO", "E87:Carrier Slot Map Status CSM_WFHtoSMVO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CSM_WFHtoSMVF", "E87:Carrier Slot Map Status CSM_WFHtoSMVF"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CSM_SMNRtoSMVF", "E87:Carrier Slot Map Status CSM_SMNRtoSMVF"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CA_NAtoIA", "E87:Carrier Accessing Status CA_NAtoIA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CA_IAtoCC", "E87:Carrier Accessing Status CA_IAtoCC"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CA_IAtoCS", "E87:Carrier Accessing Status CA_IAtoCS"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CA_NAtoCS", "E87:Carrier Accessing Status CA_NAtoCS"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPR_NRtoR", "E87:Load Port Reservation LPR_NRtoR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPR_RtoNR", "E87:Load Port Reservation LPR_RtoNR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPCA_NAtoA", "E87:Load Port/Carrier Association State LPCA_NAtoA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPCA_AtoNA", "E87:Load Port/Carrier Association State LPCA_AtoNA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPCA_AtoA", "E87:Load Port/Carrier Association State LPCA_AtoA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "AM_NtoA", "E87:Access Mode AM_NtoA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "AM_NtoM", "E87:Access Mode AM_NtoM"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "AM_MtoA", "E87:Access Mode AM_MtoA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "AM_AtoM", "E87:Access Mode AM_AtoM"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_OPN", "E87:CMS CR_OPN"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_CLS", "E87:CMS CR_CLS"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CLCHG", "E87:CMS CLCHG"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CCLMP", "E87:CMS CCLMP"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CUCLMP", "E87:CMS CUCLMP"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CDOCK", "E87:CMS CDOCK"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CUDOCK", "E87:CMS CUDOCK"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CIDRFAIL", "E87:CMS CIDRFAIL"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "UNKNOWN_CID", "E87:CMS UNKNOWN_CID"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CIDREAD", "E87:CMS CIDREAD"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_ARRIVE", "E87:CMS Carrier Arrived"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_REMOVE", "E87:CMS Carrier Removed"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_WRITE", "Carrier ID write"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_WRITE_FAIL", "Carrier ID write failed"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_MAPPING_COMPLETE", "E87:Slot map available"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_UNLOADED", "E87:Carrier unloaded"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_LOADED", "E87:Carrier loaded"));
            // E90 substrate transport and location events; several names contain a space, e.g.
            // "STS_AT SOURCE_1", and that spaced form is what is registered while the description
            // uses the unspaced form.
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT SOURCE_1", "E90:STS STS_ATSOURCE_1"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT SOURCE_3", "E90:STS STS_ATSOURCE_3"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT SOURCE_8", "E90:STS STS_ATSOURCE_8"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT WORK_2", "E90:STS STS_ATWORK_2"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT WORK_4", "E90:STS STS_ATWORK_4"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT WORK_6", "E90:STS STS_ATWORK_6"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT DESTINATION", "E90:STS STS_ATDESTINATION"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_NEEDS PROCESSING_10", "E90:STS STS_NEEDSPROCESSING_10"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_NEEDS PROCESSING_13", "E90:STS STS_NEEDSPROCESSING_13"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_INPROCESSING", "E90:STS STS_INPROCESS"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_PROCESSED", "E90:STS STS_PROCESSED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_ABORTED", "E90:STS STS_ABORTED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_STOPPED", "E90:STS STS_STOPPED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_REJECTED", "E90:STS STS_REJECTED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_LOST_12", "E90:STS STS_LOST_12"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_LOST_14", "E90:STS STS_LOST_14"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_SKIPPED_12", "E90:STS STS_SKIPPED_12"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_SKIPPED_14", "E90:STS STS_SKIPPED_14"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_DELETED_7", "E90:STS STS_DELETED_7"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_DELETED_9", "E90:STS STS_DELETED_9"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_OCCUPIED_1", "E90:Substrate Location State STS_OCCUPIED_1"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_UNOCCUPIED_2", "E90:Substrate Location State STS_UNOCCUPIED_2"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_OCCUPIED_3", "E90:Substrate Location State STS_OCCUPIED_3"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_UNOCCUPIED_4", "E90:Substrate Location State STS_UNOCCUPIED_4"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_NOSTATE_5", "E90:Substrate Location State STS_NOSTATE_5"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_NOSTATE_6", "E90:Substrate Location State STS_NOSTATE_6"));
            // Equipment-specific events for light tower, buzzer, sensors, wafer movement, sequence
            // and recipe progress, and auto or manual mode changes.
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LitghtTowerStatusChanged", "Equipment Inherent: LitghtTowerStatusChanged"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "Buzzer Status Changed", "Equipment Inherent: BuzzerStatusChanged"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PresenceSensorChanged", "Equipment Inherent: PresenceSensorChanged"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PlacementSensorChanged", "Equipment Inherent: PlacementSensorChanged"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_WaferLeftMovement", "Equipment Inherent: STS_WaferLeftMovement"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_WaferArriveMovement", "Equipment Inherent: STS_WaferArriveMovement"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_SequenceStart", "Equipment Inherent: STS_SequenceStart"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_SequenceComplete", "Equipment Inherent: STS_SequenceComplete"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_RecipeStart", "Equipment Inherent: STS_RecipeStart"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_RecipeComlete", "Equipment Inherent: STS_RecipeComlete"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_RecipeStepStart", "Equipment Inherent: STS_RecipeStepStart"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_RecipeStepComplete", "Equipment Inherent: STS_RecipeStepComplete"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "EQP_MODE_AUTO", "Equipment Inherent: Equipment mode changed to auto."));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "EQP_MODE_MANUAL", "Equipment Inherent: Equipment mode changed to manual."));
            
            // A new dictionary replaces any previous one, so calling Initialize again discards the
            // existing load-port objects and their carrier state.
            _faloadports = new Dictionary<string, CarrierOnLPObject<ILoadPort>>();

            // Dictionary enumeration order decides insertion order here; a duplicate port name in
            // the values would make Add throw ArgumentException, though the integer keys are
            // unique by construction.
            foreach (var item in lpDictionary)
            {
                CarrierOnLPObject<ILoadPort> lpObj = new CarrierOnLPObject<ILoadPort>(item.Key);
                _faloadports.Add(item.Value, lpObj);
            }

            // Both job lists are rebuilt on every poll through the snapshot properties, so
            // consumers receive new interface objects rather than the job objects themselves.
            DATA.Subscribe("ProcessJobs", () => { return _lstPjobs; });
            DATA.Subscribe("ControlJobs", () => { return _lstCjobs; });
            // Queue space is ten minus the current count, e.g. three stored control jobs report 7;
            // the value is not clamped, so twelve stored jobs report -2. The lambda reads the
            // field on each poll, so it follows the dictionary even after CJCreate or PJEnhCreat
            // replaces it.
            DATA.Subscribe("CJQueue_Space", () => { return (10 - _controlJobs.Count); });
            DATA.Subscribe("PJQueue_Space", () => { return (10 - _processJobs.Count); });

            // Only this overload publishes the per-port transfer-state list built by
            // GetPortTransferStateList.
            DATA.Subscribe("PortTransferStateList", () => { return GetPortTransferStateList(); });
        }

        /// <summary>
        /// Builds a SECS list holding one unsigned one-byte item per load port, in dictionary
        /// enumeration order, each item the integer value of that port's transfer state; e.g. two
        /// ports give a two-item list. Before either Initialize overload creates the port
        /// dictionary the list is returned empty.
        /// </summary>
        private SECsDataItem GetPortTransferStateList()
        {
            FabConnect.SecsGemInterface.Common.SECsDataItem returnItem = new SECsDataItem(SECsFormat.List);
            if (_faloadports == null)
                return returnItem;

            foreach (CarrierOnLPObject<ILoadPort> portObj in _faloadports.Values)
            {
                returnItem.Add("PortTransferState", (int)portObj.GetTransferState(), SECsFormat.Uint1);
            }

            return returnItem;
        }

        /// <summary>
        /// Count-based overload: ports are numbered 1 through lpCount and keyed "LP1", "LP2" and so
        /// on, e.g. lpCount 2 yields LP1 and LP2; a count of zero or less leaves the dictionary
        /// empty. It registers the same operations, system data and events as the dictionary-based
        /// overload, but not PortTransferStateList.
        /// </summary>
        public void Initialize(string equipName, int lpCount)
        {
            _equipmentName = equipName;

            // Same model path rule as the other overload: config directory, equipName and
            // "GemModel.xml" concatenated with nothing in between.
            Initialize(this, Torrozo.Common.Util.PathManager.GetCfgDir() + equipName + "GemModel.xml");

            Torrozo.Core.RT.OperationCenter.OP.Subscribe("FACommand", InvokeFaCommand);
            Torrozo.Core.RT.OperationCenter.OP.Subscribe("FAControlJobsOperation", InvokeControlJobOperation);
            Torrozo.Core.RT.OperationCenter.OP.Subscribe("FAProcessJobsOperation", InvokeProcessJobOperation);

            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "CommunicationStatus", () => { return FaCommunicationState; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "ControlStatus", () => { return FaControlState; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "ControlSubStatus", () => { return FaControlSubState; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "SpoolingState", () => { return SpoolingState; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "SpoolingActual", () => { return SpoolingActual; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "SpoolingTotal", () => { return SpoolingTotal; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "SpoolingFullTime", () => { return SpoolingFullTime; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "SpoolingStartTime", () => { return SpoolingStartTime; });
            Torrozo.Core.RT.DataCenter.DATA.Subscribe("System", "IsSpoolingEnable", () => { return IsSpoolingEnable; });

            //Subscribe event
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_CREATED, "PJ_CREATED"));
            // This event list repeats the one in the dictionary-based overload entry for entry, so
            // an event added to one list needs the same line in the other to be declared whichever
            // overload is used.
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_SETTINGUP, "PJ_SETTINGUP"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_WAITINGFORSTART, "PJ_WAITINGFORSTART"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_PROCESSING_4, "PJ_PROCESSING_4"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_PROCESSING_5, "PJ_PROCESSING_5"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_PRCOMPLETED, "PJ_PRCOMPLETED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_COMPLETED, "PJ_COMPLETED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_PAUSING, "PJ_PAUSING"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_PAUSED, "PJ_PAUSED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_RESUMED, "PJ_RESUMED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_STOPPING_11, "PJ_STOPPING_11"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_STOPPING_12, "PJ_STOPPING_12"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_ABORTING_13, "PJ_ABORTING_13"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_ABORTING_14, "PJ_ABORTING_14"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_ABORTING_15, "PJ_ABORTING_15"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_ABORTED, "PJ_ABORTED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_STOPPED, "PJ_STOPPED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.PJ_CANCELED, "PJ_CANCELED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_CREATED, "CJ_CREATED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_CANCELED, "CJ_CANCELED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_SELECTED, "CJ_SELECTED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_DESELECT, "CJ_DESELECT"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_EXECUTING_5, "CJ_EXECUTING_5"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_WAITINGFORSTART, "CJ_WAITINGFORSTART"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_EXECUTING_7, "CJ_EXECUTING_7"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_PAUSED, "CJ_PAUSED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_RESUMED, "CJ_RESUMED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_COMPLETED, "CJ_COMPLETED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_STOPPED, "CJ_STOPPED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_ABORTED, "CJ_ABORTED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", CEIDName.CJ_DELETED, "CJ_DELETED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "OFFLINE", "GEM: OFFLINE"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LOCAL", "GEM: LOCAL"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "REMOTE", "GEM: REMOTE"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "OP_COMMAND", "GEM: OP_COMMAND"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PROC_START", "GEM: PROC_START"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PROC_COMP", "GEM: PROC_COMP"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PROC_STOP", "GEM: PROC_STOP"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PROC_CHANGED", "GEM: PROC_CHANGED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "ALRM_DTC", "GEM: ALRM_DTC"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "ALRM_CLR", "GEM: ALRM_CLR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "ECCHANGED", "GEM: ECCHANGED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "MTLHARV", "GEM: MTLHARV"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "MTLHRMV", "GEM: MTLHRMV"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "SPLACTIVATED", "GEM: SPLACTIVATED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "SPLDEACTIVATED", "GEM: SPLDEACTIVATED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "SPLTRSFAIL", "GEM: SPLTRSFAIL"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "MSG_RECOGNITION", "GEM: MSG_RECOGNITION"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "RCP_CREATED", "GEM: RCP_CREATED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "RCP_CHANGED", "GEM: RCP_CHANGED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_NtoO", "E87:Load Port Transfer State LPT_NtoO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_NtoI", "E87:Load Port Transfer State LPT_NtoI"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_OtoI", "E87:Load Port Transfer State LPT_OtoI"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_ItoO", "E87:Load Port Transfer State LPT_ItoO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_ItoTR", "E87:Load Port Transfer State LPT_ItoTR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_ItoTB", "E87:Load Port Transfer State LPT_ItoTB"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_TRtoRTL", "E87:Load Port Transfer State LPT_TRtoRTL"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_TRtoRTU", "E87:Load Port Transfer State LPT_TRtoRTU"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_RTLtoTB", "E87:Load Port Transfer State LPT_RTLtoTB"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_RTUtoTB", "E87:Load Port Transfer State LPT_RTUtoTB"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_TBtoRTL", "E87:Load Port Transfer State LPT_TBtoRTL"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_TBtoRTU", "E87:Load Port Transfer State LPT_TBtoRTU"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPT_TBtoTR", "E87:Load Port Transfer State LPT_TBtoTR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_NtoWFH", "E87:Carrier ID State CID_NtoWFH"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_NtoIVO", "E87:Carrier ID State CID_NtoIVO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_NtoIVF", "E87:Carrier ID State CID_NtoIVF"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_WFHtoIVO", "E87:Carrier ID State CID_WFHtoIVO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_WFHtoIVF", "E87:Carrier ID State CID_WFHtoIVF"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_DELETED", "E87:Carrier ID State CID_DELETED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_NtoINR", "E87:Carrier ID State CID_NtoINR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_INRtoIVO_6", "E87:Carrier ID State CID_INRtoIVO_6"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_INRtoIVO_11", "E87:Carrier ID State CID_INRtoIVO_11"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_INRtoWFH_7", "E87:Carrier ID State CID_INRtoWFH_7"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_INRtoWFH_10", "E87:Carrier ID State CID_INRtoWFH_10"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CSM_SMNRtoWFH", "E87:Carrier Slot Map Status CSM_SMNRtoWFH"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CSM_SMNRtoSMVO", "E87:Carrier Slot Map Status CSM_SMNRtoSMVO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CSM_WFHtoSMVO", "E87:Carrier Slot Map Status CSM_WFHtoSMVO"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CSM_WFHtoSMVF", "E87:Carrier Slot Map Status CSM_WFHtoSMVF"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CSM_SMNRtoSMVF", "E87:Carrier Slot Map Status CSM_SMNRtoSMVF"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CA_NAtoIA", "E87:Carrier Accessing Status CA_NAtoIA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CA_IAtoCC", "E87:Carrier Accessing Status CA_IAtoCC"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CA_IAtoCS", "E87:Carrier Accessing Status CA_IAtoCS"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CA_NAtoCS", "E87:Carrier Accessing Status CA_NAtoCS"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPR_NRtoR", "E87:Load Port Reservation LPR_NRtoR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPR_RtoNR", "E87:Load Port Reservation LPR_RtoNR"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPCA_NAtoA", "E87:Load Port/Carrier Association State LPCA_NAtoA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPCA_AtoNA", "E87:Load Port/Carrier Association State LPCA_AtoNA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LPCA_AtoA", "E87:Load Port/Carrier Association State LPCA_AtoA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "AM_NtoA", "E87:Access Mode AM_NtoA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "AM_NtoM", "E87:Access Mode AM_NtoM"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "AM_MtoA", "E87:Access Mode AM_MtoA"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "AM_AtoM", "E87:Access Mode AM_AtoM"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_OPN", "E87:CMS CR_OPN"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_CLS", "E87:CMS CR_CLS"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CLCHG", "E87:CMS CLCHG"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CCLMP", "E87:CMS CCLMP"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CUCLMP", "E87:CMS CUCLMP"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CDOCK", "E87:CMS CDOCK"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CUDOCK", "E87:CMS CUDOCK"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CIDRFAIL", "E87:CMS CIDRFAIL"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "UNKNOWN_CID", "E87:CMS UNKNOWN_CID"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CIDREAD", "E87:CMS CIDREAD"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_ARRIVE", "E87:CMS Carrier Arrived"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_REMOVE", "E87:CMS Carrier Removed"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_WRITE", "Carrier ID write"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CID_WRITE_FAIL", "Carrier ID write failed"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_MAPPING_COMPLETE", "E87:Slot map available"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_UNLOADED", "E87:Carrier unloaded"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "CR_LOADED", "E87:Carrier loaded"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT SOURCE_1", "E90:STS STS_ATSOURCE_1"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT SOURCE_3", "E90:STS STS_ATSOURCE_3"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT SOURCE_8", "E90:STS STS_ATSOURCE_8"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT WORK_2", "E90:STS STS_ATWORK_2"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT WORK_4", "E90:STS STS_ATWORK_4"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT WORK_6", "E90:STS STS_ATWORK_6"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_AT DESTINATION", "E90:STS STS_ATDESTINATION"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_NEEDS PROCESSING_10", "E90:STS STS_NEEDSPROCESSING_10"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_NEEDS PROCESSING_13", "E90:STS STS_NEEDSPROCESSING_13"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_INPROCESSING", "E90:STS STS_INPROCESS"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_PROCESSED", "E90:STS STS_PROCESSED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_ABORTED", "E90:STS STS_ABORTED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_STOPPED", "E90:STS STS_STOPPED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_REJECTED", "E90:STS STS_REJECTED"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_LOST_12", "E90:STS STS_LOST_12"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_LOST_14", "E90:STS STS_LOST_14"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_SKIPPED_12", "E90:STS STS_SKIPPED_12"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_SKIPPED_14", "E90:STS STS_SKIPPED_14"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_DELETED_7", "E90:STS STS_DELETED_7"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_DELETED_9", "E90:STS STS_DELETED_9"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_OCCUPIED_1", "E90:Substrate Location State STS_OCCUPIED_1"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_UNOCCUPIED_2", "E90:Substrate Location State STS_UNOCCUPIED_2"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_OCCUPIED_3", "E90:Substrate Location State STS_OCCUPIED_3"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_UNOCCUPIED_4", "E90:Substrate Location State STS_UNOCCUPIED_4"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_NOSTATE_5", "E90:Substrate Location State STS_NOSTATE_5"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_NOSTATE_6", "E90:Substrate Location State STS_NOSTATE_6"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "LitghtTowerStatusChanged", "Equipment Inherent: LitghtTowerStatusChanged"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "Buzzer Status Changed", "Equipment Inherent: BuzzerStatusChanged"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PresenceSensorChanged", "Equipment Inherent: PresenceSensorChanged"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "PlacementSensorChanged", "Equipment Inherent: PlacementSensorChanged"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_WaferLeftMovement", "Equipment Inherent: STS_WaferLeftMovement"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_WaferArriveMovement", "Equipment Inherent: STS_WaferArriveMovement"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_SequenceStart", "Equipment Inherent: STS_SequenceStart"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_SequenceComplete", "Equipment Inherent: STS_SequenceComplete"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_RecipeStart", "Equipment Inherent: STS_RecipeStart"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_RecipeComlete", "Equipment Inherent: STS_RecipeComlete"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_RecipeStepStart", "Equipment Inherent: STS_RecipeStepStart"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "STS_RecipeStepComplete", "Equipment Inherent: STS_RecipeStepComplete"));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "EQP_MODE_AUTO", "Equipment Inherent: Equipment mode changed to auto."));
            Torrozo.Core.RT.Event.EV.Subscribe(new Torrozo.Core.RT.Event.EventItem("Event", "EQP_MODE_MANUAL", "Equipment Inherent: Equipment mode changed to manual."));

            // Replaces any earlier port dictionary, as in the other overload.
            _faloadports = new Dictionary<string, CarrierOnLPObject<ILoadPort>>();

            // The integer passed to each CarrierOnLPObject is the same number embedded in its key,
            // so port 3 is constructed with 3 and stored as "LP3".
            for (int i = 1; i <= lpCount; i++)
            {
                CarrierOnLPObject<ILoadPort> lpObj = new CarrierOnLPObject<ILoadPort>(i);
                _faloadports.Add(string.Format("LP{0}", i), lpObj);
            }

            // Same job-list and queue-space polls as the other overload, each read through a
            // lambda at poll time.
            DATA.Subscribe("ProcessJobs", () => { return _lstPjobs; });
            DATA.Subscribe("ControlJobs", () => { return _lstCjobs; });
            DATA.Subscribe("CJQueue_Space", () => { return (10 - _controlJobs.Count); });
            DATA.Subscribe("PJQueue_Space", () => { return (10 - _processJobs.Count); });
            
        }

        /// <summary>
        /// Snapshot used by the ProcessJobs data item: each read walks the current dictionary and
        /// converts every stored job through Convertpj, so the returned list has one new interface
        /// object per job and changes made to it do not reach the jobs.
        /// </summary>
        private List<WCFProcessJobInterface> _lstPjobs
        {
            get
            {
                List<WCFProcessJobInterface> list = new List<WCFProcessJobInterface>();
                foreach(E40ProcessJob pjob in _processJobs.Values)
                    list.Add(Convertpj(pjob));
                return list;
            }
        }

        /// <summary>
        /// Snapshot used by the ControlJobs data item, built the same way through Convertcj on
        /// every read.
        /// </summary>
        private List<WCFControlJobInterface> _lstCjobs
        {
            get
            {
                List<WCFControlJobInterface> list=new List<WCFControlJobInterface>();
                foreach (E94ControlJob cjobs in _controlJobs.Values)
                    list.Add(Convertcj(cjobs));
                return list;
            }
           
        }
        /// <summary>
        /// Copies a process job's display fields into the interface object; state, material type
        /// and recipe method are turned into text with ToString, so an enum state such as
        /// ProcessJobState.PROCESSING arrives as "PROCESSING".
        /// </summary>
        WCFProcessJobInterface Convertpj(E40ProcessJob pj)
        {
            WCFProcessJobInterface p = new WCFProcessJobInterface();
            p.CompleteTime = pj.CompleteTime;
            p.CreateTime = pj.CreateTime;
            p.ObjtID = pj.ObjtID;
            p.ObjType = pj.ObjType;
            p.PJstate = pj.PJstate.ToString();
            p.PRMtlType = pj.PRMtlType.ToString();
            p.PRProcessStart = pj.PRProcessStart;
            p.PRRecipeMethod = pj.PRRecipeMethod.ToString();
            p.RecID = pj.RecID;
            return p;
        }
        /// <summary>
        /// Copies a control job's display fields; processing-order management and state become text
        /// through ToString, while StartMethod and the times are copied as they are.
        /// </summary>
        WCFControlJobInterface Convertcj(E94ControlJob cj)
        {
            WCFControlJobInterface c = new WCFControlJobInterface();
            c.CompleteTime = cj.CompleteTime;
            c.CreateTime = cj.CreateTime;
            c.ObjtID=cj.ObjtID;
            c.ObjType=cj.ObjType;
            c.ProcessingOrderMgmt=cj.ProcessingOrderMgmt.ToString();
            c.StartMethod=cj.StartMethod;
            c.state = cj.state.ToString();
            return c;

        }
        /// <summary>
        /// Operation-center handler for control-job commands: args[0] is the command and args[1]
        /// the control job ID, both cast to string, so a non-string argument throws
        /// InvalidCastException. A null array, fewer than two arguments or a null ID return false,
        /// and a command not listed in the switch returns false.
        /// </summary>
        private bool InvokeControlJobOperation(string arg1, object[] arg2)
        {
            string cjid = null;
            string cmdType = null;
            // Both values stay null unless at least two arguments arrive; extra arguments beyond
            // the second are ignored.
            if (arg2 != null && arg2.Length > 1)
            {
                cmdType = (string)arg2[0];
                cjid = (string)arg2[1];
            }

            if (cjid == null)
                return false;

            // A switch on a string compares ordinally and case-sensitively, so "cancel" or "START"
            // match no case and fall through to false.
            switch (cmdType)
            {
                // Each listed command maps to the wrapper of the same meaning below, and the
                // wrapper's result, which is false only for an unknown control job ID, is returned
                // to the operation center.
                case "Cancel":
                    return CJCancelled(cjid);
                case "Pause":
                    return CJPause(cjid);
                case "Resume":
                    return true;
                case "Start":
                    return CJStart(cjid);
                case "Stop":
                    return CJStop(cjid);
                case "Abort":
                    return CJAbort(cjid);
                case "DeSelect":
                    return CJDeselect(cjid);
            }
            return false;
        }

        /// <summary>
        /// Operation-center handler for process-job commands, with the same argument layout and
        /// casts as the control-job handler: args[0] is the command, args[1] the process job ID,
        /// and missing or null values return false.
        /// </summary>
        private bool InvokeProcessJobOperation(string arg1, object[] arg2)
        {
            string pjID = null;
            string cmdType = null;
            if (arg2 != null && arg2.Length > 1)
            {
                cmdType = (string)arg2[0];
                pjID = (string)arg2[1];
            }

            if (pjID == null)
                return false;

            switch (cmdType)
            {
                case "Cancel":
                    return true;
                // Pause maps to PJPauseing, Stop to PJStopping, which calls StopPJ on the job, and
                // Abort to PJAbort; each returns false when the ID is not stored.
                case "Pause":
                    return PJPauseing(pjID);
                case "Resume":
                    return PJResume(pjID);
                case "Start":
                    return PJStart(pjID);
                case "Stop":
                    return PJStopping(pjID);
                case "Abort":
                    return PJAbort(pjID);
                case "DeSelect":
                    return CJDeselect(pjID);
            }
            return false;
        }

        /// <summary>
        /// String overload for direct calls with the same command mapping as the operation-center
        /// handler; a null cjid returns false, and a null cmdType matches no case, so it also
        /// returns false.
        /// </summary>
        public bool InvokeControlJobOperation(string cmdType,string cjid)
        {
            if (cjid == null)
                return false;

            switch (cmdType)
            {
                case "Cancel":
                    return CJCancelled(cjid);
                case "Pause":
                    return CJPause(cjid);
                case "Resume":
                    return true;
                case "Start":
                    return CJStart(cjid);
                case "Stop":
                    return CJStop(cjid);
                case "Abort":
                    return CJAbort(cjid);
                case "DeSelect":
                    return CJDeselect(cjid);
            }
            return false;
        }

        /// <summary>
        /// String overload for process-job commands; it has no DeSelect case, so that command
        /// returns false here, while the operation-center handler accepts it.
        /// </summary>
        public bool InvokeProcessJobOperation(string cmdType,string pjID)
        {
            if (pjID == null)
                return false;

            switch (cmdType)
            {
                case "Cancel":
                    return true;
                case "Pause":
                    return PJPauseing(pjID);
                case "Resume":
                    return PJResume(pjID);
                case "Start":
                    return PJStart(pjID);
                case "Stop":
                    return PJStopping(pjID);
                case "Abort":
                    return PJAbort(pjID);
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Stops the control job with this ID only while it is EXECUTING: each process job it lists
        /// that is still stored gets PJStopped, then the control job gets CJStop. Values are copied
        /// to an array first so that a removal from the dictionary during the loop does not
        /// invalidate the enumeration. Returns true whether or not any job matched.
        /// </summary>
        public bool StopRunningJob(string jobId)
        {
            E94ControlJob[] cObjs = _controlJobs.Values.ToArray();
            foreach (E94ControlJob cObj in cObjs)
            {
                if (cObj.ObjtID == jobId && cObj.state == ControlJobState.EXECUTING)
                {
                    // A null or empty list skips straight to CJStop; listed IDs no longer in the
                    // dictionary are ignored rather than throwing.
                    if (cObj.ProcessingCtrlSpec != null && cObj.ProcessingCtrlSpec.Count > 0)
                    {
                        foreach (string pjID in cObj.ProcessingCtrlSpec)
                        {
                            if (_processJobs.ContainsKey(pjID))
                            {
                                _processJobs[pjID].PJStopped();
                            }
                        }
                    }
                    cObj.CJStop();
                }
            }

            return true;
        }

        /// <summary>
        /// Stops every process job in PROCESSING and every control job in EXECUTING, process jobs
        /// first; jobs in any other state, e.g. SETTING_UP or QUEUED, are left alone. Both
        /// snapshots are taken before any call, and the method returns true regardless of how many
        /// jobs were stopped.
        /// </summary>
        public bool StopAllRunningJobs()
        {
            E40ProcessJob[] pjObjs = _processJobs.Values.ToArray();
            E94ControlJob[] cObjs = _controlJobs.Values.ToArray();

            foreach (E40ProcessJob pObj in pjObjs)
            {
                if (pObj.PJstate == ProcessJobState.PROCESSING)
                    pObj.PJStopped();
            }
            foreach (E94ControlJob cObj in cObjs)
            {
                if (cObj.state == ControlJobState.EXECUTING)
                    cObj.CJStop();
            }
            return true;
        }

        /// <summary>
        /// Abort counterpart of StopRunningJob: for the matching EXECUTING control job, each listed
        /// stored process job gets AbortPJ, then the control job gets CJAbort. Returns true even
        /// when the ID matched nothing or the job was not executing.
        /// </summary>
        public bool AbortRunningJob(string jobId)
        {
            E94ControlJob[] cObjs = _controlJobs.Values.ToArray();
            foreach (E94ControlJob cObj in cObjs)
            {
                if (cObj.ObjtID == jobId && cObj.state == ControlJobState.EXECUTING)
                {
                    if (cObj.ProcessingCtrlSpec != null && cObj.ProcessingCtrlSpec.Count > 0)
                    {
                        foreach (string pjID in cObj.ProcessingCtrlSpec)
                        {
                            if (_processJobs.ContainsKey(pjID))
                            {
                                _processJobs[pjID].AbortPJ();
                            }
                        }
                    }
                    cObj.CJAbort();
                }
            }

            return true;
        }

        /// <summary>
        /// Aborts every PROCESSING process job, then every EXECUTING control job, using snapshots
        /// taken before the first call; other states are untouched and the result is always true.
        /// </summary>
        public bool AbortAllRunningJobs()
        {
            E40ProcessJob[] pjObjs = _processJobs.Values.ToArray();
            E94ControlJob[] cObjs = _controlJobs.Values.ToArray();

            foreach (E40ProcessJob pObj in pjObjs)
            {
                if (pObj.PJstate == ProcessJobState.PROCESSING)
                    pObj.AbortPJ();
            }
            foreach (E94ControlJob cObj in cObjs)
            {
                if (cObj.state == ControlJobState.EXECUTING)
                    cObj.CJAbort();
            }
            return true;
        }

        /// <summary>
        /// Accepts a process job only if its RecID names a known recipe: each path from
        /// GetRecipeList is reduced to the text after the last backslash with ".seq" removed, e.g.
        /// "Recipes\Sort\Move25.seq" matches RecID "Move25". Without a job callback the recipe list
        /// is empty and the job is rejected with "Recipe Not Found". The comparison is
        /// case-sensitive.
        /// </summary>
        public bool PJEnhCreat(E40ProcessJob pj, out string reason)
        {
            reason = "";
            List<string> recipeList = GetRecipeList("").ToList();
            if (!recipeList.Exists(x => x.Split('\\').Last().Replace(".seq", "") == pj.RecID))
            {
                reason = "Recipe Not Found";
                return false;
            }
            // A job reusing a stored ObjtID replaces the old one instead of making Add throw on
            // the duplicate key; the old job object is dropped without any state change.
            if (_processJobs.ContainsKey(pj.ObjtID))
                _processJobs.Remove(pj.ObjtID);

            // When empty, the dictionary is swapped for a new instance, so references taken
            // earlier through FAProcessJobs or GetFAProcessJobs no longer see jobs added after
            // this point.
            if (_processJobs.Count == 0)
                _processJobs = new Dictionary<string, E40ProcessJob>();

            _processJobs.Add(pj.ObjtID, pj);
            // The job is stored before InitSM runs, so anything InitSM triggers that looks the job
            // up by ID can find it.
            pj.InitSM();

            return true;
        }

        /// <summary>
        /// Advances a stored job through MaterialPresentAndResourceReady; the result is false only
        /// for an unknown ID, because whatever the job does with the transition is not reported
        /// back.
        /// </summary>
        public bool PJSetUp(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            _processJobs[pjID].MaterialPresentAndResourceReady();

            return true;
        }

        /// <summary>
        /// Calls WaferProcessStart on the stored job; the same lookup rule applies, and the job's
        /// own outcome is not reported.
        /// </summary>
        public bool PJStart(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            _processJobs[pjID].WaferProcessStart();

            return true;
        }

        /// <summary>
        /// Calls WaferProcessComplete without checking wafer states, unlike CheckPJComplete and
        /// SorterCheckPJComplete, which only complete the job once all its wafers are Processed.
        /// </summary>
        public bool PJComplete(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            _processJobs[pjID].WaferProcessComplete();

            return true;
        }

        /// <summary>
        /// Completes a process job only when every non-empty wafer in its listed slots is
        /// Processed. Job slots are 1-based and WaferManager is asked for slot minus one, e.g. slot
        /// 1 becomes index 0. Carriers with no known location are skipped, so a job whose carriers
        /// have all left completes at once; any unprocessed wafer returns false with no state
        /// change.
        /// </summary>
        public bool SorterCheckPJComplete(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            foreach (ProcessMaterialName item in _processJobs[pjID].PRMtlNameList)
            {
                // Only whether a location exists matters here; the wafer lookup itself goes by
                // carrier ID, not by the port name.
                string port = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(item.CarrierID);
                if (string.IsNullOrEmpty(port))
                    continue;

                foreach (int slot in item.SlotID)
                {
                    // GetWafers can return several entries for one slot index, and each is checked
                    // in turn.
                    var wfinfo = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.WaferManager>.Instance.GetWafers(item.CarrierID, slot - 1);
                    foreach (var wafer in wfinfo)
                    {
                        // Empty entries are ignored, so a listed slot that holds no wafer does not
                        // block completion.
                        if (wafer.IsEmpty)
                            continue;
                        if (wafer.SubstE90Status != Torrozo.Core.Common.EnumE90Status.Processed)
                            return false;
                    }
                }
            }

            _processJobs[pjID].WaferProcessComplete();

            return true;
        }

        /// <summary>
        /// Performs the same check as SorterCheckPJComplete: skip carriers without a location, skip
        /// empty slots, return false on the first wafer that is not Processed, and otherwise
        /// complete the job and return true.
        /// </summary>
        public bool CheckPJComplete(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            foreach (ProcessMaterialName item in _processJobs[pjID].PRMtlNameList)
            {
                string port = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(item.CarrierID);
                if (string.IsNullOrEmpty(port))
                    continue;

                foreach (int slot in item.SlotID)
                {
                    // Slots are shifted from 1-based to 0-based exactly as in the sorter variant.
                    var wfinfo = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.WaferManager>.Instance.GetWafers(item.CarrierID, slot - 1);
                    foreach (var wafer in wfinfo)
                    {
                        if (wafer.IsEmpty)
                            continue;
                        if (wafer.SubstE90Status != Torrozo.Core.Common.EnumE90Status.Processed)
                            return false;
                    }
                }
            }

            _processJobs[pjID].WaferProcessComplete();

            return true;
        }

        /// <summary>
        /// Returns CJComplete's own result for a stored control job and false for an unknown ID, so
        /// a refused transition also reads as false here.
        /// </summary>
        public bool CheckCJComplete(string cjid)
        {
            if (!_controlJobs.ContainsKey(cjid))
                return false;

            return _controlJobs[cjid].CJComplete();
        }

        /// <summary>
        /// Looks for the first control job, in dictionary enumeration order, whose
        /// ProcessingCtrlSpec lists the process job. If that job still has MtrlOutSpec pairs it
        /// returns false; otherwise it returns CJComplete's result. Later control jobs listing the
        /// same ID are never examined, and no match returns false.
        /// </summary>
        public bool CheckCJCompleteByPJID(string pjid)
        {
            foreach (E94ControlJob item in _controlJobs.Values)
            {
                if (!item.ProcessingCtrlSpec.Contains(pjid))
                    continue;
                if (item.MtrlOutSpec.Count != 0)
                    return false;
                return item.CJComplete();
            }
            return false;
        }

        /// <summary>
        /// Calls WaferProcessComplete on every stored process job that the control job lists,
        /// without checking wafer states; listed IDs not in the dictionary are skipped. Returns
        /// true for any stored control job, even one that lists no stored jobs.
        /// </summary>
        public bool CheckPJCompleteByCJID(string cjid)
        {
            if (!_controlJobs.ContainsKey(cjid))
                return false;
            foreach (var pjid in _controlJobs[cjid].ProcessingCtrlSpec)
            {
                if (!_processJobs.ContainsKey(pjid))
                    continue;
                _processJobs[pjid].WaferProcessComplete();
            }
            return true;
        }

        /// <summary>
        /// Calls StopPJ on the job; the Stop command from both process-job handlers arrives here.
        /// </summary>
        public bool PJStopping(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            _processJobs[pjID].StopPJ();

            return true;
        }

        /// <summary>
        /// Calls the job's PJStopped directly; StopRunningJob and StopAllRunningJobs use this same
        /// job call, while the Stop command goes through StopPJ above.
        /// </summary>
        public bool PJStopped(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            _processJobs[pjID].PJStopped();

            return true;
        }

        public bool PJPauseing(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;
            return true;
        }

        public bool PJResume(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            return true;
        }

        /// <summary>
        /// Removes the job from the dictionary without changing its state. Control jobs still
        /// listing the ID are unaffected, and the loops over ProcessingCtrlSpec in this class check
        /// ContainsKey first, so they skip it.
        /// </summary>
        public bool PJTerminate(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            _processJobs.Remove(pjID);

            return true;
        }

        /// <summary>
        /// Calls AbortPJ on the stored job; the Abort command from both process-job handlers lands
        /// here.
        /// </summary>
        public bool PJAbort(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            _processJobs[pjID].AbortPJ();

            return true;
        }

        /// <summary>
        /// Uses the same AbortPJ call as PJAbort, so cancelling and aborting a stored process job
        /// have the same effect on the job.
        /// </summary>
        public bool PJCancel(string pjID)
        {
            if (!_processJobs.ContainsKey(pjID))
                return false;

            _processJobs[pjID].AbortPJ();
            return true;
        }

        /// <summary>
        /// Stores a control job, replacing one with the same ObjtID, and initialises its state
        /// machine after storing it. Unlike PJEnhCreat there is no validation: the process jobs it
        /// lists are not checked for existence.
        /// </summary>
        public bool CJCreate(E94ControlJob cj)
        {
            if (_controlJobs.ContainsKey(cj.ObjtID))
                _controlJobs.Remove(cj.ObjtID);

            // Same empty-dictionary swap as in PJEnhCreat; references taken earlier through
            // FAControlJobs stop seeing new control jobs.
            if (_controlJobs.Count == 0)
                _controlJobs = new Dictionary<string, E94ControlJob>();

            _controlJobs.Add(cj.ObjtID, cj);
            cj.InitSM();

            return true;
        }

        /// <summary>
        /// Each control-job wrapper from here to CJComplete follows one pattern: false for an
        /// unknown ID, otherwise the matching job method is called and true is returned, whatever
        /// that method does with the request.
        /// </summary>
        public bool CJAbort(string cjID)
        {
            if (!_controlJobs.ContainsKey(cjID))
                return false;

            _controlJobs[cjID].CJAbort();

            return true;
        }

        /// <summary>
        /// The Cancel command ends up in the job's CancelJob method.
        /// </summary>
        public bool CJCancelled(string cjID)
        {
            if (!_controlJobs.ContainsKey(cjID))
                return false;

            _controlJobs[cjID].CancelJob();
            return true;
        }

        /// <summary>
        /// The Pause command ends up in the job's PauseJob method.
        /// </summary>
        public bool CJPause(string cjID)
        {
            if (!_controlJobs.ContainsKey(cjID))
                return false;

            _controlJobs[cjID].PauseJob();
            return true;
        }

        /// <summary>
        /// Deselect request passed to the control job, reached by the DeSelect command from either
        /// operation handler.
        /// </summary>
        public bool CJDeselect(string cjID)
        {
            if (!_controlJobs.ContainsKey(cjID))
                return false;
            _controlJobs[cjID].CJDeselect();
            return true;
        }

        /// <summary>
        /// Resume request passed to the control job; the Resume command in the handlers above does
        /// not route here.
        /// </summary>
        public bool CJResume(string cjID)
        {
            if (!_controlJobs.ContainsKey(cjID))
                return false;

            _controlJobs[cjID].CJResume();
            return true;
        }

        /// <summary>
        /// Reached by the Start command; the transition itself is the control job's own CJStart.
        /// </summary>
        public bool CJStart(string cjID)
        {
            if (!_controlJobs.ContainsKey(cjID))
                return false;

            _controlJobs[cjID].CJStart();
            return true;
        }

        /// <summary>
        /// Reached by the Stop command and equivalent to one step of StopRunningJob without its
        /// process-job loop.
        /// </summary>
        public bool CJStop(string cjID)
        {
            if (!_controlJobs.ContainsKey(cjID))
                return false;

            _controlJobs[cjID].CJStop();

            return true;
        }

        /// <summary>
        /// Calls CJComplete but discards its result and returns true, whereas CheckCJComplete
        /// returns that result.
        /// </summary>
        public bool CJComplete(string cjID)
        {
            if (!_controlJobs.ContainsKey(cjID))
                return false;

            _controlJobs[cjID].CJComplete();

            return true;
        }

        /// <summary>
        /// Completes a control job only when every destination slot of every pair whose destination
        /// carrier has a location holds a Processed wafer. The location is parsed as a ModuleName
        /// name, so a location "LP2" needs a ModuleName.LP2 member or Enum.Parse throws
        /// ArgumentException. Slots are 1-based and shifted by one. An empty destination slot
        /// returns false, whereas the process-job checks skip empty slots.
        /// </summary>
        public bool SorterCheckCJComplete(string cjID)
        {
            if (!_controlJobs.ContainsKey(cjID))
                return false;

            foreach (MtrlOutSpecPair item in _controlJobs[cjID].MtrlOutSpec)
            {
                string port = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(item.DestCarID);
                if (string.IsNullOrEmpty(port))
                    continue;

                foreach (int slot in item.destSlots)
                {
                    // Wafers are looked up by module and slot index here, unlike the process-job
                    // checks, which look them up by carrier ID.
                    var wfinfo = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.WaferManager>.Instance.GetWafer((ModuleName)Enum.Parse(typeof(ModuleName), port), slot - 1);
                    if (wfinfo.IsEmpty) return false;
                    if (wfinfo.SubstE90Status != Torrozo.Core.Common.EnumE90Status.Processed) return false;
                }
            }

            _controlJobs[cjID].CJComplete();
            return true;
        }

        public bool ProcessResourceReady(string cjID)
        {
            if (!_controlJobs.ContainsKey(cjID))
                return false;

            return true;
        }

        /// <summary>
        /// One monitoring pass for the job-callback flow: remove finished jobs, stop unless both
        /// dictionaries still hold jobs, advance pooled process jobs whose carriers are verified,
        /// advance queued control jobs, then hand one ready material pair to the callback.
        /// Snapshots are taken before pruning, so later loops still visit the removed jobs, but
        /// their states match none of the later checks.
        /// </summary>
        public void MonitorJob()
        {
            E40ProcessJob[] pjObjs = _processJobs.Values.ToArray();
            E94ControlJob[] cObjs = _controlJobs.Values.ToArray();

            foreach (E40ProcessJob pObj in pjObjs)
            {
                // Process jobs in UNKNOWN or PROCESS_COMPLETE are dropped; the ContainsKey test
                // covers IDs already removed elsewhere, e.g. by PJTerminate, so Remove is only
                // tried on stored entries.
                if ((pObj.PJstate == ProcessJobState.UNKNOWN
                    || pObj.PJstate == ProcessJobState.PROCESS_COMPLETE)
                    && _processJobs.ContainsKey(pObj.ObjtID))
                    _processJobs.Remove(pObj.ObjtID);
            }
            foreach (E94ControlJob cObj in cObjs)
            {
                // Control jobs in NONE or COMPLETED are dropped in the same way.
                if ((cObj.state == ControlJobState.NONE
                    || cObj.state == ControlJobState.COMPLETED)
                    && _controlJobs.ContainsKey(cObj.ObjtID))
                    _controlJobs.Remove(cObj.ObjtID);
            }

            // No job advances unless at least one process job and one control job are stored, so a
            // process job created alone stays POOLED.
            if (_processJobs.Count == 0)
                return;

            if (_controlJobs.Count == 0)
                return;

            foreach (E40ProcessJob pObj in pjObjs)
            {
                // A pooled job advances for each of its carriers that sits at a port with both
                // carrier ID and slot map verified, so MaterialPresentAndResourceReady and the
                // callback can run once per qualifying carrier. The location indexes the port
                // dictionary directly and has to be one of its keys.
                if (pObj.PJstate == ProcessJobState.POOLED)
                {
                    foreach (ProcessMaterialName item in pObj.PRMtlNameList)
                    {
                        string port = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(item.CarrierID);
                        if (port == null)
                            continue;

                        if (_faloadports[port].GetCarrierIDStatus() == CarrierIDStatus.ID_VERIFICATION_OK
                            && _faloadports[port].GetSlotMapStatus() == SlotMapStatus.SLOT_MAP_VERIFICATION_OK)
                        {
                            pObj.MaterialPresentAndResourceReady();

                            // AssignProcessJob receives the material entry, recipe ID, recipe
                            // method, variable list and job ID for the carrier that passed the
                            // checks.
                            if (m_jobcallback != null)
                                m_jobcallback.AssignProcessJob(item, pObj.RecID, pObj.PRRecipeMethod, pObj.RecVariableList, pObj.ObjtID);
                            
                        }
                    }
                }
            }

            // Second stage, per control job; sourcePort holds a process job ID in this loop, not a
            // port name.
            foreach (E94ControlJob cObj in cObjs)
            {
                string sourcePort = string.Empty;

                // For a QUEUED control job, every listed process job already in SETTING_UP
                // triggers ProcessResourceReady on the control job, once per such process job.
                if (cObj.state == ControlJobState.QUEUED)
                {
                    foreach (string pjID in cObj.ProcessingCtrlSpec)
                    {
                        if (!_processJobs.ContainsKey(pjID))
                            continue;
                        if (_processJobs[pjID].PJstate != ProcessJobState.SETTING_UP)
                            continue;

                        sourcePort = pjID;
                        cObj.ProcessResourceReady();
                    }
                }

                // Control jobs without pairs stop here; the rest walk a copied array because
                // matching pairs are removed from MtrlOutSpec inside the loop.
                if (cObj.MtrlOutSpec == null || cObj.MtrlOutSpec.Count == 0)
                    continue;

                MtrlOutSpecPair[] mtpList = cObj.MtrlOutSpec.ToArray();
                List<MtrlOutSpecPair> mtpSendList = new List<MtrlOutSpecPair>();
                for (int i = 0; i < mtpList.Length; i++)
                {
                    // While SELECTED, a pair whose source and destination are both ready triggers
                    // MaterialArrived on the control job and MaterialReadyForProcessing on the
                    // last listed process job in SETTING_UP; with none in SETTING_UP the pair is
                    // skipped for this pass.
                    if (cObj.state == ControlJobState.SELECTED)
                    {
                        if (CheckCJMaterialSourceReady(mtpList[i])
                            && CheckCJMaterialDestReady(mtpList[i]))
                        {
                            sourcePort = string.Empty;
                            foreach (string pjid in cObj.ProcessingCtrlSpec)
                            {
                                if (!_processJobs.ContainsKey(pjid))
                                    continue;
                                if (_processJobs[pjid].PJstate != ProcessJobState.SETTING_UP)
                                    continue;
                                sourcePort = pjid;
                            }
                            if (string.IsNullOrEmpty(sourcePort))
                                continue;
                            cObj.MaterialArrived();
                            _processJobs[sourcePort].MaterialReadyForProcessing();
                        }
                    }

                    // Independent of the branch above, the last listed process job in PROCESSING
                    // is searched for; without one the pair waits for a later pass.
                    sourcePort = string.Empty;
                    foreach (string pjid in cObj.ProcessingCtrlSpec)
                    {
                        if (!_processJobs.ContainsKey(pjid))
                            continue;
                        if (_processJobs[pjid].PJstate != ProcessJobState.PROCESSING)
                            continue;
                        sourcePort = pjid;
                    }

                    if (string.IsNullOrEmpty(sourcePort))
                        continue;

                    // Only in EXECUTING with that process job PROCESSING is a ready pair taken: it
                    // goes into the send list and leaves MtrlOutSpec, so it is not offered again.
                    if (cObj.state == ControlJobState.EXECUTING
                        && _processJobs[sourcePort].PJstate == ProcessJobState.PROCESSING)
                    {
                        if (CheckCJMaterialSourceReady(mtpList[i])
                            && CheckCJMaterialDestReady(mtpList[i]))
                        {
                            mtpSendList.Add(mtpList[i]);
                            cObj.MtrlOutSpec.Remove(mtpList[i]);
                        }
                    }
                    // As soon as one pair is taken, the callback gets the control job ID, the
                    // source carrier's location and the listed process job IDs, and the whole pass
                    // ends, so at most one pair is handed over per call. The pair is removed from
                    // MtrlOutSpec before this, whether or not a callback is set.
                    if (mtpSendList.Count > 0)
                    {
                        if (m_jobcallback != null)
                            m_jobcallback.AssignControlJob(cObj.ObjtID, 
                                Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(mtpList[i].sourceCarID), cObj.ProcessingCtrlSpec);
    
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sorter variant of MonitorJob with the same pruning, pooled and queued steps, except that
        /// pooled jobs get no callback. Ready pairs are not removed from MtrlOutSpec; all ready
        /// pairs of one control job are collected and passed to BidSortJob, and the pass stops
        /// after the first control job that produced any.
        /// </summary>
        public void MonitorSorterJob()
        {
            E40ProcessJob[] pjObjs = _processJobs.Values.ToArray();
            E94ControlJob[] cObjs = _controlJobs.Values.ToArray();

            foreach (E40ProcessJob pObj in pjObjs)
            {
                // Same pruning rules as MonitorJob: UNKNOWN and PROCESS_COMPLETE process jobs,
                // NONE and COMPLETED control jobs.
                if ((pObj.PJstate == ProcessJobState.UNKNOWN
                    || pObj.PJstate == ProcessJobState.PROCESS_COMPLETE)
                    && _processJobs.ContainsKey(pObj.ObjtID))
                    _processJobs.Remove(pObj.ObjtID);
            }
            foreach (E94ControlJob cObj in cObjs)
            {
                if ((cObj.state == ControlJobState.NONE
                    || cObj.state == ControlJobState.COMPLETED)
                    && _controlJobs.ContainsKey(cObj.ObjtID))
                    _controlJobs.Remove(cObj.ObjtID);
            }

            if (_processJobs.Count == 0)
                return;

            if (_controlJobs.Count == 0)
                return;

            foreach (E40ProcessJob pObj in pjObjs)
            {
                if (pObj.PJstate == ProcessJobState.POOLED)
                {
                    foreach (ProcessMaterialName item in pObj.PRMtlNameList)
                    {
                        string port = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(item.CarrierID);
                        if (port == null)
                            continue;

                        // Here a verified carrier only advances the job; no AssignProcessJob call
                        // follows.
                        if (_faloadports[port].GetCarrierIDStatus() == CarrierIDStatus.ID_VERIFICATION_OK
                            && _faloadports[port].GetSlotMapStatus() == SlotMapStatus.SLOT_MAP_VERIFICATION_OK)
                            pObj.MaterialPresentAndResourceReady();
                    }
                }
            }

            foreach (E94ControlJob cObj in cObjs)
            {
                string sourcePort = string.Empty;

                // Queued control jobs move on through ProcessResourceReady once per listed process
                // job in SETTING_UP, as in MonitorJob.
                if (cObj.state == ControlJobState.QUEUED)
                {
                    foreach (string pjID in cObj.ProcessingCtrlSpec)
                    {
                        if (!_processJobs.ContainsKey(pjID))
                            continue;
                        if (_processJobs[pjID].PJstate != ProcessJobState.SETTING_UP)
                            continue;

                        sourcePort = pjID;
                        cObj.ProcessResourceReady();
                    }
                }

                if (cObj.MtrlOutSpec == null || cObj.MtrlOutSpec.Count == 0)
                    continue;

                MtrlOutSpecPair[] mtpList = cObj.MtrlOutSpec.ToArray();
                List<MtrlOutSpecPair> mtpSendList = new List<MtrlOutSpecPair>();
                for (int i = 0; i < mtpList.Length; i++)
                {
                    // The SELECTED branch matches MonitorJob: the last SETTING_UP process job
                    // receives MaterialReadyForProcessing when the pair is ready.
                    if (cObj.state == ControlJobState.SELECTED)
                    {
                        if (CheckCJMaterialSourceReady(mtpList[i])
                            && CheckCJMaterialDestReady(mtpList[i]))
                        {
                            sourcePort = string.Empty;
                            foreach (string pjid in cObj.ProcessingCtrlSpec)
                            {
                                if (!_processJobs.ContainsKey(pjid))
                                    continue;
                                if (_processJobs[pjid].PJstate != ProcessJobState.SETTING_UP)
                                    continue;
                                sourcePort = pjid;
                            }
                            if (string.IsNullOrEmpty(sourcePort))
                                continue;
                            cObj.MaterialArrived();
                            _processJobs[sourcePort].MaterialReadyForProcessing();
                        }
                    }

                    sourcePort = string.Empty;
                    foreach (string pjid in cObj.ProcessingCtrlSpec)
                    {
                        if (!_processJobs.ContainsKey(pjid))
                            continue;
                        if (_processJobs[pjid].PJstate != ProcessJobState.PROCESSING)
                            continue;
                        sourcePort = pjid;
                    }

                    if (string.IsNullOrEmpty(sourcePort))
                        continue;

                    // Ready pairs are only collected, not removed, so the same pairs qualify again
                    // on a later pass while their source wafers are still WaitingForProcessing.
                    if (cObj.state == ControlJobState.EXECUTING
                        && _processJobs[sourcePort].PJstate == ProcessJobState.PROCESSING)
                    {
                        if (CheckCJMaterialSourceReady(mtpList[i])
                            && CheckCJMaterialDestReady(mtpList[i]))
                        {
                            mtpSendList.Add(mtpList[i]);
                        }
                    }
                }
                // The batch goes to BidSortJob with sourcePort as left by the last pair examined,
                // which is the last listed process job in PROCESSING.
                if (mtpSendList.Count > 0)
                {
                    BidSortJob(sourcePort, cObj.ObjtID, mtpSendList);
                    // Ends the control-job loop, so at most one control job's batch starts per
                    // pass.
                    break;
                }
            }
        }

        /// <summary>
        /// Expands the pairs into per-wafer transfers, logs the job IDs and each transfer, and
        /// starts the StartRecipe operation with the process job's RecID, the transfer list and
        /// both IDs when at least one transfer results. Returns false only for an unknown process
        /// job, and true otherwise, even when nothing was started because a carrier had no
        /// location.
        /// </summary>
        public bool BidSortJob(string pjID, string cjID, List<MtrlOutSpecPair> mtrlpairs)
        {
            if (!_processJobs.ContainsKey(pjID)) return false;

            E40ProcessJob processObj = _processJobs[pjID];

            var mtrls = ConvertMtrlPair(mtrlpairs);
            Torrozo.Core.RT.Log.LOG.Write("Create job transfer CJ:" + cjID+",PJ:" + pjID);
            if (mtrls != null)
            {
                foreach (var mtrl in mtrls)
                    Torrozo.Core.RT.Log.LOG.Write(string.Format("Create job transfer from {0}.{1}", mtrl.sourcecarrier, mtrl.sourceslot)
                    + string.Format("to {0}.{1}", mtrl.destcarrier, mtrl.destslot));
            }
            // An empty transfer list, e.g. when every pair was skipped for a missing location,
            // starts nothing.
            if (mtrls != null && mtrls.Count != 0)
                Torrozo.Core.RT.OperationCenter.OP.DoOperation("StartRecipe", processObj.RecID, mtrls, pjID, cjID);

            return true;
        }

        private void PJDeleteMtrlPair(string pjid, MtrlOutSpecPair pair)
        {
            if (!_processJobs.ContainsKey(pjid)) return;
            ProcessMaterialName[] pms = _processJobs[pjid].PRMtlNameList.ToArray();
            for (int i = 0; i < pms.Length; i++)
            {
                if (pms[i].CarrierID != pair.sourceCarID) continue;
                foreach (int slotid in pair.sourceSlots)
                {
                    if (_processJobs[pjid].PRMtlNameList[i].SlotID.Contains(slotid))
                        _processJobs[pjid].PRMtlNameList[i].SlotID.Remove(slotid);
                    if (_processJobs[pjid].PRMtlNameList[i].SlotID.Count == 0)
                        _processJobs[pjid].PRMtlNameList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Expands each pair into transfers that match the i-th source slot with the i-th
        /// destination slot, both shifted from 1-based to 0-based; the longer slot list is cut to
        /// the shorter one. E.g. source [1,2,3] and destination [5,6] give 0 to 4 and 1 to 5. Pairs
        /// with a source or destination carrier that has no location are skipped.
        /// </summary>
        public List<SorterMtrlTransfer> ConvertMtrlPair(List<MtrlOutSpecPair> mtrlpairs)
        {
            List<SorterMtrlTransfer> list = new List<SorterMtrlTransfer>();
            foreach (MtrlOutSpecPair mtrl in mtrlpairs)
            {
                if (Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(mtrl.sourceCarID) == null)
                    continue;
                if (Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(mtrl.DestCarID) == null)
                    continue;
                // Both locations are parsed as ModuleName names, so a location that is not a
                // member name makes Enum.Parse throw ArgumentException.
                int sourceModule = (int)Enum.Parse(typeof(ModuleName), Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(mtrl.sourceCarID));
                int destModule = (int)Enum.Parse(typeof(ModuleName), Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(mtrl.DestCarID));

                // Takes the smaller of the two counts, e.g. three source slots and two destination
                // slots give 2.
                int slotCount = mtrl.sourceSlots.Count > mtrl.destSlots.Count ? mtrl.destSlots.Count : mtrl.sourceSlots.Count;

                for (int i = 0; i < slotCount; i++)
                {
                    list.Add(new SorterMtrlTransfer(mtrl.sourceCarID, mtrl.DestCarID, mtrl.sourceSlots[i] - 1, mtrl.destSlots[i] - 1));
                }
                
                
            }
            return list;
        }

        /// <summary>
        /// The source side is ready when the carrier has a location, that port's slot map and
        /// carrier ID are both verified, and every listed source slot, shifted to 0-based, holds a
        /// wafer in WaitingForProcessing. One empty slot or a wafer in another state, e.g.
        /// Processed, returns false; an empty slot list passes once the port checks do.
        /// </summary>
        public bool CheckCJMaterialSourceReady(MtrlOutSpecPair mtp)
        {
            string port = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(mtp.sourceCarID);
            if (string.IsNullOrEmpty(port))
                return false;

            // The location indexes the port dictionary directly and is parsed as a ModuleName just
            // below, so it has to work as both a port key and an enum member name.
            if (_faloadports[port].GetSlotMapStatus() != SlotMapStatus.SLOT_MAP_VERIFICATION_OK)
                return false;

            if (_faloadports[port].GetCarrierIDStatus() != CarrierIDStatus.ID_VERIFICATION_OK)
                return false;

            foreach (int slot in mtp.sourceSlots)
            {
                var wafer = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.WaferManager>.Instance.GetWafer((ModuleName)Enum.Parse(typeof(ModuleName), port), slot - 1);

                if (wafer.IsEmpty) return false;

                if (wafer.SubstE90Status != Torrozo.Core.Common.EnumE90Status.WaitingForProcessing) return false;
                       
            }
            return true;
        }

        /// <summary>
        /// Only the destination carrier's location and its port's slot map and carrier ID
        /// verification are checked; the destination slots themselves are not inspected, so
        /// occupied target slots are not detected here.
        /// </summary>
        public bool CheckCJMaterialDestReady(MtrlOutSpecPair mtp)
        {
            string port = Singleton<MIDEVO.Framework.Common.SubstrateTrackings.CarrierManager>.Instance.GetLocationByCarrierId(mtp.DestCarID);
            if (string.IsNullOrEmpty(port))
                return false;

            if (_faloadports[port].GetSlotMapStatus() != SlotMapStatus.SLOT_MAP_VERIFICATION_OK)
                return false;

            if (_faloadports[port].GetCarrierIDStatus() != CarrierIDStatus.ID_VERIFICATION_OK)
                return false;

            return true;
        }

        /// <summary>
        /// SVID get Value string
        /// <returns>string</returns>
        /// </summary>
        public string GetSvidValue(string svName)
        {
            // Reads the current value from the data center by name; a null result gives an empty
            // string and any other value its ToString text.
            object data = Torrozo.Core.RT.DataCenter.DATA.Poll(svName);
            if (data != null)
            {
                return data.ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// SVID get Int Value 
        /// </summary>
        /// <returns>int</returns>
        public int GetIntSvidValue(string svName)
        {
            // The cast unboxes, so only a boxed int converts; a boxed long, short or a string
            // throws InvalidCastException, which the catch turns into 0, the same result as a
            // missing value or a failing poll.
            try
            {
                object data =
                    Torrozo.Core.RT.DataCenter.DATA.Poll(svName);
                if (data != null)
                {
                    return (int)data;
                }
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// SVID get list Value
        /// </summary>
        /// <returns>SECsDataItem</returns>
        public SECsDataItem GetListSvidValue(string svName)
        {
            // A value that is not a SECsDataItem makes the cast throw, and the catch returns a new
            // empty list, as does a null result, so callers cannot tell a missing item from an
            // empty list.
            try
            {
                object data =
                    Torrozo.Core.RT.DataCenter.DATA.Poll(svName);
                if (data != null)
                {
                    return (SECsDataItem)data;
                }
                return new SECsDataItem(SECsFormat.List);
            }
            catch
            {
                return new SECsDataItem(SECsFormat.List);
            }
        }

        /// <summary>
        /// Returns the same live dictionary as FAProcessJobs; GetFAControlJobs and GetFALoadPorts
        /// below do the same for their fields.
        /// </summary>
        public Dictionary<string, E40ProcessJob> GetFAProcessJobs()
        {
            return _processJobs;
        }

        public Dictionary<string, E94ControlJob> GetFAControlJobs()
        {
            return _controlJobs;
        }

        public Dictionary<string, CarrierOnLPObject<ILoadPort>> GetFALoadPorts()
        {
            return _faloadports;
        }

        /// <summary>
        /// args[0] is the command name passed to the base Invoke, followed by up to two parameters;
        /// with one argument the parameter array is null. Any other count, including zero or four,
        /// invokes nothing but still returns true. A null args array or a null first element throws
        /// NullReferenceException.
        /// </summary>
        private bool InvokeFaCommand(string arg1, object[] args)
        {
            if (args.Length == 1)
                Invoke(args[0].ToString(), null);

            if (args.Length == 2)
                Invoke(args[0].ToString(), new object[] { args[1] });

            if (args.Length == 3)
                Invoke(args[0].ToString(), new object[] { args[1], args[2] });

            return true;
        }

        /// <summary>
        /// Forwards the command to the callback's ExcuteCommand and hands back its reason; without
        /// a callback it returns false with an empty reason.
        /// </summary>
        public bool ExecuteFACommand(string command, object[] args, out string reason)
        {
            reason = "";
            if (m_jobcallback == null)
                return false;

            return m_jobcallback.ExcuteCommand(command, args, out reason);
        }


        public bool Start(out string reason)
        {
            reason = "";
            return true;
        }

        public bool Pause(out string reason)
        {
            reason = "";
            return true;
        }

        public bool Resume(out string reason)
        {
            reason = "";
            return true;
        }

        public bool Abort(out string reason)
        {
            reason = "";
            return true;
        }

        public bool LotComplete(string lotId, out string reason)
        {
            reason = "";
            return true;
        }

        /// <summary>
        /// portId is cast to ModuleName and its name used as the port key, so if ModuleName value 1
        /// were LP1 the key would be "LP1". A number with no enum member turns into its digits,
        /// which matches no key and throws KeyNotFoundException.
        /// </summary>
        public bool ReadCarrierID(int portId, int startpage, int length, out string reason)
        { 
            return _faloadports[((ModuleName)portId).ToString()].ReadCarrierID(startpage, length, out reason);
        }

        /// <summary>
        /// Same port-number mapping as ReadCarrierID; the RFID text and page range pass through to
        /// the port object, which also sets the reason.
        /// </summary>
        public bool WriteCarrierID(int portId, string rfid, int startpage, int length, out string reason)
        {
            return _faloadports[((ModuleName)portId).ToString()].WriteRFID(rfid, startpage, length, out reason);
        }

        /// <summary>
        /// Each of the next three methods maps the port number through ModuleName in the same way
        /// and returns the port object's own result and reason.
        /// </summary>
        public bool Unclamp(int portId, out string reason)
        {
            return _faloadports[((ModuleName)portId).ToString()].UnClamp(out reason);
        }

        public bool Load(int portId, out string reason)
        {
            return _faloadports[((ModuleName)portId).ToString()].Load(out reason);
        }

        public bool Unload(int portId, out string reason)
        {
            return _faloadports[((ModuleName)portId).ToString()].Unload(out reason);
        }

        public bool ScanSlot(int portId, out string reason)
        {
            reason = "";
            return true;
        }

        public bool PPSelect(string recipeId, out string reason)
        {
            reason = "";
            return true;
        }

        /// <summary>
        /// The action is lower-cased before matching, so "ProceedWithCarrier" and
        /// "proceedwithcarrier" both match. cobj is read only by the recreate and proceed branches,
        /// so it has to be non-null there. Any action that does not return from a case returns
        /// false with the reason left empty; a null strAction throws NullReferenceException.
        /// </summary>
        public bool CarrierHandle(string strAction, int portID, MIDEVO.Framework.FA.Core.E87FA.FACarrier cobj, out string reason)
        {
            reason = "";
            switch (strAction.ToLower())
            {
                case "carrierrecreate":
                    // Recreate and proceed pass the carrier's ObjID, and proceed also passes the
                    // carrier object itself to the port.
                    return _faloadports[((ModuleName)portID).ToString()].CarrierRecreate(cobj.ObjID, out reason);
                case "proceedwithcarrier":
                    return _faloadports[((ModuleName)portID).ToString()].ProceedWithCarrier(cobj.ObjID,cobj, out reason);
                case "carrierrelease":
                    return _faloadports[((ModuleName)portID).ToString()].CarrierRelease(out reason);
                case "cancelcarrier":
                case "cancelcarrieratport":
                    return _faloadports[((ModuleName)portID).ToString()].CancelCarrier(out reason);
                case "bind":
                case "cancelbind":
                case "cancelcarriernotification":
                case "cancelcarrierout":
                case "carrierin":
                    break;
            } 
            return false;
        }

        public bool HostStartTransfer(SortHostCommand cmd, out string reason)
        {
            reason = "";
            return false;
        }

        /// <summary>
        /// Passes the filter text to the callback; with no callback an empty array comes back,
        /// which is why PJEnhCreat then rejects every process job.
        /// </summary>
        public string[] GetRecipeList(string param = "")
        {
            
            if (m_jobcallback != null)
            {
                               
                return m_jobcallback.GetRecipeList(param);
            }
                
            return new string[] { };
        }

        /// <summary>
        /// Returns the callback's recipe text for the given name and parameter, or an empty string
        /// when no callback is set, so an empty result cannot be told apart from an empty recipe.
        /// </summary>
        public string GetRecipeBody(string param, string recipename)
        {
            if (m_jobcallback != null)
                return m_jobcallback.GetRecipeBody(param, recipename);
            return "";
        }
    }
}
