/*
 * Tracks whether a load port is reserved, as a two-state machine that host and carrier messages
 * move between NOT_RESERVED and RESERVED. CheckToPostMessage accepts a message only if Init
 * registered a transition for it from the current state, then posts it to the machine. Entering
 * either state runs an action that sends an LPR_ event with the port ID and the new state value.
 * Init must run before messages are posted, since it registers the transitions and publishes the
 * state under LP<PortID> data keys.
 */
using System;
using System.Collections.Generic;

using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Fsm;
using Torrozo.Core.RT.Event;
using Torrozo.Core.Util;

namespace FACore.E87FA
{
    public class E87_LPReservationStateMachine:Entity
    {
        #region "state & msg"
        /// <summary>
        /// LPCA_ReservationState_Ind.Message.Body.ReservationState
        /// </summary>
        public enum LPReservationState
        {
            NO_STATE = 0,
            NOT_RESERVED = 1, //NOT_RESERVED:Not reserved for any client.
            RESERVED = 2, //RESERVED:Reserved for a specific client.
        }

        /// <summary>
        /// struct RSMW_LPReservationStateMachine //SEQ
        /// </summary>
        public enum LPReservationStateMsg
        {
            //     N_A 对应Host锁定LP
            ReserveAtPort = 0, //(N_A)
            //     NOT_RESERVED -> RESERVED 对应Host设定强制绑定
            Bind = 1, //(NOT_RESERVED -> RESERVED)
            //     RESERVED -> NOT_RESERVED
            CancelBind = 2, //(RESERVED -> NOT_RESERVED)
            //     N_A 对应Host解锁LP
            CancelReservationAtPort = 3, //(N_A)
            //     RESERVED -> NOT_RESERVED 对应Carrier上料 
            CarrierArrived = 4 //(RESERVED -> NOT_RESERVED)
        }
        #endregion

        /// <summary>
        /// Casts the raw state. Only NOT_RESERVED and RESERVED are reachable, because the machine
        /// starts in NOT_RESERVED and no transition targets NO_STATE.
        /// </summary>
        public LPReservationState CurrentReserveState { get { return (LPReservationState)fsm.State; } }

        private CarrierOnLPObject _loadport = null;       

        public string Name;

        private R_TRIG _transitionTrig = new R_TRIG();

        public E87_LPReservationStateMachine(string name, CarrierOnLPObject lp)
        {
            Name = name;
            _loadport = lp;

            fsm = new StateMachine<E87_LPReservationStateMachine>(name + "LPReservationStateMachine", (System.UInt32)LPReservationState.NOT_RESERVED, 500);
        }

        #region State Machine Init
        /// <summary>
        /// Bind and ReserveAtPort lead from NOT_RESERVED to RESERVED. CancelBind,
        /// CancelReservationAtPort and CarrierArrived lead back. Any of these sent from the other
        /// state has no transition.
        /// </summary>
        protected override bool Init()
        {
            EnterExitTransition((int)LPReservationState.NOT_RESERVED, FsmInit, 268435441, null);

            //NOT_RESERVED -> RESERVED
            Transition(LPReservationState.NOT_RESERVED, LPReservationStateMsg.Bind, FsmEnterR, LPReservationState.RESERVED);
            //NOT_RESERVED -> RESERVED
            Transition(LPReservationState.NOT_RESERVED, LPReservationStateMsg.ReserveAtPort, FsmEnterR, LPReservationState.RESERVED);           
            //RESERVED -> NOT_RESERVED （Host强制解绑）
            Transition(LPReservationState.RESERVED, LPReservationStateMsg.CancelBind, FsmEnterNR, LPReservationState.NOT_RESERVED);
            //RESERVED -> NOT_RESERVED
            Transition(LPReservationState.RESERVED, LPReservationStateMsg.CancelReservationAtPort, FsmEnterNR, LPReservationState.NOT_RESERVED);
            //RESERVED -> NOT_RESERVED
            Transition(LPReservationState.RESERVED, LPReservationStateMsg.CarrierArrived, FsmEnterNR, LPReservationState.NOT_RESERVED);

            // For PortID 1 these give LP1.intReserveState, which returns fsm.State unconverted,
            // and LP1.ReserveState, which returns the enum name such as "RESERVED".
            DATA.Subscribe(string.Format("LP{0}.intReserveState", _loadport.PortID), () => fsm.State);
            DATA.Subscribe(string.Format("LP{0}.ReserveState", _loadport.PortID), () => ((LPReservationState)fsm.State).ToString());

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
        /// Shared by Bind and ReserveAtPort. It sends LPR_NRtoR with LoadPortReservationState 2 and
        /// no carrier ID, so listeners cannot tell which message caused it.
        /// </summary>
        private bool FsmEnterR(params object[] args)
        {
            SerializableDictionary<string, object> data = new SerializableDictionary<string, object>();
            data["PortID"] = _loadport.PortID;
            data["LoadPortReservationState"] = (int)LPReservationState.RESERVED;

            EV.Notify("LPR_NRtoR", data);

            return true;
        }

        /// <summary>
        /// Shared by the three messages that leave RESERVED. Each sends LPR_RtoNR with
        /// LoadPortReservationState 1.
        /// </summary>
        private bool FsmEnterNR(params object[] args)
        {
            SerializableDictionary<string, object> data = new SerializableDictionary<string, object>();
            data["PortID"] = _loadport.PortID;
            data["LoadPortReservationState"] = (int)LPReservationState.NOT_RESERVED;

            EV.Notify("LPR_RtoNR", data);

            return true;
        }    
        #endregion

        #region State Machine Public Method
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return false;
        }

        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // For example, CarrierArrived while NOT_RESERVED has no transition, so the method
            // returns false and nothing is posted or notified.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);

            return true;
        }
        #endregion       
    }
}
