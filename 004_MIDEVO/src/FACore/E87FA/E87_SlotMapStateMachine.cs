/*
 * Tracks the slot map of the carrier on a load port through mapping and host verification, as a
 * four-state machine. Mapping outcomes move it out of SLOT_MAP_NOT_READ, either straight to
 * VERIFICATION_OK or to WAIT_FOR_HOST. From WAIT_FOR_HOST, a host ProceedWithCarrier or
 * CancelCarrier settles it as OK or FAIL. Each entry action sends a CSM_ event with the carrier
 * ID, port, status and both slot maps, and writes an info log line. Carrier removal, arrival or
 * recreation resets it to NOT_READ from any state. CheckToPostMessage is the guarded way in, and
 * it records the name of the last accepted message in reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torrozo.Core.RT.Fsm;
using Torrozo.Core.RT.Event;
using Torrozo.Core.Util;
using Torrozo.Core.RT.DataCenter;


namespace FACore.E87FA
{
    public class E87_SlotMapStateMachine:Entity
    {
        #region "state & msg"
        /// <summary>
        /// enum SMC_Status(uint8) //SEQ
        /// </summary>
        public enum SlotMapStatus
        {
            SLOT_MAP_NOT_READ = 0, //SLOT_MAP_NOT_READ:Slot Map Not Read
            SLOT_MAP_WAIT_FOR_HOST = 1,  //SLOT_MAP_WAIT_FOR_HOST:Waiting for Host Verification of the Slot Map
            SLOT_MAP_VERIFICATION_OK = 2,  //SLOT_MAP_VERIFICATION_OK: Slot Map Verification OK (Carrier Present)
            SLOT_MAP_VERIFICATION_FAIL = 3  //SLOT_MAP_VERIFICATION_FAIL: Slot_Map_Verification_Fail
        }

        /// <summary>
        /// enum SMC_SlotMapRead(uint8)
        /// </summary>
        public enum SlotMapStateMsg
        {
            //SMC_Completion_OK_MappingCompleteAndEqpVerifyOK
            MappingCompleteAndEqpVerifyOK = 0,  //SMC_Completion_OK_MappingCompleteAndEqpVerifyOK:Slot Map Completed and Equipment Verification OK
            //SMC_Completion_NOK_MappingFail
            MappingFail = 1,  //SMC_Completion_NOK_MappingFail:Mapping Failed
            //SMC_Completion_NOK_MappingCompleteButEqpVerifyFail
            MappingCompleteButEqpVerifyFail = 2,  //SMC_Completion_NOK_MappingCompleteButEqpVerifyFail:Slot Map Completed and Verification Failed
            //SMC_Transition_ProceedWithHostWithSlotMap
            ProceedWithCarrier = 3,           //SMC_Transition_ProceedWithHostWithSlotMap:Proceed With Carrier
            CancelCarrier = 4,           //SMC_Transition_CancelHostWithSlotMap:Cancel Carrier
            CarrierRemoved = 5,  //Carrier取走
            CarrierArrived = 6,  //Carrier到位
            CarrierRecreate = 7  //rework功能Carrier重建信息
        }
        #endregion

        /// <summary>
        /// Falls back to 0 when no load port object was given, so the data keys in Init would then
        /// read LP0.
        /// </summary>
        private int _loadportID {
            get {
                return _loadport != null ? _loadport.PortID : 0;
            }
        }
        public SlotMapStatus CarrierSlotMapState {
            get { return (SlotMapStatus)fsm.State; }
        }

        public string Name;
        private CarrierOnLPObject _loadport = null;
        /// <summary>
        /// Name of the last message accepted by CheckToPostMessage, for example "MappingFail"; it
        /// stays empty until one is accepted.
        /// </summary>
        public string reason { get; set; } = "";

        private R_TRIG _transitionTrig = new R_TRIG();

        public E87_SlotMapStateMachine(string name, CarrierOnLPObject lp)
        {
            Name = name;
            _loadport = lp;

            // Starts in SLOT_MAP_NOT_READ. The state machine's name is the given name plus
            // "CarrierIDState".
            fsm = new StateMachine<E87_SlotMapStateMachine>(name + "CarrierIDState", (System.UInt32)SlotMapStatus.SLOT_MAP_NOT_READ, 500);
        }

        #region State Machine Init
        /// <summary>
        /// VERIFICATION_OK and VERIFICATION_FAIL have no outgoing transitions here, so only the
        /// any-state messages registered below leave them.
        /// </summary>
        protected override bool Init()
        {
            EnterExitTransition((int)SlotMapStatus.SLOT_MAP_NOT_READ, FsmInit, 268435441, null);

            //SLOT_MAP_NOT_READ -> SLOT_MAP_VERIFICATION_OK
            Transition(SlotMapStatus.SLOT_MAP_NOT_READ, SlotMapStateMsg.MappingCompleteAndEqpVerifyOK, FsmEnterSMVK, SlotMapStatus.SLOT_MAP_VERIFICATION_OK);
            //SLOT_MAP_NOT_READ -> SLOT_MAP_WAIT_FOR_HOST
            Transition(SlotMapStatus.SLOT_MAP_NOT_READ, SlotMapStateMsg.MappingCompleteButEqpVerifyFail, FsmEnterWFH, SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST);
            //SLOT_MAP_NOT_READ -> SLOT_MAP_WAIT_FOR_HOST
            Transition(SlotMapStatus.SLOT_MAP_NOT_READ, SlotMapStateMsg.MappingFail, FsmEnterWFH, SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST);

            //SLOT_MAP_WAIT_FOR_HOST -> SLOT_MAP_VERIFICATION_OK
            Transition(SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST, SlotMapStateMsg.ProceedWithCarrier, FsmEnterSMVK, SlotMapStatus.SLOT_MAP_VERIFICATION_OK);
            //SLOT_MAP_WAIT_FOR_HOST -> SLOT_MAP_VERIFICATION_FAIL
            Transition(SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST, SlotMapStateMsg.CancelCarrier, FsmEnterSMVF, SlotMapStatus.SLOT_MAP_VERIFICATION_FAIL);

            //任何状态 -> SLOT_MAP_NOT_READ
            AnyStateTransition(SlotMapStateMsg.CarrierRemoved, FsmInit, SlotMapStatus.SLOT_MAP_NOT_READ);
            // These resets run FsmInit, which sends no event and writes no log, so returning to
            // SLOT_MAP_NOT_READ is not announced through EV.
            AnyStateTransition(SlotMapStateMsg.CarrierArrived, FsmInit, SlotMapStatus.SLOT_MAP_NOT_READ);
            AnyStateTransition(SlotMapStateMsg.CarrierRecreate, FsmInit, SlotMapStatus.SLOT_MAP_NOT_READ);

            // The key text is built once from _loadportID when Init runs. The lambdas read
            // fsm.State at query time.
            DATA.Subscribe(string.Format("LP{0}.intSlotMapStatus", _loadportID), () => fsm.State);
            DATA.Subscribe(string.Format("LP{0}.SlotMapStatus", _loadportID), () => ((SlotMapStatus)fsm.State).ToString());

            Running = true;
            return true;
        }
        #endregion

        #region State Action List
        private bool FsmInit(params object[] args)
        {
            return true;
        }

        /// <summary>
        /// Reached from NOT_READ by MappingCompleteAndEqpVerifyOK, which gives CSM_SMNRtoSMVO, or
        /// from WAIT_FOR_HOST by ProceedWithCarrier, which gives CSM_WFHtoSMVO. fsm.State is read
        /// as the state being left.
        /// </summary>
        private bool FsmEnterSMVK(params object[] args)
        {
            SerializableDictionary<string, object> data = new SerializableDictionary<string, object>();
            data["CarrierID"] = _loadport.GetCarrierID();
            data["PortID"] = _loadportID;           
            data["SlotMapStatus"] = (Int32)SlotMapStatus.SLOT_MAP_VERIFICATION_OK;
            data["SlotMap"] = _loadport.GetSlotMap();
            data["E87SlotMap"] = _loadport.GetE87SlotMap();

            if (fsm.State == (uint)SlotMapStatus.SLOT_MAP_NOT_READ)
                EV.Notify("CSM_SMNRtoSMVO", data);

            if (fsm.State == (uint)SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
               EV.Notify("CSM_WFHtoSMVO", data);

            // With Name "LP1" arriving from the host wait, this logs "LP1 SlotMap state change
            // from SLOT_MAP_WAIT_FOR_HOST to SLOT_MAP_VERIFICATION_OK."
            EV.PostInfoLog("FA", string.Format("{0} SlotMap state change from {1} to {2}.", Name, (SlotMapStatus)fsm.State, SlotMapStatus.SLOT_MAP_VERIFICATION_OK));

            return true;
        }

        /// <summary>
        /// Reached only from NOT_READ, by MappingFail or MappingCompleteButEqpVerifyFail, so
        /// CSM_SMNRtoWFH is the event it sends.
        /// </summary>
        private bool FsmEnterWFH(params object[] args)
        {
            SerializableDictionary<string, object> data = new SerializableDictionary<string, object>();
            data["CarrierID"] = _loadport.GetCarrierID();
            data["PortID"] = _loadportID;           
            data["SlotMapStatus"] = (Int32)SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST;
            data["SlotMap"] = _loadport.GetSlotMap();
            data["E87SlotMap"] = _loadport.GetE87SlotMap();

            if (fsm.State == (uint)SlotMapStatus.SLOT_MAP_NOT_READ)
                EV.Notify("CSM_SMNRtoWFH", data);

            EV.PostInfoLog("FA", string.Format("{0} SlotMap state change from {1} to {2}.", Name, (SlotMapStatus)fsm.State, SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST));

            return true;
        }

        /// <summary>
        /// Reached by CancelCarrier from WAIT_FOR_HOST, which sends CSM_WFHtoSMVF with
        /// SlotMapStatus 3.
        /// </summary>
        private bool FsmEnterSMVF(params object[] args)
        {
            SerializableDictionary<string, object> data = new SerializableDictionary<string, object>();
            data["CarrierID"] = _loadport.GetCarrierID();
            data["PortID"] = _loadportID;            
            data["SlotMapStatus"] = (Int32)SlotMapStatus.SLOT_MAP_VERIFICATION_FAIL;
            data["SlotMap"] = _loadport.GetSlotMap();
            data["E87SlotMap"] = _loadport.GetE87SlotMap();

            if (fsm.State == (uint)SlotMapStatus.SLOT_MAP_NOT_READ)
                EV.Notify("CSM_SMNRtoSMVF", data);

            if (fsm.State == (uint)SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
                EV.Notify("CSM_WFHtoSMVF", data);

            EV.PostInfoLog("FA", string.Format("{0} SlotMap state change from {1} to {2}.", Name, (SlotMapStatus)fsm.State, SlotMapStatus.SLOT_MAP_VERIFICATION_FAIL));

            return true;
        }
        #endregion

        #region State Machine Public Method
        /// <summary>
        /// Passes msg straight to fsm.CheckExecuted and returns its answer.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        /// <summary>
        /// The out parameter named reason hides the reason property here, so this method leaves the
        /// property unchanged.
        /// </summary>
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return false;
        }

        public bool CheckToPostMessage(int msg, params object[] args)
        {
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            // Set only after a successful post. For msg 4 it becomes "CancelCarrier"; a rejected
            // message leaves the earlier value in place.
            reason = ((SlotMapStateMsg)msg).ToString();
            return true;
        }
        #endregion      
    }
}
