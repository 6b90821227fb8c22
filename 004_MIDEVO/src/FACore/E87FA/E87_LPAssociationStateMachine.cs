/*
 * Tracks whether a load port's carrier is associated, using a two-state machine that is driven by
 * posted messages. Callers go through CheckToPostMessage, which posts a message only when Init has
 * registered a transition for it from the current state. Each entry action then sends an LPCA_
 * event carrying the carrier ID, the port ID and the target state. Init must run first, because it
 * builds the transition table and publishes the live state under LP<PortID> data keys.
 */
using System;

using Torrozo.Core.RT.DataCenter;
using System.Collections.Concurrent;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Fsm;
using Torrozo.Core.Util;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.SCCore;
namespace FACore.E87FA
{
    public class E87_LPAssociationStateMachine :Entity, IEntity
    {
        public enum LPAssociationState
        {
            NO_STATE,
            NOT_ASSOCAITED,//NA:not associated
            ASSOCIATED       //A:associated
        }

        public enum LPAssocationStateMsg
        {
            Bind,
            CarrierIDreadWithoutBind,
            ProceedWithCarrier,
            CancelCarrier,
            ReAssociate,
            CarrierRemoved
           

        }
        /// <summary>
        /// Casts the raw machine state. The machine starts in NOT_ASSOCAITED and no registered
        /// transition leads to NO_STATE, so NO_STATE does not appear through these transitions.
        /// </summary>
        public LPAssociationState LPCarrierAssocationState { get { return (LPAssociationState)fsm.State; } }

        private CarrierOnLPObject _loadport;
        public string Name;
        private R_TRIG _transitionTrig = new R_TRIG();
   
        public E87_LPAssociationStateMachine(string name, CarrierOnLPObject lp)
        {
            Name = name;
            _loadport = lp;
            fsm = new StateMachine<E87_LPAssociationStateMachine>(name + "LPAssociationStateMachine", (int)LPAssociationState.NOT_ASSOCAITED, 500);
        }

        protected override bool Init()
        {
            EnterExitTransition((int)LPAssociationState.NOT_ASSOCAITED, new FsmFunc(FsmInit), (int)FSM_MSG.NONE, null);
            
            Transition(LPAssociationState.NOT_ASSOCAITED, LPAssocationStateMsg.Bind, new FsmFunc(FsmEnterA), LPAssociationState.ASSOCIATED);
            Transition(LPAssociationState.NOT_ASSOCAITED, LPAssocationStateMsg.CarrierIDreadWithoutBind, new FsmFunc(FsmEnterA), LPAssociationState.ASSOCIATED);
            Transition(LPAssociationState.NOT_ASSOCAITED, LPAssocationStateMsg.ProceedWithCarrier, new FsmFunc(FsmEnterA), LPAssociationState.ASSOCIATED);
            Transition(LPAssociationState.ASSOCIATED, LPAssocationStateMsg.CancelCarrier, new FsmFunc(FsmEnterNA), LPAssociationState.NOT_ASSOCAITED);
            Transition(LPAssociationState.ASSOCIATED, LPAssocationStateMsg.ReAssociate, new FsmFunc(FsmEnterA), LPAssociationState.ASSOCIATED);
            // This also fires while already NOT_ASSOCAITED, so a CarrierRemoved there still runs
            // FsmEnterNA and sends LPCA_AtoNA.
            AnyStateTransition(LPAssocationStateMsg.CarrierRemoved, new FsmFunc(FsmEnterNA), LPAssociationState.NOT_ASSOCAITED);

            // For PortID 2 the keys are LP2.intAssociationState (numeric state) and
            // LP2.AssociationState (enum name). Both lambdas read fsm.State at query time.
            DATA.Subscribe(string.Format("LP{0}.intAssociationState", _loadport.PortID), () => (int)fsm.State);
            DATA.Subscribe(string.Format("LP{0}.AssociationState", _loadport.PortID), () =>((LPAssociationState)fsm.State).ToString());
            Running = true;
            return true;
        }
        private bool FsmInit(params object[] args)
        {
            return true;
        }
        private bool FsmEnterA(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["CarrierID"] = _loadport.GetCarrierID();
            dic["PortID"] = _loadport.PortID;
            dic["PortAssociationState"] = (int)LPAssociationState.ASSOCIATED;
            // The event is picked from fsm.State read as the state being left: NOT_ASSOCAITED
            // gives LPCA_NAtoA, and ASSOCIATED (reached by ReAssociate) gives LPCA_AtoA.
            if (fsm.State == (int)LPAssociationState.NOT_ASSOCAITED)
                EV.Notify("LPCA_NAtoA", dic);
            if (fsm.State == (int)LPAssociationState.ASSOCIATED)
                EV.Notify("LPCA_AtoA", dic);

            return true;
        }
        private bool FsmEnterNA(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["CarrierID"] = _loadport.GetCarrierID();
            dic["PortID"] = _loadport.PortID;
            dic["PortAssociationState"] = (int)LPAssociationState.NOT_ASSOCAITED;
            EV.Notify("LPCA_AtoNA", dic);
            return true;
        }
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return false;
        }

        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // A message with no transition from the current state, such as CancelCarrier while
            // NOT_ASSOCAITED, returns false without posting anything, so no event is sent.
            if (!(fsm.FindTransition(fsm.State, msg)))
            {
                return false;
            }
            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;

        }
    }
}
