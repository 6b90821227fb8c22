/*
 * Generic form of the slot map machine for any load port type T. It has the same states, messages
 * and transition table: mapping results leave NOT_READ, host decisions leave WAIT_FOR_HOST, and
 * carrier removal, arrival or recreation reset it to NOT_READ from any state. Entry actions send
 * the same CSM_ events with carrier ID, port, status and both slot maps, but write no info log.
 * Its published data keys carry the SaveDB flag. CheckToPostMessage accepts a message only when a
 * transition exists from the current state, and records the message name in reason.
 */
namespace FACore.E87FA
{
    using System;
    using Torrozo.Core.RT.DataCenter;
    using Torrozo.Core.RT.Event;
    using Torrozo.Core.RT.Fsm;
    using Torrozo.Core.RT.Log;
    using Torrozo.Core.Util;
    using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase;
    using MIDEVO.Framework.RT.EquipmentLibrary.LogicalUnits.Foups;

    /// <summary>
    /// T is limited to reference types implementing ILoadPort, and it sets the
    /// CarrierOnLPObject&lt;T&gt; this machine reads carrier ID and slot maps from.
    /// </summary>
    public class E87_SlotMapStateMachine<T>: Entity where T :class,ILoadPort
    {
        /// <summary>
        /// With no explicit values, these run 0 to 3 in order. The literal SlotMapStatus numbers 1,
        /// 2 and 3 in the entry actions match WAIT_FOR_HOST, VERIFICATION_OK and VERIFICATION_FAIL.
        /// </summary>
        public enum SlotMapStatus
        {
            SLOT_MAP_NOT_READ,
            SLOT_MAP_WAIT_FOR_HOST,
            SLOT_MAP_VERIFICATION_OK,
            SLOT_MAP_VERIFICATION_FAIL
        }
        public enum SlotMapStateMsg
        {
            MappingCompleteAndEqpVerifyOK,
            MappingFail,
            MappingCompleteButEqpVerifyFail,
            ProceedWithCarrier,
            CancelCarrier,
            CarrierRemoved,
            CarrierArrived,
            CarrierRecreate
        }

        /// <summary>
        /// Holds the name of the last message accepted by CheckToPostMessage; empty until then.
        /// </summary>
        public string reason { get; set; } = "";
        public string Name;
        private CarrierOnLPObject<T> _loadport;
        /// <summary>
        /// Returns 0 without a load port object, which would make the data keys LP0.
        /// </summary>
        private int _loadportID {
            get {
                if (_loadport != null)
                    return _loadport.PortID;
                return 0;
            }
        }
        public SlotMapStatus CarrierSlotMapState
        {
            get { return (SlotMapStatus)this.fsm.State; }
        }
        private R_TRIG _transitionTrig = new R_TRIG();
        public E87_SlotMapStateMachine(string name, CarrierOnLPObject<T> lp)
        {
            Name = name;
            _loadport = lp;
            // The machine starts in SLOT_MAP_NOT_READ.
            this.fsm = new StateMachine<E87_SlotMapStateMachine<T>>(name + "CarrierIDState", (int)SlotMapStatus.SLOT_MAP_NOT_READ, 500);
        }

        protected override bool Init()
        {
            this.EnterExitTransition((int)SlotMapStatus.SLOT_MAP_NOT_READ, this.FsmInit, (int)FSM_MSG.NONE, null);

            this.Transition(SlotMapStatus.SLOT_MAP_NOT_READ, SlotMapStateMsg.MappingCompleteAndEqpVerifyOK, this.FsmEnterSMVK, SlotMapStatus.SLOT_MAP_VERIFICATION_OK);
            this.Transition(SlotMapStatus.SLOT_MAP_NOT_READ, SlotMapStateMsg.MappingCompleteButEqpVerifyFail, this.FsmEnterWFH, SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST);
            this.Transition(SlotMapStatus.SLOT_MAP_NOT_READ, SlotMapStateMsg.MappingFail, this.FsmEnterWFH, SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST);
            this.Transition(SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST, SlotMapStateMsg.ProceedWithCarrier, this.FsmEnterSMVK, SlotMapStatus.SLOT_MAP_VERIFICATION_OK);
            this.Transition(SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST, SlotMapStateMsg.CancelCarrier, this.FsmEnterSMVF, SlotMapStatus.SLOT_MAP_VERIFICATION_FAIL);

            // These resets use FsmInit, so no CSM_ event marks the return to NOT_READ.
            this.AnyStateTransition(SlotMapStateMsg.CarrierRemoved, this.FsmInit, SlotMapStatus.SLOT_MAP_NOT_READ);
            this.AnyStateTransition(SlotMapStateMsg.CarrierArrived, this.FsmInit, SlotMapStatus.SLOT_MAP_NOT_READ);
            this.AnyStateTransition(SlotMapStateMsg.CarrierRecreate, this.FsmInit, SlotMapStatus.SLOT_MAP_NOT_READ);

            // For PortID 3 the keys are LP3.intSlotMapStatus and LP3.SlotMapStatus. Both are
            // flagged SaveDB.
            DATA.Subscribe(string.Format("LP{0}.intSlotMapStatus", _loadportID), () => (int)this.fsm.State, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(string.Format("LP{0}.SlotMapStatus", _loadportID), () => ((SlotMapStatus)this.fsm.State).ToString(), SubscriptionAttribute.FLAG.SaveDB);

            this.Running = true;
            return true;
        }
        private bool FsmInit(object[] args)
        {
            return true;
        }

        /// <summary>
        /// Status 2 is VERIFICATION_OK. The event name follows the state being left: NOT_READ gives
        /// CSM_SMNRtoSMVO, and WAIT_FOR_HOST gives CSM_WFHtoSMVO.
        /// </summary>
        private bool FsmEnterSMVK(object[] args)
        {
            SerializableDictionary<string, object> para = new SerializableDictionary<string, object>();
            para["CarrierID"] = _loadport.GetCarrierID();
            para["PortID"] = _loadportID;
            para["SlotMapStatus"] = 2;
            para["SlotMap"] = _loadport.GetSlotMap();
            para["E87SlotMap"] = _loadport.GetE87SlotMap();
            if (this.fsm.State == (int)SlotMapStatus.SLOT_MAP_NOT_READ)
                EV.Notify("CSM_SMNRtoSMVO", para);
            if (this.fsm.State == (int)SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
                EV.Notify("CSM_WFHtoSMVO", para);
            return true;
        }
        /// <summary>
        /// Status 1 is WAIT_FOR_HOST. Only NOT_READ leads here, so CSM_SMNRtoWFH is its event.
        /// </summary>
        private bool FsmEnterWFH(object[] args)
        {
            SerializableDictionary<string, object> para = new SerializableDictionary<string, object>();
            para["CarrierID"] = _loadport.GetCarrierID();
            para["PortID"] = _loadportID;
            para["SlotMapStatus"] = 1;
            para["SlotMap"] = _loadport.GetSlotMap();
            para["E87SlotMap"] = _loadport.GetE87SlotMap();
            if (this.fsm.State == (int)SlotMapStatus.SLOT_MAP_NOT_READ)
                EV.Notify("CSM_SMNRtoWFH", para);
            return true;
        }
        /// <summary>
        /// Status 3 is VERIFICATION_FAIL. CancelCarrier from WAIT_FOR_HOST is the registered way
        /// in, and it sends CSM_WFHtoSMVF.
        /// </summary>
        private bool FsmEnterSMVF(object[] args)
        {
            SerializableDictionary<string, object> para = new SerializableDictionary<string, object>();
            para["CarrierID"] = _loadport.GetCarrierID();
            para["PortID"] = _loadportID;
            para["SlotMapStatus"] = 3;
            para["SlotMap"] = _loadport.GetSlotMap();
            para["E87SlotMap"] = _loadport.GetE87SlotMap();
            if (this.fsm.State == (int)SlotMapStatus.SLOT_MAP_NOT_READ)
                EV.Notify("CSM_SMNRtoSMVF", para);
            if (this.fsm.State == (int)SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
                EV.Notify("CSM_WFHtoSMVF", para);
            
            return true;
        }




        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }


        /// <summary>
        /// The out parameter hides the reason property, so the property keeps its value.
        /// </summary>
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return false;
        }
        /// <summary>
        /// A message without a transition from the current state returns false and leaves reason
        /// unchanged. An accepted one is posted and its enum name stored, for example msg 0 gives
        /// "MappingCompleteAndEqpVerifyOK".
        /// </summary>
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            if (!this.fsm.FindTransition(this.fsm.State, msg))
            {
                return false;
            }

            this._transitionTrig.RST = true;
            this.fsm.PostMsg(msg, args);
            this.reason = ((SlotMapStateMsg)msg).ToString();
            return true;
        }
    }
}
