/*
 * Tracks whether a load port is reserved, switching between NOT_RESERVED and RESERVED in response
 * to the messages in LPReservationStateMsg. Init registers two ways in and four ways out. Each
 * transition runs an entry handler that reports the change to the FAJobController as an event plus
 * a log line. Callers post messages through CheckToPostMessage, which refuses any message the
 * current state has no transition for.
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
    public class E87_LPReservationStateMachine: Entity, IEntity
    {
        /// <summary>
        /// Values are implicit, from ReserveAtPort = 0 up to CarrierRemoved = 5; the int overload
        /// of CheckToPostMessage takes these numbers.
        /// </summary>
        public enum LPReservationStateMsg
        {
            ReserveAtPort,     
            Bind,           
            CancelBind,        
            CancelReservationAtPort,       
            CarrierArrived,     
            CarrierRemoved, 
        }

        private FaLoadPort _loadport;
        private FAJobController _controller;
        public string Name;

        private R_TRIG _transitionTrig = new R_TRIG();

        public E87_LPReservationStateMachine(string name, FaLoadPort lp, FAJobController controller)
        {
            this.Name = name;
            _loadport = lp;
            _controller = controller;

            // Starts in NOT_RESERVED; a name of "LP1" names the machine
            // "LP1LPReservationStateMachine".
            fsm = new StateMachine<E87_LPReservationStateMachine>($"{name}LPReservationStateMachine", (int)LPReservationState.NOT_RESERVED, 500);
        }

        public LPReservationState CurrentReserveState => (LPReservationState)fsm.State;

        protected override bool Init()
        {
            EnterExitTransition((int)LPReservationState.NOT_RESERVED, FsmInit);

            //NOT_RESERVED
            Transition<LPReservationState, LPReservationStateMsg>(LPReservationState.NOT_RESERVED, LPReservationStateMsg.Bind, FsmEnterR, LPReservationState.RESERVED);
            // Both a bind and an explicit port reservation reserve the port and share FsmEnterR,
            // so they raise the same LPR_NRtoR event.
            Transition<LPReservationState, LPReservationStateMsg>(LPReservationState.NOT_RESERVED, LPReservationStateMsg.ReserveAtPort, FsmEnterR, LPReservationState.RESERVED);

            //RESERVED
            Transition<LPReservationState, LPReservationStateMsg>(LPReservationState.RESERVED, LPReservationStateMsg.CancelBind, FsmEnterNR, LPReservationState.NOT_RESERVED);
            // Four messages release the reservation, CarrierArrived among them, and all share
            // FsmEnterNR, so the LPR_RtoNR event parameters do not tell them apart.
            Transition<LPReservationState, LPReservationStateMsg>(LPReservationState.RESERVED, LPReservationStateMsg.CancelReservationAtPort, FsmEnterNR, LPReservationState.NOT_RESERVED);
            Transition<LPReservationState, LPReservationStateMsg>(LPReservationState.RESERVED, LPReservationStateMsg.CarrierArrived, FsmEnterNR, LPReservationState.NOT_RESERVED);
            Transition<LPReservationState, LPReservationStateMsg>(LPReservationState.RESERVED, LPReservationStateMsg.CarrierRemoved, FsmEnterNR, LPReservationState.NOT_RESERVED);


            Running = true;
            return true;
        }

        bool FsmInit(object[] args)
        {
            return true;
        }

        /// <summary>
        /// Takes the carrier ID from ReservedCarrierID rather than the current carrier, along with
        /// the port and RESERVED as a number; both registered entries come from NOT_RESERVED, so
        /// the log line reads from NOT_RESERVED.
        /// </summary>
        bool FsmEnterR(object[] args)
        {
            SerializableDictionary<string, object> dictEventParam = new SerializableDictionary<string, object>();
            dictEventParam[FaEventParams.CarrierID] = _loadport.ReservedCarrierID;
            dictEventParam[FaEventParams.PortID] = _loadport.PortId;
            dictEventParam[FaEventParams.LoadPortReservationState] = (int)LPReservationState.RESERVED;
            _controller.NotifyEvent(FaEvents.LPR_NRtoR, dictEventParam);
            _controller.InformPostEvent(FaModules.E87, $"LP{_loadport.PortId} reservation state change from {(LPReservationState)fsm.State} to {LPReservationState.RESERVED}.");

            return true;
        }

        /// <summary>
        /// Unlike FsmEnterR, the parameters carry no carrier ID, only the port ID and NOT_RESERVED
        /// as a number.
        /// </summary>
        bool FsmEnterNR(object[] args)
        {
            SerializableDictionary<string, object> dictEventParam = new SerializableDictionary<string, object>();
            dictEventParam[FaEventParams.PortID] = _loadport.PortId;
            dictEventParam[FaEventParams.LoadPortReservationState] = (int)LPReservationState.NOT_RESERVED;
            _controller.NotifyEvent("LPR_RtoNR", dictEventParam);
            _controller.InformPostEvent(FaModules.E87, $"LP{_loadport.PortId} reservation state change from {(LPReservationState)fsm.State} to {LPReservationState.NOT_RESERVED}.");

            return true;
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
            // Any message with no transition from the current state is refused without posting,
            // e.g. Bind while already RESERVED returns false.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            _transitionTrig.RST = true;   //each time post a transition msg,always latch once
            fsm.PostMsg(msg, args);
            return true;
        }

        public bool CheckToPostMessage(LPReservationStateMsg msg, params object[] args)
        {
            if (!fsm.FindTransition(fsm.State, (int)msg))
                return false;
            _transitionTrig.RST = true;   //each time post a transition msg,always latch once
            fsm.PostMsg((int)msg, args);
            return true;
        }
        #endregion
    }
}
