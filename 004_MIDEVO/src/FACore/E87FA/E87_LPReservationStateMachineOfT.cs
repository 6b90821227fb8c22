/*
 * Tracks whether one load port is reserved, using a two-state machine that starts in NOT_RESERVED.
 * Init registers the transitions and publishes the state under the port's data keys.
 * CheckToPostMessage posts a message only when the current state has a transition for it. Entering
 * either state raises an event carrying the port ID and the new state's number.
 */
namespace FACore.E87FA
{
    using System;
    using Torrozo.Core.RT.DataCenter;
    using Torrozo.Core.RT.Event;
    using Torrozo.Core.RT.Fsm;
    using Torrozo.Core.Util;
    using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase;
   

    public class E87_LPReservationStateMachine<T> : Entity where T : class, ILoadPort
    {
        /// <summary>
        /// NOT_RESERVED is 1 and RESERVED is 2, the values published through intReserveState and
        /// sent as LoadPortReservationState.
        /// </summary>
        public enum LPReservationState
        {
            NO_STATE,
            NOT_RESERVED,
            RESERVED,
        }
        public enum LPReservationStateMsg
        {
            ReserveAtPort,
            Bind,
            CancelBind,
            CancelReservationAtPort,
            CarrierArrived
        }

        public LPReservationState CurrentReserveState
        {
            get { return (LPReservationState)this.fsm.State; }
        }
        private CarrierOnLPObject<T> _loadport;
        private R_TRIG _transitionTrig = new R_TRIG();
        public string Name;
        public E87_LPReservationStateMachine(string name, CarrierOnLPObject<T> lp)
        {
            Name = name;
            _loadport = lp;
            this.fsm = new StateMachine<E87_LPReservationStateMachine<T>>(name + "LPReservationStateMachine", (int)LPReservationState.NOT_RESERVED, 500);
        }
        protected override bool Init()
        {
            this.EnterExitTransition((int)LPReservationState.NOT_RESERVED, this.FsmInit, (int)FSM_MSG.NONE, null);

            // Bind and ReserveAtPort both reserve the port, and from RESERVED the messages
            // CancelBind, CancelReservationAtPort and CarrierArrived all release it. Messages not
            // listed for the current state have no transition, so CheckToPostMessage refuses them.
            this.Transition(LPReservationState.NOT_RESERVED, LPReservationStateMsg.Bind, this.FsmEnterR, LPReservationState.RESERVED);
            this.Transition(LPReservationState.NOT_RESERVED, LPReservationStateMsg.ReserveAtPort, this.FsmEnterR, LPReservationState.RESERVED);
            this.Transition(LPReservationState.RESERVED, LPReservationStateMsg.CancelBind, this.FsmEnterNR, LPReservationState.NOT_RESERVED);
            this.Transition(LPReservationState.RESERVED, LPReservationStateMsg.CancelReservationAtPort, this.FsmEnterNR, LPReservationState.NOT_RESERVED);
            this.Transition(LPReservationState.RESERVED, LPReservationStateMsg.CarrierArrived, this.FsmEnterNR, LPReservationState.NOT_RESERVED);


            // With PortID 2 the keys are LP2.intReserveState and LP2.ReserveState, both read from
            // fsm.State on each query.
            DATA.Subscribe(string.Format("LP{0}.intReserveState", _loadport.PortID), () => (int)this.fsm.State, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(string.Format("LP{0}.ReserveState", _loadport.PortID), () => ((LPReservationState)this.fsm.State).ToString(), SubscriptionAttribute.FLAG.SaveDB);

            this.Running = true;
            return true;
        }

        private bool FsmInit(object[] args)
        {
            return true;
        }

        private bool FsmEnterR(object[] args)
        {
            // Only the port ID and the state number 2 are sent; no carrier ID is read for
            // reservation events.
            SerializableDictionary<string, object> para = new SerializableDictionary<string, object>();
            para["PortID"] = _loadport.PortID;
            para["LoadPortReservationState"] = 2;
            EV.Notify("LPR_NRtoR", para);
            
            return true;
        }
        /// <summary>
        /// Every path out of RESERVED goes through here, so LPR_RtoNR is raised whether the
        /// reservation was cancelled or the carrier arrived.
        /// </summary>
        private bool FsmEnterNR(object[] args)
        {
            SerializableDictionary<string, object> para = new SerializableDictionary<string, object>();
            para["PortID"] = _loadport.PortID;
            para["LoadPortReservationState"] = 1;
            EV.Notify("LPR_RtoNR", para);

            return true;
        }
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return false;
        }
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // The check uses the state at call time; for example, CarrierArrived while
            // NOT_RESERVED returns false and nothing is posted.
            if (!this.fsm.FindTransition(this.fsm.State, msg))
            {
                return false;
            }
            this._transitionTrig.RST = true;
            this.fsm.PostMsg(msg, args);
            return true;
        }
    }

   
}
