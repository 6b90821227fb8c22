/*
 * Tracks the slot map state of one carrier as it moves from SLOT_MAP_NOT_READ to a verified
 * result. A mapping that the equipment verified goes straight to SLOT_MAP_VERIFICATION_OK. A
 * mapping failure or a failed verification parks it in SLOT_MAP_WAIT_FOR_HOST until
 * ProceedWithCarrier or CancelCarrier settles it as OK or FAIL. Each entry handler builds event
 * parameters that include the slot map string, chooses the event name from the state being left,
 * and tells the FAJobController about the new state. CheckToPostMessage posts a message only when
 * the current state allows it, and records the message name in reason.
 */
using Torrozo.Core.RT.DataCenter;
using FaConstants;
using FaValues;
using FACore.Fsm;
using FACore.Util;
using MIDEVO.Framework.FA.Core.FAControl;
using MIDEVO.Framework.FA.Core.E87FA;

namespace FACore.E87FA
{
    public class E87_SlotMapStateMachine: Entity, IEntity
    {
        public string Name;
        private FACarrier _carrier;
        private FAJobController _controller;
        /// <summary>
        /// Holds the name of the last message that CheckToPostMessage accepted, e.g.
        /// "CancelCarrier"; it starts empty and is not cleared when a message is refused.
        /// </summary>
        public string reason { get; set; } = "";
        /// <summary>
        /// Port ID of the carrier's current load port, read on each access; a carrier not on a port
        /// reports 0, which then appears as "LP0" in log text and as the PortID event parameter.
        /// </summary>
        private int _loadportID
        {
            get
            {
                if (_carrier.CurrentLoadPort != null)
                    return _carrier.CurrentLoadPort.PortId;
                else
                    return 0;
            }
        }

        private R_TRIG _transitionTrig = new R_TRIG();
        public SlotMapStatus CarrierSlotMapState => (SlotMapStatus)fsm.State;

        public E87_SlotMapStateMachine(string name, FACarrier carrier, FAJobController controller)
        {
            this.Name = name;
            _carrier = carrier;
            _controller = controller;

            // The machine is named "{name}CarrierIDState" and starts in SLOT_MAP_NOT_READ.
            fsm = new StateMachine<E87_SlotMapStateMachine>($"{name}CarrierIDState", (int)SlotMapStatus.SLOT_MAP_NOT_READ, 500);
        }

        protected override bool Init()
        {
            // The handler for SLOT_MAP_NOT_READ always returns true and does nothing else.
            EnterExitTransition((int)SlotMapStatus.SLOT_MAP_NOT_READ, FsmInit);

            Transition<SlotMapStatus, SlotMapStateMsg>(SlotMapStatus.SLOT_MAP_NOT_READ, SlotMapStateMsg.MappingCompleteAndEqpVerifyOK, FsmEnterSMVK, SlotMapStatus.SLOT_MAP_VERIFICATION_OK);
            Transition<SlotMapStatus, SlotMapStateMsg>(SlotMapStatus.SLOT_MAP_NOT_READ, SlotMapStateMsg.MappingCompleteButEqpVerifyFail, FsmEnterWFH, SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST);
            Transition<SlotMapStatus, SlotMapStateMsg>(SlotMapStatus.SLOT_MAP_NOT_READ, SlotMapStateMsg.MappingFail, FsmEnterWFH, SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST);

            // The host's message settles WAIT_FOR_HOST: ProceedWithCarrier accepts the map and
            // CancelCarrier rejects it. No transition leaves VERIFICATION_OK or VERIFICATION_FAIL,
            // so any later message is refused.
            Transition<SlotMapStatus, SlotMapStateMsg>(SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST, SlotMapStateMsg.ProceedWithCarrier, FsmEnterSMVK, SlotMapStatus.SLOT_MAP_VERIFICATION_OK);
            Transition<SlotMapStatus, SlotMapStateMsg>(SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST, SlotMapStateMsg.CancelCarrier, FsmEnterSMVF, SlotMapStatus.SLOT_MAP_VERIFICATION_FAIL);

            Running = true;
            return true;
        }

        bool FsmEnterSMNR(object[] param)
        {
            SerializableDictionary<string, object> dictEventParam = new SerializableDictionary<string, object>();
            dictEventParam[FaEventParams.CarrierID] = _carrier.CarrierID;
            dictEventParam[FaEventParams.PortID] = _loadportID;
            dictEventParam[FaEventParams.SlotMapStatus] = (int)SlotMapStatus.SLOT_MAP_NOT_READ;

            _controller.InformPostEvent(FaModules.E87, $"LP{_loadportID} carrier {_carrier.CarrierID} slotmap state change from {(SlotMapStatus)fsm.State} to {SlotMapStatus.SLOT_MAP_NOT_READ}.");
            return true;
        }

        bool FsmInit(object[] args)
        {
            return true;
        }

        /// <summary>
        /// Entered from NOT_READ or WAIT_FOR_HOST, so the two checks pick CSM_SMNRtoSMVO or
        /// CSM_WFHtoSMVO from the state being left; it then calls Instance_eNoteCarrierReady and
        /// reports VERIFICATION_OK to the controller.
        /// </summary>
        bool FsmEnterSMVK(object[] args)
        {
            SerializableDictionary<string, object> dictEventParam = new SerializableDictionary<string, object>();
            dictEventParam[FaEventParams.CarrierID] = _carrier.CarrierID;
            dictEventParam[FaEventParams.PortID] = _loadportID;
            // StrSlotMap is read when the handler runs, so the event carries the slot map the
            // carrier holds at that moment.
            dictEventParam[FaEventParams.SlotMap] = _carrier.StrSlotMap;
            dictEventParam[FaEventParams.SlotMapStatus] = (int)SlotMapStatus.SLOT_MAP_VERIFICATION_OK;

            if (fsm.State == (int)SlotMapStatus.SLOT_MAP_NOT_READ)
            {
                _controller.NotifyEvent(FaEvents.CSM_SMNRtoSMVO, dictEventParam);
            }

            if (fsm.State == (int)SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
            {
                _controller.NotifyEvent(FaEvents.CSM_WFHtoSMVO, dictEventParam);
            } 
            _controller.InformPostEvent(FaModules.E87, $"LP{_loadportID} carrier {_carrier.CarrierID}" +
                $" slotmap state change from {(SlotMapStatus)fsm.State} to {SlotMapStatus.SLOT_MAP_VERIFICATION_OK}.");

            // Notifies the controller that this carrier is ready before broadcasting the OK state.
            _controller.Instance_eNoteCarrierReady(_carrier);

            _controller.InformCarrierSlotMapStateChange(_loadportID, _carrier.CarrierID, SlotMapStatus.SLOT_MAP_VERIFICATION_OK);

            return true;
        }

        /// <summary>
        /// Both registered entries come from NOT_READ, so CSM_SMNRtoWFH is sent on each one; the
        /// controller is told about WAIT_FOR_HOST after the log line.
        /// </summary>
        bool FsmEnterWFH(object[] args)
        {
            SerializableDictionary<string, object> dictEventParam = new SerializableDictionary<string, object>();
            dictEventParam[FaEventParams.CarrierID] = _carrier.CarrierID;
            dictEventParam[FaEventParams.PortID] = _loadportID;
            dictEventParam[FaEventParams.SlotMap] = _carrier.StrSlotMap;
            dictEventParam[FaEventParams.SlotMapStatus] = (int)SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST;

            if (fsm.State == (int)SlotMapStatus.SLOT_MAP_NOT_READ)
            {
                _controller.NotifyEvent(FaEvents.CSM_SMNRtoWFH,dictEventParam);
            }
            _controller.InformPostEvent(FaModules.E87, $"LP{_loadportID} carrier {_carrier.CarrierID}" +
                $" slotmap state change from {(SlotMapStatus)fsm.State} to {SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST}.");

            _controller.InformCarrierSlotMapStateChange(_loadportID, _carrier.CarrierID, SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST);

            return true;
        }

        /// <summary>
        /// Chooses CSM_SMNRtoSMVF or CSM_WFHtoSMVF by the state being left, then reports
        /// VERIFICATION_FAIL; unlike FsmEnterSMVK it does not call Instance_eNoteCarrierReady.
        /// </summary>
        bool FsmEnterSMVF(object[] args)
        {
            SerializableDictionary<string, object> dictEventParam = new SerializableDictionary<string, object>();
            dictEventParam[FaEventParams.CarrierID] = _carrier.CarrierID;
            dictEventParam[FaEventParams.PortID] = _loadportID;
            dictEventParam[FaEventParams.SlotMapStatus] = (int)SlotMapStatus.SLOT_MAP_VERIFICATION_FAIL;
            dictEventParam[FaEventParams.SlotMap] = _carrier.StrSlotMap;

            if (fsm.State == (int)SlotMapStatus.SLOT_MAP_NOT_READ)
            {
                _controller.NotifyEvent(FaEvents.CSM_SMNRtoSMVF,dictEventParam);
            }

            if (fsm.State == (int)SlotMapStatus.SLOT_MAP_WAIT_FOR_HOST)
            {
                _controller.NotifyEvent(FaEvents.CSM_WFHtoSMVF, dictEventParam);
            }
            _controller.InformPostEvent(FaModules.E87, $"LP{_loadportID} carrier {_carrier.CarrierID}" +
                $" slotmap state change from {(SlotMapStatus)fsm.State} to {SlotMapStatus.SLOT_MAP_VERIFICATION_FAIL}.");

            _controller.InformCarrierSlotMapStateChange(_loadportID, _carrier.CarrierID, SlotMapStatus.SLOT_MAP_VERIFICATION_FAIL);

            return true;
        }

        /// <summary>
        /// Delegates to fsm.CheckExecuted with the same int message code that CheckToPostMessage
        /// posts.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        #region Public Method
        /// <summary>
        /// Check whether carrier assocation state can update
        /// </summary>
        /// <returns>Always false</returns>
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return false;
        }

        /// <summary>
        /// Check whether associate msg can choose current tranisiotn msg
        /// </summary>
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // A message with no transition from the current state returns false and leaves reason
            // unchanged, e.g. ProceedWithCarrier while still NOT_READ.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            _transitionTrig.RST = true;   //each time post a transition msg,always latch once
            fsm.PostMsg(msg, args);

            // reason is set after the post by casting the int back to SlotMapStateMsg, so it names
            // the message just posted.
            reason = ((SlotMapStateMsg)msg).ToString();
            return true;
        }


        public bool CheckToPostMessage(SlotMapStateMsg msg, params object[] args)
        {
            if (!fsm.FindTransition(fsm.State, (int)msg))
                return false;
            _transitionTrig.RST = true;   //each time post a transition msg,always latch once
            fsm.PostMsg((int)msg, args);
            reason = msg.ToString();
            return true;
        }
        #endregion
    }
}
