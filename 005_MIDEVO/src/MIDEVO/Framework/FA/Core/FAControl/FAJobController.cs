/*
 * Connects the equipment side of the tool to host-side SECS/GEM job handling. Initialize stores
 * the callback, creates the process and control job tables and starts the load port, carrier,
 * substrate and location managers with this controller. It then registers command handlers, status
 * values and the full event list with the OP, DATA and EV services. After that, the equipment
 * reports load port, carrier and substrate changes through the Eqp_Note methods, which hand them
 * to the managers. Host requests create process jobs (PRJobCreateEnh and its wrappers) and control
 * jobs (CJCreate), and CJ/PJ commands drive them. Job state, queues and slot checks are kept in
 * the shared FAProcessJobs, FAControlJobs, CTRLJOBQUEUE and PRJobQueue tables, and decisions the
 * equipment must make are asked of FACallBack. Initialize has to run first, because job creation
 * reads the tables it creates and several methods call FACallBack without a null check.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.OperationCenter;
using FabConnect.SecsGemInterface.Common;
using FACore.E87FA;
using FACore.E90FA;
using MIDEVO.Framework.Common.CommonData;
using MIDEVO.Framework.FA.Core.CommonTypes;
using MIDEVO.Framework.FA.Core.ConcurrentCollections;
using MIDEVO.Framework.FA.Core.E39FA;
using MIDEVO.Framework.FA.Core.E40FA;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.E90FA;
using MIDEVO.Framework.FA.Core.E94FA;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace MIDEVO.Framework.FA.Core.FAControl
{
    /// <summary>
    /// Overrides FAHost's process job and control job creation entry points and adds equipment
    /// notifications, command dispatch and callback forwarding around them.
    /// </summary>
    public class FAJobController : FAHost
    {
        #region Public Method

        /// <summary>
        /// Does nothing when no callback is set, for example before Initialize or when Initialize
        /// was given null.
        /// </summary>
        public void InformPostEvent(string evtName,string evt,bool isAlarm = false)
        {
            if (FACallBack == null)
                return;
            FACallBack.PostEvent(evtName, evt);
        }

        /// <summary>
        /// Like InformPostEvent, this is silent when no callback is set, so log lines written
        /// before Initialize are dropped.
        /// </summary>
        public void PostLog(string module, string logtxt)
        {
            if   (FACallBack == null)
                return;
            FACallBack.PostLog(module, logtxt);
        }

        /// <summary>
        /// Builds a new array on each call, in the key order of the manager's objectList. Every
        /// entry is cast to FaLoadPort, so any other object type in that list would throw
        /// InvalidCastException here.
        /// </summary>
        public FaLoadPort[] GetAllFALoadPorts()
        {
            var ports = new List<FaLoadPort>();

            foreach (string key in FALoadPortManager.Instance.objectList.Keys)
            {
                ports.Add((FaLoadPort)FALoadPortManager.Instance.objectList[key]);
            }

            return ports.ToArray();
        }

        /// <summary>
        /// Same snapshot pattern as GetAllFALoadPorts, over the carrier manager's objectList, with
        /// each entry cast to FACarrier.
        /// </summary>
        public FACarrier[] GetAllFACarriers()
        {
            var carriers = new List<FACarrier>();

            foreach (string key in FACarrierManager.Instance.objectList.Keys)
            {
                carriers.Add((FACarrier)FACarrierManager.Instance.objectList[key]);
            }

            return carriers.ToArray();
        }

        public FASubstrate[] GetAllSubstrates()
        {
            return FASubstrateManager.Instance.GetAllSubstrates();
        }

        /// <summary>
        /// Finds a carrier only while it sits on a load port, unlike GetCarrier, which asks the
        /// carrier manager. Ports with no current carrier are skipped. The first port whose carrier
        /// ID matches exactly (case-sensitive string equality) wins. On no match, carrier is set to
        /// null and false is returned.
        /// </summary>
        public bool GetCarrierOnLoadPort(string carrierId, out FACarrier carrier)
        {
            foreach (string key in FALoadPortManager.Instance.objectList.Keys)
            {
                var port = (FaLoadPort)FALoadPortManager.Instance.objectList[key];
                if (port.CurrentCarrier == null)
                    continue;

                if (port.CurrentCarrier.CarrierID != carrierId)
                    continue;

                carrier = port.CurrentCarrier;
                return true;
            }

            carrier = null;
            return false;
        }

        public FaLoadPort GetLoadPort(int portId)
        {
            return FALoadPortManager.Instance.GetLoadPort(portId);
        }

        /// <summary>
        /// PRJobCreateEnh uses this lookup to reject a process job whose first material entry names
        /// a carrier the carrier manager does not know.
        /// </summary>
        public FACarrier GetCarrier(string carrierId)
        {
            return FACarrierManager.Instance.GetCarrierByCarrierId(carrierId);
        }

        #endregion

        #region SECS/GEM
        private string _equipmentName { get; set; }

        /// <summary>
        /// Order matters here: the callback and job tables are set up before any manager starts,
        /// and the OP, DATA and EV registrations come last. para is passed unchanged to the
        /// two-argument Initialize and may be null.
        /// </summary>
        public void Initialize(string equipName, string gemModelfile, int[] portNumbers, IEquipmentCallBack facontroller, Dictionary<string, object> para = null)
        {
            // The callback is stored before anything else, so the managers started below and the
            // job objects built later already see it.
            FACallBack = facontroller;
            _equipmentName = equipName;
            // New tables are made on every call, so calling Initialize a second time drops all
            // process and control jobs created so far.
            FAProcessJobs = new ThreadSafeDictionary<string, E40ProcessJob>();
            FAControlJobs = new ThreadSafeDictionary<string, E94ControlJob>();
            Initialize(gemModelfile, para);

            // The E39 root reports attribute changes (of substrates and locations) to the
            // equipment side.
            new Root(facontroller);
            // Each manager receives this controller. They report back through its Inform methods,
            // which in turn forward to FACallBack.
            FALoadPortManager.Instance.InitPort(portNumbers, this);
            FACarrierManager.Instance.Initialize(this);
            FASubstrateManager.Instance.Initialize(this);
            SubstrateLocationManager.Instance.Initialize(this);

            // Routes the named operations to the dispatchers below. Each handler receives the
            // operation name and its argument array.
            OP.Subscribe("FACommand", InvokeFaCommand);

            OP.Subscribe("FAControlJobsOperation", InvokeControlJobOperation);
            OP.Subscribe("FAProcessJobsOperation", InvokeProcessJobOperation);
            // Each value is supplied by a lambda, so a read returns the property's value at the
            // time of that read, not its value at subscription.
            DATA.Subscribe("System", "CommunicationStatus", () => FaCommunicationState);
            DATA.Subscribe("System", "ControlStatus", () => FaControlState);
            DATA.Subscribe("System", "ControlSubStatus", () => FaControlSubState);
            DATA.Subscribe("System", "SpoolingState", () => SpoolingState);
            DATA.Subscribe("System", "SpoolingActual", () => SpoolingActual);
            DATA.Subscribe("System", "SpoolingTotal", () => SpoolingTotal);
            DATA.Subscribe("System", "SpoolingFullTime", () => SpoolingFullTime);
            DATA.Subscribe("System", "SpoolingStartTime", () => SpoolingStartTime);
            DATA.Subscribe("System", "IsSpoolingEnable", () => IsSpoolingEnable);

            // Registers the process job and control job state transition events under the CEID
            // names from FACore.CEIDName, each with a readable description.
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_CREATED, "PJ_CREATED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_SETTINGUP, "PJ_SETTINGUP"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_WAITINGFORSTART, "PJ_WAITINGFORSTART"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_PROCESSING_4, "PJ_PROCESSING_4"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_PROCESSING_5, "PJ_PROCESSING_5"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_PRCOMPLETED, "PJ_PRCOMPLETED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_COMPLETED, "PJ_COMPLETED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_PAUSING, "PJ_PAUSING"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_PAUSED, "PJ_PAUSED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_RESUMED, "PJ_RESUMED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_STOPPING_11, "PJ_STOPPING_11"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_STOPPING_12, "PJ_STOPPING_12"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_ABORTING_13, "PJ_ABORTING_13"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_ABORTING_14, "PJ_ABORTING_14"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_ABORTING_15, "PJ_ABORTING_15"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_ABORTED, "PJ_ABORTED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_STOPPED, "PJ_STOPPED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.PJ_CANCELED, "PJ_CANCELED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_CREATED, "CJ_CREATED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_CANCELED, "CJ_CANCELED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_SELECTED, "CJ_SELECTED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_DESELECT, "CJ_DESELECT"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_EXECUTING_5, "CJ_EXECUTING_5"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_WAITINGFORSTART, "CJ_WAITINGFORSTART"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_EXECUTING_7, "CJ_EXECUTING_7"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_PAUSED, "CJ_PAUSED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_RESUMED, "CJ_RESUMED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_COMPLETED, "CJ_COMPLETED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_STOPPED, "CJ_STOPPED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_ABORTED, "CJ_ABORTED"));
            EV.Subscribe(new EventItem("Event", FACore.CEIDName.CJ_DELETED, "CJ_DELETED"));

            // GEM control state, process, alarm, spooling, message and recipe events. Each is
            // registered by its plain name with a "GEM:" description.
            EV.Subscribe(new EventItem("Event", "OFFLINE", "GEM: OFFLINE"));
            EV.Subscribe(new EventItem("Event", "LOCAL", "GEM: LOCAL"));
            EV.Subscribe(new EventItem("Event", "REMOTE", "GEM: REMOTE"));
            EV.Subscribe(new EventItem("Event", "OP_COMMAND", "GEM: OP_COMMAND"));

            EV.Subscribe(new EventItem("Event", "PROC_START", "GEM: PROC_START"));
            EV.Subscribe(new EventItem("Event", "PROC_COMP", "GEM: PROC_COMP"));
            EV.Subscribe(new EventItem("Event", "PROC_STOP", "GEM: PROC_STOP"));
            EV.Subscribe(new EventItem("Event", "PROC_CHANGED", "GEM: PROC_CHANGED"));
            EV.Subscribe(new EventItem("Event", "ALRM_DTC", "GEM: ALRM_DTC"));
            EV.Subscribe(new EventItem("Event", "ALRM_CLR", "GEM: ALRM_CLR"));
            EV.Subscribe(new EventItem("Event", "ECCHANGED", "GEM: ECCHANGED"));
            EV.Subscribe(new EventItem("Event", "MTLHARV", "GEM: MTLHARV"));
            EV.Subscribe(new EventItem("Event", "MTLHRMV", "GEM: MTLHRMV"));
            EV.Subscribe(new EventItem("Event", "SPLACTIVATED", "GEM: SPLACTIVATED"));
            EV.Subscribe(new EventItem("Event", "SPLDEACTIVATED", "GEM: SPLDEACTIVATED"));
            EV.Subscribe(new EventItem("Event", "SPLTRSFAIL", "GEM: SPLTRSFAIL"));
            EV.Subscribe(new EventItem("Event", "MSG_RECOGNITION", "GEM: MSG_RECOGNITION"));
            EV.Subscribe(new EventItem("Event", "RCP_CREATED", "GEM: RCP_CREATED"));
            EV.Subscribe(new EventItem("Event", "RCP_CHANGED", "GEM: RCP_CHANGED"));

            #region e87 event

            // E87 load port transfer state transitions. Each name encodes a from-state and a
            // to-state, as the description repeats.
            EV.Subscribe(new EventItem("Event", "LPT_NtoO", "E87:Load Port Transfer State LPT_NtoO"));
            EV.Subscribe(new EventItem("Event", "LPT_NtoI", "E87:Load Port Transfer State LPT_NtoI"));
            EV.Subscribe(new EventItem("Event", "LPT_OtoI", "E87:Load Port Transfer State LPT_OtoI"));
            EV.Subscribe(new EventItem("Event", "LPT_ItoO", "E87:Load Port Transfer State LPT_ItoO"));
            EV.Subscribe(new EventItem("Event", "LPT_ItoTR", "E87:Load Port Transfer State LPT_ItoTR"));
            EV.Subscribe(new EventItem("Event", "LPT_ItoTB", "E87:Load Port Transfer State LPT_ItoTB"));
            EV.Subscribe(new EventItem("Event", "LPT_TRtoRTL", "E87:Load Port Transfer State LPT_TRtoRTL"));
            EV.Subscribe(new EventItem("Event", "LPT_TRtoRTU", "E87:Load Port Transfer State LPT_TRtoRTU"));
            EV.Subscribe(new EventItem("Event", "LPT_RTLtoTB", "E87:Load Port Transfer State LPT_RTLtoTB"));
            EV.Subscribe(new EventItem("Event", "LPT_RTUtoTB", "E87:Load Port Transfer State LPT_RTUtoTB"));
            EV.Subscribe(new EventItem("Event", "LPT_TBtoRTL", "E87:Load Port Transfer State LPT_TBtoRTL"));
            EV.Subscribe(new EventItem("Event", "LPT_TBtoRTU", "E87:Load Port Transfer State LPT_TBtoRTU"));
            EV.Subscribe(new EventItem("Event", "LPT_TBtoTR", "E87:Load Port Transfer State LPT_TBtoTR"));

            // E87 carrier ID verification state transitions. Names with a numeric suffix register
            // the same from/to pair more than once under different names.
            EV.Subscribe(new EventItem("Event", "CID_NtoWFH", "E87:Carrier ID State CID_NtoWFH"));
            EV.Subscribe(new EventItem("Event", "CID_NtoIVO", "E87:Carrier ID State CID_NtoIVO"));
            EV.Subscribe(new EventItem("Event", "CID_NtoIVF", "E87:Carrier ID State CID_NtoIVF"));
            EV.Subscribe(new EventItem("Event", "CID_WFHtoIVO", "E87:Carrier ID State CID_WFHtoIVO"));
            EV.Subscribe(new EventItem("Event", "CID_WFHtoIVF", "E87:Carrier ID State CID_WFHtoIVF"));
            EV.Subscribe(new EventItem("Event", "CID_DELETED", "E87:Carrier ID State CID_DELETED"));
            EV.Subscribe(new EventItem("Event", "CID_NtoINR", "E87:Carrier ID State CID_NtoINR"));
            EV.Subscribe(new EventItem("Event", "CID_INRtoIVO_6", "E87:Carrier ID State CID_INRtoIVO_6"));
            EV.Subscribe(new EventItem("Event", "CID_INRtoIVO_11", "E87:Carrier ID State CID_INRtoIVO_11"));
            EV.Subscribe(new EventItem("Event", "CID_INRtoWFH_7", "E87:Carrier ID State CID_INRtoWFH_7"));
            EV.Subscribe(new EventItem("Event", "CID_INRtoWFH_10", "E87:Carrier ID State CID_INRtoWFH_10"));

            // E87 carrier slot map status transitions.
            EV.Subscribe(new EventItem("Event", "CSM_SMNRtoWFH", "E87:Carrier Slot Map Status CSM_SMNRtoWFH"));
            EV.Subscribe(new EventItem("Event", "CSM_SMNRtoSMVO", "E87:Carrier Slot Map Status CSM_SMNRtoSMVO"));
            EV.Subscribe(new EventItem("Event", "CSM_WFHtoSMVO", "E87:Carrier Slot Map Status CSM_WFHtoSMVO"));
            EV.Subscribe(new EventItem("Event", "CSM_WFHtoSMVF", "E87:Carrier Slot Map Status CSM_WFHtoSMVF"));
            EV.Subscribe(new EventItem("Event", "CSM_SMNRtoSMVF", "E87:Carrier Slot Map Status CSM_SMNRtoSMVF"));

            // E87 carrier accessing status transitions.
            EV.Subscribe(new EventItem("Event", "CA_NAtoIA", "E87:Carrier Accessing Status CA_NAtoIA"));
            EV.Subscribe(new EventItem("Event", "CA_toNA", "E87:Carrier Accessing Status CA_toNA"));
            EV.Subscribe(new EventItem("Event", "CA_IAtoCC", "E87:Carrier Accessing Status CA_IAtoCC"));
            EV.Subscribe(new EventItem("Event", "CA_IAtoCS", "E87:Carrier Accessing Status CA_IAtoCS"));
            EV.Subscribe(new EventItem("Event", "CA_NAtoCS", "E87:Carrier Accessing Status CA_NAtoCS"));

            // E87 load port reservation and load port/carrier association events follow, two and
            // three names respectively.
            EV.Subscribe(new EventItem("Event", "LPR_NRtoR", "E87:Load Port Reservation LPR_NRtoR"));
            EV.Subscribe(new EventItem("Event", "LPR_RtoNR", "E87:Load Port Reservation LPR_RtoNR"));

            EV.Subscribe(new EventItem("Event", "LPCA_NAtoA", "E87:Load Port/Carrier Association State LPCA_NAtoA"));
            EV.Subscribe(new EventItem("Event", "LPCA_AtoNA", "E87:Load Port/Carrier Association State LPCA_AtoNA"));
            EV.Subscribe(new EventItem("Event", "LPCA_AtoA", "E87:Load Port/Carrier Association State LPCA_AtoA"));

            // E87 access mode transitions between automatic and manual.
            EV.Subscribe(new EventItem("Event", "AM_NtoA", "E87:Access Mode AM_NtoA"));
            EV.Subscribe(new EventItem("Event", "AM_NtoM", "E87:Access Mode AM_NtoM"));
            EV.Subscribe(new EventItem("Event", "AM_MtoA", "E87:Access Mode AM_MtoA"));
            EV.Subscribe(new EventItem("Event", "AM_AtoM", "E87:Access Mode AM_AtoM"));

            // Carrier management events: carrier open and close, clamp, dock, ID read and write
            // results, arrival, removal, mapping completion, and load and unload.
            EV.Subscribe(new EventItem("Event", "CR_OPN", "E87:CMS CR_OPN"));
            EV.Subscribe(new EventItem("Event", "CR_CLS", "E87:CMS CR_CLS"));
            EV.Subscribe(new EventItem("Event", "CLCHG", "E87:CMS CLCHG"));
            EV.Subscribe(new EventItem("Event", "CCLMP", "E87:CMS CCLMP"));
            EV.Subscribe(new EventItem("Event", "CUCLMP", "E87:CMS CUCLMP"));
            EV.Subscribe(new EventItem("Event", "CDOCK", "E87:CMS CDOCK"));
            EV.Subscribe(new EventItem("Event", "CUDOCK", "E87:CMS CUDOCK"));
            EV.Subscribe(new EventItem("Event", "CIDRFAIL", "E87:CMS CIDRFAIL"));
            EV.Subscribe(new EventItem("Event", "UNKNOWN_CID", "E87:CMS UNKNOWN_CID"));
            EV.Subscribe(new EventItem("Event", "CIDREAD", "E87:CMS CIDREAD"));
            EV.Subscribe(new EventItem("Event", "CR_ARRIVE", "E87:CMS Carrier Arrived"));
            EV.Subscribe(new EventItem("Event", "CR_REMOVE", "E87:CMS Carrier Removed"));
            EV.Subscribe(new EventItem("Event", "CID_WRITE", "Carrier ID write"));
            EV.Subscribe(new EventItem("Event", "CID_WRITE_FAIL", "Carrier ID write failed"));
            EV.Subscribe(new EventItem("Event", "CR_MAPPING_COMPLETE", "E87:Slot map available"));
            EV.Subscribe(new EventItem("Event", "CR_UNLOADED", "E87:Carrier unloaded"));
            EV.Subscribe(new EventItem("Event", "CR_LOADED", "E87:Carrier loaded"));

            #endregion

            #region e90 event

            // E90 substrate transport and processing state transitions. A "#n" suffix separates
            // registrations for the same target state under different names.
            EV.Subscribe(new EventItem("Event", "STS_AT SOURCE#1", "E90:STS STS_ATSOURCE_1"));
            EV.Subscribe(new EventItem("Event", "STS_AT SOURCE#3", "E90:STS STS_ATSOURCE_3"));
            EV.Subscribe(new EventItem("Event", "STS_AT SOURCE#8", "E90:STS STS_ATSOURCE_8"));
            EV.Subscribe(new EventItem("Event", "STS_AT WORK#2", "E90:STS STS_ATWORK_2"));
            EV.Subscribe(new EventItem("Event", "STS_AT WORK#4", "E90:STS STS_ATWORK_4"));
            EV.Subscribe(new EventItem("Event", "STS_AT WORK#6", "E90:STS STS_ATWORK_6"));
            EV.Subscribe(new EventItem("Event", "STS_AT DESTINATION", "E90:STS STS_ATDESTINATION"));
            EV.Subscribe(new EventItem("Event", "STS_NEEDS PROCESSING#10", "E90:STS STS_NEEDSPROCESSING_10"));
            EV.Subscribe(new EventItem("Event", "STS_NEEDS PROCESSING#13", "E90:STS STS_NEEDSPROCESSING_13"));
            EV.Subscribe(new EventItem("Event", "STS_IN PROCESS", "E90:STS STS_INPROCESS"));
            EV.Subscribe(new EventItem("Event", "STS_PROCESSED", "E90:STS STS_PROCESSED"));
            EV.Subscribe(new EventItem("Event", "STS_ABORTED", "E90:STS STS_ABORTED"));
            EV.Subscribe(new EventItem("Event", "STS_STOPPED", "E90:STS STS_STOPPED"));
            EV.Subscribe(new EventItem("Event", "STS_REJECTED", "E90:STS STS_REJECTED"));
            EV.Subscribe(new EventItem("Event", "STS_LOST#12", "E90:STS STS_LOST_12"));
            EV.Subscribe(new EventItem("Event", "STS_LOST#14", "E90:STS STS_LOST_14"));
            EV.Subscribe(new EventItem("Event", "STS_SKIPPED#12", "E90:STS STS_SKIPPED_12"));
            EV.Subscribe(new EventItem("Event", "STS_SKIPPED#14", "E90:STS STS_SKIPPED_14"));
            EV.Subscribe(new EventItem("Event", "STS_DELETED#7", "E90:STS STS_DELETED_7"));
            EV.Subscribe(new EventItem("Event", "STS_DELETED#9", "E90:STS STS_DELETED_9"));
            // E90 substrate location occupied, unoccupied and no-state transitions.
            EV.Subscribe(new EventItem("Event", "STS_OCCUPIED#1", "E90:Substrate Location State STS_OCCUPIED_1"));
            EV.Subscribe(new EventItem("Event", "STS_UNOCCUPIED#2", "E90:Substrate Location State STS_UNOCCUPIED_2"));
            EV.Subscribe(new EventItem("Event", "STS_OCCUPIED#3", "E90:Substrate Location State STS_OCCUPIED_3"));
            EV.Subscribe(new EventItem("Event", "STS_UNOCCUPIED#4", "E90:Substrate Location State STS_UNOCCUPIED_4"));
            EV.Subscribe(new EventItem("Event", "STS_NOSTATE#5", "E90:Substrate Location State STS_NOSTATE_5"));
            EV.Subscribe(new EventItem("Event", "STS_NOSTATE#6", "E90:Substrate Location State STS_NOSTATE_6"));

            #endregion

            // Equipment-specific events for light tower, buzzer and sensors, then wafer movement,
            // sequence and recipe progress, then equipment mode.
            EV.Subscribe(new EventItem("Event", "LitghtTowerStatusChanged", "Equipment Inherent: LitghtTowerStatusChanged"));
            EV.Subscribe(new EventItem("Event", "Buzzer Status Changed", "Equipment Inherent: BuzzerStatusChanged"));
            EV.Subscribe(new EventItem("Event", "PresenceSensorChanged", "Equipment Inherent: PresenceSensorChanged"));
            EV.Subscribe(new EventItem("Event", "PlacementSensorChanged", "Equipment Inherent: PlacementSensorChanged"));

            EV.Subscribe(new EventItem("Event", "STS_WaferLeftMovement", "Equipment Inherent: STS_WaferLeftMovement"));
            EV.Subscribe(new EventItem("Event", "STS_WaferArriveMovement", "Equipment Inherent: STS_WaferArriveMovement"));
            EV.Subscribe(new EventItem("Event", "STS_SequenceStart", "Equipment Inherent: STS_SequenceStart"));
            EV.Subscribe(new EventItem("Event", "STS_SequenceComplete", "Equipment Inherent: STS_SequenceComplete"));
            EV.Subscribe(new EventItem("Event", "STS_RecipeStart", "Equipment Inherent: STS_RecipeStart"));
            EV.Subscribe(new EventItem("Event", "STS_RecipeComlete", "Equipment Inherent: STS_RecipeComlete"));
            EV.Subscribe(new EventItem("Event", "STS_RecipeStepStart", "Equipment Inherent: STS_RecipeStepStart"));
            EV.Subscribe(new EventItem("Event", "STS_RecipeStepComplete", "Equipment Inherent: STS_RecipeStepComplete"));

            EV.Subscribe(new EventItem("Event", "EQP_MODE_AUTO", "Equipment Inherent: Equipment mode changed to auto."));
            EV.Subscribe(new EventItem("Event", "EQP_MODE_MANUAL", "Equipment Inherent: Equipment mode changed to manual."));

            // Each read runs the _lstPjobs or _lstCjobs getter, which converts the current job
            // tables into new lists of WCF objects.
            DATA.Subscribe("ProcessJobs", () => _lstPjobs);
            DATA.Subscribe("ControlJobs", () => _lstCjobs);

            // Free space is the configured maximum minus the current count. For example, 3
            // control jobs of 10 gives CJQueue_Space 7.
            DATA.Subscribe("CJQueue_Space", () => (CtrJobMaxSpace - m_ControlJobList.Count));
            // Works the same way as CJQueue_Space. For example, 5 process jobs against a maximum
            // of 20 gives PJQueue_Space 15.
            DATA.Subscribe("PJQueue_Space", () => (PRJobMaxSpace - m_ProcessJobList.Count));
        }

        /// <summary>
        /// args[0] names the method passed to Invoke, and up to two more elements become its
        /// arguments. For example, {"X", 1} calls Invoke("X", new object[] { 1 }). An empty array,
        /// or one with more than three elements, invokes nothing, and true is returned either way.
        /// </summary>
        bool InvokeFaCommand(string arg1, object[] args)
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
        /// Builds a new list on each read from m_ProcessJobList.Values. Callers get a snapshot, and
        /// changing it does not affect the jobs.
        /// </summary>
        private List<WCFProcessJobInterface> _lstPjobs
        {
            get
            {
                var list = new List<WCFProcessJobInterface>();
                foreach (var job in m_ProcessJobList.Values)
                {
                    list.Add(Convertpj(job));
                }
                return list;
            }
        }
        /// <summary>
        /// Same snapshot pattern as _lstPjobs, over m_ControlJobList.
        /// </summary>
        private List<WCFControlJobInterface> _lstCjobs
        {
            get
            {
                var list = new List<WCFControlJobInterface>();
                foreach (var job in m_ControlJobList.Values)
                {
                    list.Add(Convertcj(job));
                }
                return list;
            }
        }

        /// <summary>
        /// Copies the listed process job fields into a WCF transfer object. Enum fields (state,
        /// material type, recipe method) are sent as their names via ToString, and other process
        /// job data is not carried over.
        /// </summary>
        WCFProcessJobInterface Convertpj(E40ProcessJob pj)
        {
            var wcf = new WCFProcessJobInterface();
            wcf.CompleteTime = pj.CompleteTime;
            wcf.CreateTime = pj.CreateTime;
            wcf.ObjtID = pj.objID;
            wcf.ObjType = pj.ObjType;
            wcf.PJstate = pj.PRJobState.ToString();
            wcf.PRMtlType = pj.PRMtlType.ToString();
            wcf.PRProcessStart = pj.PRProcessStart;
            wcf.PRRecipeMethod = pj.PRRecipeMethod.ToString();
            wcf.RecID = pj.RecID;
            return wcf;
        }

        /// <summary>
        /// Control job counterpart of Convertpj. Processing order and state go out as enum names,
        /// and the start method goes out as the bool it is.
        /// </summary>
        WCFControlJobInterface Convertcj(E94ControlJob cj)
        {
            var wcf = new WCFControlJobInterface();
            wcf.CompleteTime = cj.CompleteTime;
            wcf.CreateTime = cj.CreateTime;
            wcf.ObjtID = cj.objID;
            wcf.ObjType = cj.ObjType;
            wcf.ProcessingOrderMgmt = cj.ProcessingOrderMgmt.ToString();
            wcf.StartMethod = cj.StartMethod;
            wcf.state = cj.State.ToString();
            return wcf;
        }
        /// <summary>
        /// Expects arg2 as {operation, control job ID}. For example, {"Pause", "CJ1"} calls
        /// CJPause("CJ1"). With fewer than two elements, objId stays null and false is returned
        /// before any switch.
        /// </summary>
        private bool InvokeControlJobOperation(string arg1, object[] arg2)
        {
            string objId = null;
            string operation = null;
            if (arg2 != null && arg2.Length > 1)
            {
                operation = (string)arg2[0];
                objId = (string)arg2[1];
            }


            if (objId == null)
            {
                return false;
            }

            // Queue and unknown operations return false.
            switch (operation)
            {
                // Each case returns the command method's result. For control jobs, as the note on
                // CJAbort says, that result only tells whether the ID exists.
                case "Resume":
                    return CJResume(objId);
                case "Pause":
                    return CJPause(objId);
                case "Start":
                    return CJStart(objId);
                case "Stop":
                    return CJStop(objId);
                case "Abort":
                    return CJAbort(objId);
                case "Cancel":
                    return CJCancelled(objId);
                case "DeSelect":
                    return CJDeselect(objId);
                // "Queue" is recognised but takes no action, so it reaches the common return
                // false, as any unlisted operation does.
                case "Queue":
                    break;
            }
            return false;
        }

        /// <summary>
        /// Same {operation, ID} layout as the control job dispatcher, here naming a process job.
        /// "Pause" maps to PJPauseing, "Stop" to PJStopping, and "Cancel" to PJCancel, which
        /// requests an abort.
        /// </summary>
        bool InvokeProcessJobOperation(string arg1, object[] arg2)
        {
            string objId = null;
            string operation = null;
            if (arg2 != null && arg2.Length > 1)
            {
                operation = (string)arg2[0];
                objId = (string)arg2[1];
            }


            if (objId == null)
            {
                return false;
            }

            switch (operation)
            {
                case "Resume":
                    return PJResume(objId);
                case "Pause":
                    return PJPauseing(objId);
                case "Start":
                    return PJStart(objId);
                case "Stop":
                    return PJStopping(objId);
                case "Abort":
                    return PJAbort(objId);
                case "Cancel":
                    return PJCancel(objId);
                case "DeSelect":
                    return CJDeselect(objId);
                case "Queue":
                    break;
            }
            return false;
        }

        /// <summary>
        /// The E84 load and unload notifications below look up the port by number and do nothing
        /// for an unknown port. The event is then passed to that port object.
        /// </summary>
        public void Eqp_NoteLoadPortE84LoadStart(int port)
        {
            var e87 = FALoadPortManager.Instance.GetLoadPort(port);
            if (e87 == null)
                return;
            e87.InformE84LoadStart();
        }
        public void Eqp_NoteLoadPortE84LoadComplete(int port)
        {
            var e87 = FALoadPortManager.Instance.GetLoadPort(port);
            if (e87 == null)
                return;
            e87.InformE84LoadComplete();
        }
        public void Eqp_NoteLoadPortE84UnloadStart(int port)
        {
            var e87 = FALoadPortManager.Instance.GetLoadPort(port);
            if (e87 == null)
                return;
            e87.InformE84UnloadStart();
        }
        public void Eqp_NoteLoadPortE84UnloadComplete(int port)
        {
            var e87 = FALoadPortManager.Instance.GetLoadPort(port);
            if (e87 == null)
                return;
            e87.InformE84UnloadComplete();
        }

        /// <summary>
        /// isCarrierOn is passed through with an empty string as the second argument to the port's
        /// transfer-ready handling.
        /// </summary>
        public void Eqp_NoteLoadPortTransferReady(int port, bool isCarrierOn)
        {
            var e87 = FALoadPortManager.Instance.GetLoadPort(port);
            if (e87 == null)
                return;
            e87.InformTransferReady(isCarrierOn, "");
        }

        /// <summary>
        /// Load and unload start/complete notifications without the E84 prefix. An unknown port
        /// number is ignored here as well.
        /// </summary>
        public void Eqp_NoteLoadPortLoadStart(int port)
        {
            var e87 = FALoadPortManager.Instance.GetLoadPort(port);
            if (e87 == null)
                return;
            e87.InformLoadStart();
        }

        public void Eqp_NoteLoadPortLoadComplete(int port)
        {
            var e87 = FALoadPortManager.Instance.GetLoadPort(port);
            if (e87 == null)
                return;
            e87.InformLoadComplete();
        }

        public void Eqp_NoteLoadPortUnloadStart(int port)
        {
            var e87 = FALoadPortManager.Instance.GetLoadPort(port);
            if (e87 == null)
                return;
            e87.InformUnloadStart();
        }

        public void Eqp_NoteLoadPortUnloadComplete(int port)
        {
            var e87 = FALoadPortManager.Instance.GetLoadPort(port);
            if (e87 == null)
                return;
            e87.InformUnloadComplete();
        }

        #region carrier
        /// <summary>
        /// The load port manager is told of the arrival before the carrier manager creates the
        /// carrier object for that port. The carrier ID defaults to empty when it is not yet known.
        /// </summary>
        public void Eqp_NoteCarrierArrived(int port, string carrierId = "")
        {
            FALoadPortManager.Instance.InformCarrierArrived(port);
            FACarrierManager.Instance.InformCarrierCreate(port, carrierId);
        }

        /// <summary>
        /// Used once the ID has been read after arrival, so the carrier manager can update the
        /// carrier object created for that port.
        /// </summary>
        public void Eqp_NoteCarrierIdRead(int port, string carrierId)
        {
            FACarrierManager.Instance.InformCarrierIdUpdate(port, carrierId);
        }

        /// <summary>
        /// Always returns true. Any outcome of the slot map handling stays inside the carrier
        /// manager.
        /// </summary>
        public bool Eqp_NoteCarrierSlotMapRead(int  portId, string slotMap, string carrierId)
        {
            FACarrierManager.Instance.InformSlotMapRead(portId, slotMap, carrierId);
            return true;
        }
        /// <summary>
        /// The port manager is told first, and only it receives isNeedTrigMsg. The carrier manager
        /// then drops its carrier for that port. True is always returned.
        /// </summary>
        public bool Eqp_NoteCarrierRemoved(int portId, bool isNeedTrigMsg)
        {
            FALoadPortManager.Instance.InformCarrierRemoved(portId, isNeedTrigMsg);
            FACarrierManager.Instance.InformCarrierRemoved(portId);
            return true;
        }

        /// <summary>
        /// The internal location change is only passed to the carrier manager while the control
        /// state is online remote. A positive destination port still creates the carrier object
        /// there in any state.
        /// </summary>
        public bool Eqp_NoteCarrierInternalLocationChange(string carrierId, string locationName, int destPortId = 0)
        {
            // The control state must equal "Remote" exactly. Other spellings or states skip the
            // location update. With the default destPortId of 0, no carrier object is created
            // either.
            if (FaControlState == "Remote")
                FACarrierManager.Instance.InformCarrierInternalLocationChange(carrierId, locationName, destPortId);

            if (destPortId > 0)
                FACarrierManager.Instance.InformCarrierCreate(destPortId, carrierId);
            return true;
        }
        #endregion

        #region substrate
        /// <summary>
        /// The manager's ErrorStatus is not examined, and true is returned whether or not creation
        /// succeeded. The substrate notifications below follow the same always-true pattern.
        /// </summary>
        public bool Eqp_NoteSubstrateCreate(string locationId, string substId, int portId, string lotid, string carrierId, int slot)
        {
            ErrorStatus error;
            FASubstrateManager.Instance.CreateSubstrateObject(locationId, substId, portId, lotid, carrierId, slot,out error);
            return true;
        }

        /// <summary>
        /// originalSubstId picks the existing substrate object, which is given the new substId and
        /// lotId.
        /// </summary>
        public bool Eqp_NoteSubstrateIdUpdate(string originalSubstId, string substId, string lotId)
        {
            FASubstrateManager.Instance.UpdateSubstrateObjID(originalSubstId, substId, lotId);
            return true;
        }

        /// <summary>
        /// The service acknowledge from the manager is not examined, and the caller always sees
        /// true.
        /// </summary>
        public bool Eqp_NoteDeleteSubstrateObject(string substId)
        {
            E90.ServiceAcknowledge serviceAcknowledge;
            FASubstrateManager.Instance.DeleteSubstrateObject(substId,out serviceAcknowledge);
            return true;
        }

        /// <summary>
        /// The three movement notifications (to a work location, to a destination, back to the
        /// source) each pass the substrate and target location to the substrate manager.
        /// </summary>
        public bool Eqp_NoteSubstrateMoveToWorkLocation(string substId, string locationId)
        {
            FASubstrateManager.Instance.SubstrateMoveToWorkLocation(substId,locationId);
            return true;
        }
        public bool Eqp_NoteSubstrateMoveToDestinationLocation(string substId, string locationId)
        {
            FASubstrateManager.Instance.SubstrateMoveToDestination(substId, locationId);
            return true;
        }

        public bool Eqp_NoteSubstrateReturnToSource(string substId, string locationId)
        {
            FASubstrateManager.Instance.SubstrateReturnToSource(substId, locationId);
            return true;
        }

        /// <summary>
        /// The process start, complete, stopped, aborted, rejected, skipped and reprocess
        /// notifications each pass only the substrate ID to the matching substrate manager method.
        /// </summary>
        public bool Eqp_NoteSubstrateProcessStart(string substId)
        {
            FASubstrateManager.Instance.SubstrateProcessStart(substId);
            return true;
        }
        public bool Eqp_NoteSubstrateProcessComplete(string substId)
        {
            FASubstrateManager.Instance.SubstrateProcessComplete(substId);
            return true;
        }

        public bool Eqp_NoteSubstrateProcessStopped(string substId)
        {
            FASubstrateManager.Instance.SubstrateProcessStopped(substId);
            return true;
        }
        public bool Eqp_NoteSubstrateProcessAborted(string substId)
        {
            FASubstrateManager.Instance.SubstrateProcessAborted(substId);
            return true;
        }
        public bool Eqp_NoteSubstrateProcessRejected(string substId)
        {

            FASubstrateManager.Instance.SubstrateProcessRejected(substId);
            return true;
        }

        public bool Eqp_NoteSubstrateProcessSkipped(string substId)
        {
            FASubstrateManager.Instance.SubstrateProcessSkipped(substId);
            return true;
        }

        public bool Eqp_NoteSubstrateProcessReProcess(string substId)
        {
            FASubstrateManager.Instance.SubstrateProcessReProcess(substId);
            return true;
        }
        #endregion
        #endregion

    

        /// <summary>
        /// Runs when a carrier becomes ready and scans every control job for process jobs waiting
        /// on it. For example, CJ1 in Queued with QueueEnable true, holding a QUEUED PJ1 whose
        /// first material entry names this carrier: CJ1 is selected first. If CJ1's StartMethod is
        /// true and PJ1's PRProcessStart is true, the callback is told the carrier arrived. If
        /// CJ1's StartMethod is false, CJ1 is set executing instead.
        /// </summary>
        public void Instance_eNoteCarrierReady(IFACarrier carrier)
        {
            string carrierId = carrier.objID;
            bool cjSelected = false;
            // Control jobs are read from the FAJobController singleton's FAControlJobs rather than
            // from this instance's.
            foreach (var job in FACore.Util.Singleton<FAJobController>.Instance.FAControlJobs.Values)
            {
                foreach (var pj in job.CurrentPrJob)
                {
                    // A process job qualifies only if all hold: its first material entry names
                    // this carrier, it is QUEUED, its control job is Selected, WaitingForStart or
                    // Queued, and the control job has QueueEnable set. Process jobs with an empty
                    // material list never match.
                    if (pj.PRMtlNameList.Length > 0 && pj.PRMtlNameList[0].CarrierID == carrierId && pj.PRJobState == PRJobState.QUEUED &&
                        (job.State == CtrlJobState.Selected || job.State == CtrlJobState.WaitingForStart || job.State == CtrlJobState.Queued) &&
                        job.QueueEnable)
                    {
                        // Only a Queued control job is selected here. Selected and WaitingForStart
                        // jobs go straight on to the start-method branch.
                        if (job.State == CtrlJobState.Queued)
                        {
                            job.CJSelected();
                            cjSelected = true;
                        }
                        // With StartMethod true, the callback is informed only when the process
                        // job's own PRProcessStart is also true. Otherwise nothing starts from
                        // this call.
                        if (job.StartMethod)
                        {
                            if (pj.PRProcessStart)
                                FACallBack.InformTargetCarrierArrived(pj);
                        }
                        else
                            job.CJExcuting();

                        // cjSelected is declared outside both loops. Once any job was selected in
                        // this call, the flag stays true for later matches. A job is appended to
                        // CTRLJOBQUEUE only if its state is still Queued after that and the queue
                        // does not already hold its ID.
                        if (cjSelected
                            && !FACore.Util.Singleton<FAJobController>.Instance.CTRLJOBQUEUE.Contains(job.objID)
                            && job.State == CtrlJobState.Queued)
                            FACore.Util.Singleton<FAJobController>.Instance.CTRLJOBQUEUE.AddLast(job.objID);
                    }
                }
            }
        }

        /// <summary>
        /// Walks CTRLJOBQUEUE from the head and selects the first control job that exists in
        /// FAControlJobs and whose first process job has at least one material entry; it then
        /// stops. For example, with a queue [CJ1, CJ2] where CJ1 has no process job, CJ2 is
        /// selected.
        /// </summary>
        public void Instance_eCtrlJobChoose()
        {
            if (CTRLJOBQUEUE.Count > 0)
            {
                var node = CTRLJOBQUEUE.First;
                var next = node;
                while (node != null)
                {
                    // The successor is taken before the node is examined, so the walk continues
                    // from it whatever happens to the current node.
                    next = node.Next;

                    // IDs no longer in FAControlJobs are skipped but stay in the queue. Nothing is
                    // removed from CTRLJOBQUEUE here.
                    if (FAControlJobs.ContainsKey(node.Value))
                    {
                        var job = FAControlJobs[node.Value];
                        if (job.CurrentPrJob.Count > 0 && job.CurrentPrJob[0].PRMtlNameList.Length > 0)
                        {
                            job.CJSelected();
                            break;
                        }
                    }
                    node = next;
                }
            }
        }

        /// <summary>
        /// Validates and creates one E40 process job. The outcome goes into E40Status: ack
        /// Successful only when the job was created and added to FAProcessJobs, otherwise
        /// Unsuccessful with error entries. A new ID with m_PRJobValidSpace zero or less leaves ack
        /// Unsuccessful with no error entry.
        /// </summary>
        public override void PRJobCreateEnh(string PRJobID, PRMtlType PRMaterialType, PRMtlName[] PRMtlNameList, PRRecipe PRRec, bool PRStartMethod, int[] PRPauseEvent, out PRStatus E40Status)
        {
            E40Status = new PRStatus();
            E40Status.ack = PRAck.Unsuccessful;

            // A duplicate ID is rejected before any capacity, carrier or recipe check, with a
            // single Object_identifier_in_use entry.
            if (FAProcessJobs.ContainsKey(PRJobID))
            {
                E40Status.ack = PRAck.Unsuccessful;
                E40Status.status.Add(new E40FA.Status
                {
                    errorCode = ErrorCode.Object_identifier_in_use,
                    errorText = ErrorCode.Object_identifier_in_use.ToString()
                });
            }
            else if (m_PRJobValidSpace > 0)
            {
                // The job object is built before validation. It is only initialized and stored if
                // the final state is SUCCESS, and in every other case it is discarded.
                var pj = new E40ProcessJob(PRJobID, FACallBack, this);

                // The host's arguments are staged in attrSettingList with the state QUEUED.
                // InitPRJob runs only after the callback accepts the job.
                pj.attrSettingList.Add("PRPauseEvent", PRPauseEvent);
                pj.attrSettingList.Add("PRJobState", PRJobState.QUEUED);
                pj.attrSettingList.Add("PRMtlNameList", PRMtlNameList);
                pj.attrSettingList.Add("PRMtlType", PRMaterialType);
                pj.attrSettingList.Add("PRProcessStart", PRStartMethod);
                pj.attrSettingList.Add("RecID", PRRec.recID);
                pj.attrSettingList.Add("PRRecipeMethod", PRRec.recipeMethod);
                pj.attrSettingList.Add("RecVariableList", PRRec.recVar);

                // Only the first material entry's carrier and slots are validated. A null or empty
                // material list skips the carrier and slot checks entirely.
                var carrierId = (PRMtlNameList != null && PRMtlNameList.Length > 0)
                    ? PRMtlNameList[0].CarrierID
                    : null;

                // One slot per recipe variable (zero when recVar is null). The callback fills
                // these through the ref argument, and they are reported on
                // APC_PARAMETERS_OVERBOUND.
                APCTunRetCode[] recVarRet;
                if (PRRec.recVar != null)
                    recVarRet = new APCTunRetCode[PRRec.recVar.Length];
                else
                    recVarRet = new APCTunRetCode[0];

                PRJobCreatState state = PRJobCreatState.SUCCESS;
                if (carrierId != null)
                {
                    FACarrier currentCarrier = GetCarrier(carrierId);
                    // An unknown carrier ends creation here with Invalid_attribute_value, before
                    // the callback is consulted.
                    if (currentCarrier == null)
                    {
                        E40Status.ack = PRAck.Unsuccessful;
                        E40Status.status.Add(new E40FA.Status
                        {
                            errorCode = ErrorCode.Invalid_attribute_value,
                            errorText = ErrorCode.Invalid_attribute_value.ToString()
                        });
                        return;
                    }
                    // Slots are 1-based, and each selected slot must map to CORRECT_OCCUPIED. For
                    // example, with a 25-entry map, slot 3 checks slotMap[2], while slot 0 or slot
                    // 26 fails at once. The first failing slot stops the loop, and a missing slot
                    // map fails any non-empty selection. A null slot list passes, since it is
                    // treated as empty.
                    var slotMap = currentCarrier.SlotMap;
                    var selectSlots = PRMtlNameList[0].Slots;
                    if (selectSlots == null)
                        selectSlots = new int[0];
                    foreach (int selectSlot in selectSlots)
                    {
                        if (slotMap == null || selectSlot < 1 || selectSlot > slotMap.Length
                            || slotMap[selectSlot - 1] != SlotSubstrateStatus.CORRECT_OCCUPIED)
                        {
                           state = PRJobCreatState.SLOT_NOT_AVAILABLE;
                            break;
                        }
                    }
                }
                // The equipment callback is asked only when the slot check passed. Its answer
                // decides between success and the recipe or APC failure cases.
                if (state != PRJobCreatState.SLOT_NOT_AVAILABLE)
                    state = FACallBack.InformPRJobCreate(pj, ref recVarRet);

                switch (state)
                {
                    case PRJobCreatState.SUCCESS:
                        // The job is initialized before it is added to FAProcessJobs, so it is
                        // never visible in the table uninitialized.
                        pj.InitPRJob();
                        FAProcessJobs.Add(PRJobID, pj);
                        E40Status.ack = PRAck.Successful;
                        break;
                    // Each failure state is reported through GetPRStatus with the matching E40
                    // error code. Any state not listed falls to
                    // Unknown_object_in_Object_Specifier.
                    case PRJobCreatState.LOAD_RECIPE_FAIL:
                        GetPRStatus(PRJobID, "PRJobCommand", ErrorCode.Recipe_specification_related_error, ref E40Status);
                        break;
                    case PRJobCreatState.APC_PARAMETERS_OVERBOUND:
                        GetPRStatus(PRJobID, "PRJobCommand", ErrorCode.Parameters_improperly_specified, ref E40Status, recVarRet);
                        break;
                    case PRJobCreatState.SLOT_NOT_AVAILABLE:
                        GetPRStatus(PRJobID, "PRJobCommand", ErrorCode.Linked_Empty_Slot_On_PJCreate, ref E40Status);
                        break;
                    default:
                        GetPRStatus(PRJobID, "PRJobCommand", ErrorCode.Unknown_object_in_Object_Specifier, ref E40Status);
                        break;
                }

            }
        }

        /// <summary>
        /// Same as PRJobCreateEnh with no pause events (null PRPauseEvent).
        /// </summary>
        public override void PRJobCreate(string PRJobID, PRMtlType PRMaterialType, PRMtlName[] PRMtlNameList, PRRecipe PRRec, bool PRStartMethod, out PRStatus Status)
        {
            PRJobCreateEnh(PRJobID, PRMaterialType, PRMtlNameList, PRRec, PRStartMethod, null, out Status);
        }

        /// <summary>
        /// Creates each spec in turn. IDs that succeed are collected in PRJobID. The overall ack
        /// becomes Unsuccessful if any spec fails, and that spec's error entries are appended. Jobs
        /// that were created stay created even when later specs fail, and an empty spec array gives
        /// Successful with an empty list.
        /// </summary>
        public override void PRJobMultiCreate(PRJobMultiSpec[] PRJobsSpec, out ArrayList PRJobID, out PRStatus Status)
        {
            FACallBack.PostLog("E40", PRJobsSpec.ToString());
            PRJobID = new ArrayList();
            Status = new PRStatus();
            Status.ack = PRAck.Successful;
            

            foreach (var spec in PRJobsSpec)
            {
                PRStatus substatus = new PRStatus();
                PRJobCreateEnh(spec.PRJobID,
                   spec.PRMaterialsType, spec.PRMtlName,
                   spec.PRRec, spec.PRStartMethod, spec.PRPauseEvent, out substatus);
                if (substatus.ack == PRAck.Successful)
                    PRJobID.Add(spec.PRJobID);
                else
                {
                    Status.ack = PRAck.Unsuccessful;
                    foreach (var s in substatus.status)
                    {
                        Status.status.Add(s);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the host's attribute list into typed values and calls the typed CJCreate. Missing
        /// attributes, null values and unknown keys keep the defaults: empty ID, Arrival order,
        /// StartMethod true and empty lists.
        /// </summary>
        public override string CJCreate(AttrSettingList attrSettingList, out E94FA.Status Status)
        {
            FACallBack?.PostLog("E94", "Create control job");
            var keys = attrSettingList.KeysCollection;
            var CjobID = "";
            var POM = ProcessOrderMgmtType.Arrival;
            var StartMethod = true;

            var CarrierInputSpec = new List<string>();
            var MtrlOutSpecList = new List<MtrlOutSpec>();
            var ProcessingCtrlSpec = new List<ProcessCtrl>();
            var PauseEvent = new List<int>();

            foreach (var key in keys)
            {
                if (attrSettingList[key] == null)
                    continue;
                switch (key)
                {
                    case "ObjID":
                        CjobID = attrSettingList[key].ToString();
                        break;
                    case "ProcessOrderMgmt":
                        // The SECS item's integer value is cast straight to ProcessOrderMgmtType.
                        POM = (ProcessOrderMgmtType)((SECsDataItem)attrSettingList[key]).ToInt();
                        break;
                    case "StartMethod":
                        SECsDataItem boolean = (SECsDataItem)attrSettingList[key];
                        StartMethod = boolean.ToBoolean();
                        break;
                    case "CarrierInputSpec":
                        SECsDataItem CarrierInput = (SECsDataItem)attrSettingList[key];
                        for (int i = 0; i < CarrierInput.Count; i++)
                        {
                            CarrierInputSpec.Add(CarrierInput[i].ToString());
                        }
                        break;
                    // Each entry is read as [[source carrier, [source slots]], [destination
                    // carrier, [destination slots]]]. For example, [["C1",[1,2]],["C2",[3,4]]]
                    // maps C1 slots 1 and 2 to C2 slots 3 and 4.
                    case "MtrlOutSpec":
                        SECsDataItem MaterialOut = (SECsDataItem)attrSettingList[key];
                        for (int i = 0; i < MaterialOut.Count; i++)
                        {
                            SECsDataItem mtrl = MaterialOut[i];
                            MtrlOutSpec outSpec = new MtrlOutSpec();
                            outSpec.SourceCarrierID = mtrl[0][0].ToString();
                            outSpec.SourceSlots = new int[mtrl[0][1].Count];
                            for (int j = 0; j < mtrl[0][1].Count; j++)
                            {
                                outSpec.SourceSlots[j] = mtrl[0][1][j].ToInt();
                            }
                            outSpec.DestinationCarrierID = mtrl[1][0].ToString();
                            outSpec.DestinationSlots = new int[mtrl[1][1].Count];
                            for (int j = 0; j < mtrl[1][1].Count; j++)
                            {
                                outSpec.DestinationSlots[j] = mtrl[1][1][j].ToInt();
                            }
                            MtrlOutSpecList.Add(outSpec);
                        }
                        break;
                    // Only the first element of each entry, the process job ID, is used. Any other
                    // elements in the entry are not read.
                    case "ProcessingCtrlSpec":
                        SECsDataItem ctrlspc = (SECsDataItem)attrSettingList[key];
                        for (int i = 0; i < ctrlspc.Count; i++)
                        {
                            var ctr = ctrlspc[i];
                            ProcessCtrl processCtrl = new ProcessCtrl();
                            processCtrl.PRJobID = ctr[0].ToString();
                            ProcessingCtrlSpec.Add(processCtrl);
                        }
                        break;
                    case "PauseEvent":
                        SECsDataItem pvent = (SECsDataItem)attrSettingList[key];
                        for (int i = 0; i < pvent.Count; i++)
                            PauseEvent.Add(pvent[i].ToInt());
                        break;
                }
            }

            // Returns the typed overload's result, which is the requested control job ID whatever
            // the outcome.
            return CJCreate(CjobID, POM, StartMethod, CarrierInputSpec, MtrlOutSpecList, ProcessingCtrlSpec, PauseEvent, out Status);
        }

        /// <summary>
        /// Creates an E94 control job linked to the existing process jobs named in
        /// ProcessingCtrlSpec. On success the job is initialized, stored in FAControlJobs and
        /// appended to CTRLJOBQUEUE.
        /// </summary>
        public string CJCreate(string CtrlJobID, ProcessOrderMgmtType ProcessOrderManagement, bool StartMethod, List<string> CarrierInputSpec, List<MtrlOutSpec> MtrlOutSpec, List<ProcessCtrl>
       ProcessingCtrlSpec, List<int> PauseEvent, out E94FA.Status Status)
        {

            FACallBack?.PostLog("E94", "Create control job");
            Status = new E94FA.Status();
            Status.ackCode = OBJACK.SUCCESS;
            // When the ID is new but m_CtrJobValidSpace is zero or less, nothing is created and
            // ackCode is FAILURE with no error entry.
            if (FAControlJobs.ContainsKey(CtrlJobID))
            {
                Status.ackCode = OBJACK.FAILURE;
                Status.errorInfo.Add(new ErrorInfo
                {
                    ErrorCode = ErrorCode.Object_identifier_in_use,
                    ErrorText = ErrorCode.Object_identifier_in_use.ToString()
                });
                FACallBack?.PostLog("E94", CtrlJobID + "," + Status.errorInfo[0].ErrorText);
            }
            else if (m_CtrJobValidSpace > 0)
            {
                // Attributes are staged in attrSettingList with state Queued and empty tracking
                // lists before the state machine starts.
                var cj = new E94ControlJob(CtrlJobID, FACallBack, this);
                cj.attrSettingList.Add("ProcessOrderMgmt", ProcessOrderManagement);
                cj.attrSettingList.Add("StartMethod", StartMethod);
                cj.attrSettingList.Add("CarrierInputSpec", CarrierInputSpec);
                cj.attrSettingList.Add("MtrlOutSpec", MtrlOutSpec);
                cj.attrSettingList.Add("ProcessingCtrlSpec", ProcessingCtrlSpec);
                cj.attrSettingList.Add("PauseEvent", PauseEvent);
                cj.attrSettingList.Add("State", CtrlJobState.Queued);
                cj.attrSettingList.Add("CurrentPRJob", new List<string>());
                cj.attrSettingList.Add("MtrlOutByStatus", new List<MtrlOutByStatus>());
                cj.attrSettingList.Add("PRJobStatusList", new List<PRJobStatusList>());
                // QueueEnable starts false. Instance_eNoteCarrierReady ignores a control job until
                // this flag is true.
                cj.attrSettingList.Add("QueueEnable", false);
                bool createsuccess = false;

                // Process job IDs that are not in FAProcessJobs are skipped silently. A single
                // match is enough for creation to go ahead. Each matched job records this control
                // job's ID and gets a status entry carrying its current state.
                foreach (ProcessCtrl p in ProcessingCtrlSpec)
                {
                    if (FAProcessJobs.ContainsKey(p.PRJobID))
                    {
                        createsuccess = true;
                        var pj = FAProcessJobs[p.PRJobID];
                        pj.ControlJobID = CtrlJobID;
                        cj.CurrentPrJob.Add(pj);
                        cj.CurrentPRJob.Add(pj.objID);
                        PRJobStatusList list = new PRJobStatusList();
                        list.PRJobID = pj.objID;
                        list.PRState = pj.PRJobState;
                        cj.PRJobStatusList.Add(list);
                    }
                }

                // Storing the job and queueing it happen only after InitSM. The Contains check
                // keeps the ID from being queued twice.
                if (createsuccess)
                {
                    cj.InitSM();
                    FAControlJobs.Add(CtrlJobID, cj);
                    if (!CTRLJOBQUEUE.Contains(CtrlJobID))
                    {
                        CTRLJOBQUEUE.AddLast(CtrlJobID);
                    }
                }
                else
                {
                    // When none of the named process jobs exists, two error entries are added and
                    // ackCode is FAILURE. The job object is discarded.
                    GetStatus(CtrlJobID, "CJCreate", ErrorCode.Unknown_object_instance, ref Status);
                    GetStatus(CtrlJobID, "CJCreate", ErrorCode.Missing_Process_Job, ref Status);
                }
            }
            else
                Status.ackCode = OBJACK.FAILURE;

            // The ID is returned on success and on failure alike, so callers must check
            // Status.ackCode.
            return CtrlJobID;
        }


        /// <summary>
        /// The process job commands return false for an unknown ID. Otherwise they return the job's
        /// own answer to the request.
        /// </summary>
        public bool PJStart(string pjID)
        {
            if (!m_ProcessJobList.ContainsKey(pjID))
                return false;
            return m_ProcessJobList[pjID].RequestStart();
        }

        public bool PJStopping(string pjID)
        {
            if (!m_ProcessJobList.ContainsKey(pjID))
                return false;
            return m_ProcessJobList[pjID].RequestStop();
        }

        /// <summary>
        /// Unlike the Request methods, this marks the job stopped without checking its answer, and
        /// returns true for any known ID.
        /// </summary>
        public bool PJStopped(string pjID)
        {
            if (!m_ProcessJobList.ContainsKey(pjID))
                return false;
            m_ProcessJobList[pjID].PJStopped();
            return true;
        }


        public bool PJPauseing(string pjID)
        {
            if (!m_ProcessJobList.ContainsKey(pjID))
                return false;
            return m_ProcessJobList[pjID].RequestPause();
        }

        public bool PJResume(string pjID)
        {
            if (!m_ProcessJobList.ContainsKey(pjID))
                return false;
            return m_ProcessJobList[pjID].RequestResume();
        }

        /// <summary>
        /// Terminate removes the job from m_ProcessJobList. The other process job commands pass
        /// the request to the job (cancel as an abort, as S16F5 does) and return whether its
        /// state accepts it.
        /// </summary>
        public bool PJTerminate(string pjID)
        {
            if (!m_ProcessJobList.ContainsKey(pjID))
                return false;
            // Only this table entry is removed. No state transition is requested on the job.
            m_ProcessJobList.Remove(pjID);
            return true;
        }

        public bool PJAbort(string pjID)
        {
            if (!m_ProcessJobList.ContainsKey(pjID))
                return false;
            return m_ProcessJobList[pjID].RequestAbort();
        }

        public bool PJCancel(string pjID)
        {
            if (!m_ProcessJobList.ContainsKey(pjID))
                return false;
            return m_ProcessJobList[pjID].RequestAbort();
        }

        /// <summary>
        /// Marks wafer processing complete on every process job named in the control job's
        /// ProcessingCtrlSpec that still exists. IDs no longer in m_ProcessJobList are skipped.
        /// Returns false only when the control job ID is unknown.
        /// </summary>
        public bool CheckPJCompleteByCJID(string cjid)
        {
            if (!m_ControlJobList.ContainsKey(cjid))
                return false;

            foreach (var ctrl in m_ControlJobList[cjid].ProcessingCtrlSpec)
            {
                if (!m_ProcessJobList.ContainsKey(ctrl.PRJobID))
                    continue;

                m_ProcessJobList[ctrl.PRJobID].WaferProcessComplete();
            }

            return true;
        }

        /// <summary>
        /// The control job commands report only whether the ID exists. A command the job accepts
        /// is passed on to its process jobs as the host's S16F27 is, with the default action
        /// REMOVEJOBS.
        /// </summary>
        public bool CJAbort(string cjID)
        {
            if (!m_ControlJobList.ContainsKey(cjID))
                return false;
            // A fresh status is used per call. The transition is triggered only when the control
            // job itself accepted the command with SUCCESS.
            E94FA.Status status = new E94FA.Status();
            m_ControlJobList[cjID].CJAbort(out status);
            if (status.ackCode == OBJACK.SUCCESS)
                m_ControlJobList[cjID].TriggerCJCommandTransition(E94FA.Action.REMOVEJOBS, CrtlJobCMD.CJAbort);
            return true;
        }

        public bool CJCancelled(string cjID)
        {
            if (!m_ControlJobList.ContainsKey(cjID))
                return false;
            E94FA.Status status = new E94FA.Status();
            m_ControlJobList[cjID].CJCancel(out status);
            if (status.ackCode == OBJACK.SUCCESS)
                m_ControlJobList[cjID].TriggerCJCommandTransition(E94FA.Action.REMOVEJOBS, CrtlJobCMD.CJCancel);
            return true;
        }

        public bool CJPause(string cjID)
        {
            if (!m_ControlJobList.ContainsKey(cjID))
                return false;
            E94FA.Status status = new E94FA.Status();
            m_ControlJobList[cjID].CJPause(out status);
            if (status.ackCode == OBJACK.SUCCESS)
                m_ControlJobList[cjID].TriggerCJCommandTransition(E94FA.Action.REMOVEJOBS, CrtlJobCMD.CJPause);
            return true;
        }

        public bool CJDeselect(string cjID)
        {
            if (!m_ControlJobList.ContainsKey(cjID))
                return false;
            E94FA.Status status = new E94FA.Status();
            // Deselect passes the command to the control job without triggering a transition,
            // whatever the status.
            m_ControlJobList[cjID].CJDeselect(out status);
            return true;
        }

        public bool CJResume(string cjID)
        {
            if (!m_ControlJobList.ContainsKey(cjID))
                return false;
            E94FA.Status status = new E94FA.Status();
            m_ControlJobList[cjID].CJResume(out status);
            if (status.ackCode == OBJACK.SUCCESS)
                m_ControlJobList[cjID].TriggerCJCommandTransition(E94FA.Action.REMOVEJOBS, CrtlJobCMD.CJResume);
            return true;
        }

        public bool CJStart(string cjID)
        {
            if (!m_ControlJobList.ContainsKey(cjID))
                return false;
            E94FA.Status status = new E94FA.Status();
            m_ControlJobList[cjID].CJStart(out status);
            if (status.ackCode == OBJACK.SUCCESS)
                m_ControlJobList[cjID].TriggerCJCommandTransition(E94FA.Action.REMOVEJOBS, CrtlJobCMD.CJStart);
            return true;
        }

        public bool CJStop(string cjID)
        {
            if (!m_ControlJobList.ContainsKey(cjID))
                return false;
            E94FA.Status status = new E94FA.Status();
            m_ControlJobList[cjID].CJStop(out status);
            if (status.ackCode == OBJACK.SUCCESS)
                m_ControlJobList[cjID].TriggerCJCommandTransition(E94FA.Action.REMOVEJOBS, CrtlJobCMD.CJStop);
            return true;
        }

        public bool CJComplete(string cjID)
        {
            if (!m_ControlJobList.ContainsKey(cjID))
                return false;
            // The control job is given its own ID and decides for itself whether it can complete.
            // True only means the ID exists.
            m_ControlJobList[cjID]._TryCJComplete(cjID);
            return true;
        }

        /// <summary>
        /// Both recipe queries call FACallBack without a null check, so they require Initialize to
        /// have set a callback.
        /// </summary>
        public string[] GetRecipeList()
        {
            return FACallBack.GetRecipeList();
        }

        public string GetRecipeBody(string recipename)
        {
            return FACallBack.GetRecipeBody(recipename);
        }

        /// <summary>
        /// Sets the ack to Unsuccessful and appends one entry whose text is the ID plus the code
        /// name with underscores as spaces. For example, PJ1 with
        /// Recipe_specification_related_error gives "PJ1: Recipe specification related error". The
        /// same text is logged under E40.
        /// </summary>
        void GetPRStatus(string objID, string FunctionName, ErrorCode errorCode, ref PRStatus Status)
        {

            Status.ack = PRAck.Unsuccessful;
            E40FA.Status s = new E40FA.Status();
            s.errorCode = errorCode;
            s.errorText = objID + ": " + errorCode.ToString().Replace('_', ' ');
            Status.status.Add(s);
            this.PostLog("E40", FunctionName + "," + objID + "," + s.errorText);
        }

        /// <summary>
        /// Adds one entry per tuning return code. The initialization code maps to No_error, and any
        /// other code becomes an ErrorCode 300 higher (a code with value 2 gives value 302). The
        /// errorCode argument only appears in the log line and is not stored in any entry.
        /// </summary>
        void GetPRStatus(string objID, string FunctionName, ErrorCode errorCode, ref PRStatus Status, APCTunRetCode[] tuningRet)
        {
            Status.ack = PRAck.Unsuccessful;
            E40FA.Status s = new E40FA.Status();
            for (int i = 0; i < tuningRet.Length; i++)
            {
                s = new E40FA.Status();
                if (tuningRet[i] == APCTunRetCode.APCTunRetCode_Initialization)
                    s.errorCode = ErrorCode.No_error;
                else
                    s.errorCode = (ErrorCode)(Convert.ToInt32(tuningRet[i]) + 300);

                s.errorText = objID + " " + s.errorCode.ToString().Replace('_', ' ');
                Status.status.Add(s);
            }
            this.PostLog("E40", FunctionName + "," + objID + "," + errorCode.ToString());
        }

        /// <summary>
        /// The E94 entry text holds only the code name, with spaces for underscores, for example
        /// "Missing Process Job". The object ID appears only in the log line.
        /// </summary>
        void GetStatus(string objID, string FunctionName, ErrorCode errorCode, ref E94FA.Status Status)
        {
            Status.ackCode = OBJACK.FAILURE;
            ErrorInfo e = new ErrorInfo();
            e.ErrorCode = errorCode;
            e.ErrorText = errorCode.ToString().Replace('_', ' ');
            Status.errorInfo.Add(e);

            if (FACallBack != null)
                FACallBack.PostLog("E94", FunctionName + "," + objID + "," + e.ErrorText);
        }

        /// <summary>
        /// Removes queued process jobs. A null PRJobID dequeues every QUEUED job in PRJobQueue. An
        /// explicit list handles each named job and reports errors per ID. Status starts
        /// Successful, and any GetPRStatus call turns it Unsuccessful for the rest of the call. The
        /// array itself is not changed.
        /// </summary>
        public void PRJobDequeue(ref string[] PRJobID, out PRStatus Status)
        {
            FACallBack?.PostLog("FA", "Dequeue" + PRJobID?.ToString());
            Status = new PRStatus();
            Status.ack = PRAck.Successful;

            if (PRJobID == null)
            {
                // The loop walks a copy, as entries are removed from PRJobQueue on the way.
                foreach (var pj in PRJobQueue.ToList())
                {
                    if (string.IsNullOrEmpty(pj))
                        continue;

                    if (!FAProcessJobs.ContainsKey(pj))
                        continue;
                    // With no list given, jobs not in QUEUED are left in place without an error
                    // entry.
                    if (FAProcessJobs[pj].PRJobState == PRJobState.QUEUED)
                    {
                        // Per job: abort is requested, the ID leaves PRJobQueue, a 10 ms pause
                        // follows, and then the job leaves FAProcessJobs.
                        FAProcessJobs[pj].RequestAbort();
                        PRJobQueue.Remove(pj);
                        Thread.Sleep(10);
                        FAProcessJobs.Remove(pj);
                    }
                }
            }
            else
            {
                // Empty IDs are skipped. A known job that is not QUEUED gets
                // Command_not_valid_for_current_state, and an unknown ID gets
                // Unknown_object_in_Object_Specifier. Processing continues with the next ID after
                // either error.
                foreach (var pj in PRJobID)
                {
                    if (string.IsNullOrEmpty(pj))
                        continue;
                    if (FAProcessJobs.ContainsKey(pj))
                    {

                        if (FAProcessJobs[pj].PRJobState == PRJobState.QUEUED)
                        {
                            FAProcessJobs[pj].RequestAbort();
                            PRJobQueue.Remove(pj);
                            Thread.Sleep(10);
                            FAProcessJobs.Remove(pj);
                        }
                        else
                            GetPRStatus(pj, "PRJobDequeue", ErrorCode.Command_not_valid_for_current_state, ref Status);
                    }
                    else
                        GetPRStatus(pj, "PRJobDequeue", ErrorCode.Unknown_object_in_Object_Specifier, ref Status);
                }
            }
        }

        /// <summary>
        /// The Inform methods that ask the equipment a yes/no question return the callback's
        /// answer, or true when no callback is set.
        /// </summary>
        public bool InformAccessModeChanged(int port, bool isAuto)
        {
            if (FACallBack != null)
                return FACallBack.InformAccessModeChanged(port, isAuto);
            else
                return true;
        }

        public bool InformTransferStateChanged(int portId, LPTransferState state)
        {
            if (FACallBack != null)
                return FACallBack.InformTransferStateChanged(portId, state);
            else
                return true;
        }

        public bool InformCarrierAccessStateChange(int portId, string carrierId, AccessStatus state)
        {
            if (FACallBack != null)
                return FACallBack.InformCarrierAccessStateChange(portId, carrierId, state);
            else
                return true;
        }

        public bool InformCarrierIDStateChange(int portId, string carrierId, string carrierTyoe, CarrierIDStatus state)
        {
            if (FACallBack != null)
                return FACallBack.InformCarrierIDStateChange(portId, carrierId, carrierTyoe, state);
            else
                return true;
        }

        public bool InformCarrierSlotMapStateChange(int portId, string carrierId, SlotMapStatus state)
        {
            if (FACallBack != null)
                return FACallBack.InformCarrierSlotMapStateChange(portId, carrierId, state);
            else
                return true;
        }

        /// <summary>
        /// The void forwards below simply do nothing when no callback is set.
        /// </summary>
        public void InformCtrlJobHOQ(IE94ControlJob job)
        {
            if (FACallBack != null)
                FACallBack.InformCtrlJobHOQ(job);
        }

        public void InformSetContentMap(int portId, ContentMap[] cmaps)
        {
            if (FACallBack != null)
                FACallBack.SetContentMap(portId, cmaps);
        }

        internal void InformSetCarrierID(int portId, string carrierId)
        {
            if (FACallBack != null)
                FACallBack.SetCarrierID(portId, carrierId);
        }

        internal void InformSetCarrierUsage(int portId, string usage)
        {
            if (FACallBack != null)
                FACallBack.SetCarrierUsage(portId, usage);
        }

        internal bool InformVerifySlotMap(int portId, SlotSubstrateStatus[] slotmap)
        {
            if (FACallBack != null)
                return FACallBack.VerifySlotMap(portId, slotmap);
            else return true;
        }
        internal bool InformReleaseCarrier(int portId)
        {
            if (FACallBack != null)
                return FACallBack.ReleaseCarrier(portId);
            else return true;
        }
        internal bool CarrierOutByID(string id, int portid)
        {
            if (FACallBack != null)
                return FACallBack.CarrierOutByID(id, portid);
            else return true;
        }
        /// <summary>
        /// Without a callback the read fails: false is returned, with an empty carrier ID and
        /// reason.
        /// </summary>
        internal bool InformReadCarrierID(int portId,out string carrierId,out string reason, int startPage, int length)
        {
            if (FACallBack != null)
                return FACallBack.ReadCarrierID(portId,out carrierId,out reason, startPage, length);
            else { carrierId = "";reason = "";return false; }
        }
        /// <summary>
        /// Without a callback the write fails as well: false is returned with an empty reason.
        /// </summary>
        internal bool InformWriteCarrierID(int portId, string carrierId,out string reason, int startPage, int length)
        {
            if (FACallBack != null)
                return FACallBack.WriteCarrierID(portId, carrierId, out reason, startPage, length);
            else { reason = ""; return false; }
        }

        public void ClearAllAlarms()
        {
            //invoke this when equipment have been clear all alarms
        }


        /// <summary>
        /// Passes the port and carrier to the callback so the equipment can continue to slot
        /// mapping, and does nothing when no callback is set.
        /// </summary>
        internal void InformProceedToGetSlotMap(int portId, string carrierID)
        {
            if (FACallBack != null)
                FACallBack.ProceedToGetSlotMap(portId, carrierID);
        }

        /// <summary>
        /// Forwards the control job and the state passed in, whichever state that is.
        /// </summary>
        internal void InformCtrlJobStateChange(E94ControlJob ctrljob, CtrlJobState queued)
        {
            if (FACallBack != null)
                FACallBack.InformCtrlJobStateChange(ctrljob, queued);
        }

        /// <summary>
        /// Forwards the process job and the state passed in, in the same way as the control job
        /// version.
        /// </summary>
        internal void InformPRJobStateChange(E40ProcessJob processjob, PRJobState qUEUED)
        {
            if (FACallBack != null)
                FACallBack.InformPRJobStateChange(processjob, qUEUED);
        }
    }
}
