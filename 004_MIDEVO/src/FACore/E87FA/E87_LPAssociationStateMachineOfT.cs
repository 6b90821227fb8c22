/*
 * Tracks whether the carrier on one load port is associated with that port, using a two-state
 * machine driven by posted messages. The constructor sets NOT_ASSOCAITED as the start state. Init
 * registers the transitions and publishes the state under the port's data keys. Callers post
 * messages through CheckToPostMessage, which refuses any message that has no transition from the
 * current state. Each transition runs FsmEnterA or FsmEnterNA, which read the carrier ID and port
 * ID from the shared load port object and raise an event.
 */
namespace FACore.E87FA
{
    using System;
    using Torrozo.Core.RT.DataCenter;
    using Torrozo.Core.RT.Event;
    using Torrozo.Core.RT.Fsm;
    using Torrozo.Core.Util;
    using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase;

    public class E87_LPAssociationStateMachine<T> : Entity where T: class, ILoadPort
    {
        /// <summary>
        /// The underlying int values are what intAssociationState publishes: NOT_ASSOCAITED is 1
        /// and ASSOCIATED is 2, the same numbers sent as PortAssociationState in the events.
        /// </summary>
        public enum LPAssociationState
        {
            NO_STATE,
            NOT_ASSOCAITED,
            ASSOCIATED,
        }
        /// <summary>
        /// Callers pass these as ints to CheckToPostMessage, and Init maps each one to its
        /// transitions.
        /// </summary>
        public enum LPAssocationStateMsg
        {
            Bind,
            CarrierIDreadWithoutBind,
            ProceedWithCarrier,
            CancelCarrier,
            ReAssociate,
            CarrierRemoved
        }
        public LPAssociationState LPCarrierAssocationState
        {
            get { return (LPAssociationState)this.fsm.State; }
        }
        private CarrierOnLPObject<T> _loadport;
        private R_TRIG _transitionTrig = new R_TRIG();
        public string Name;

        public E87_LPAssociationStateMachine(string name, CarrierOnLPObject<T> lp)
        {
            Name = name;
            _loadport = lp;
            this.fsm = new StateMachine<E87_LPAssociationStateMachine<T>>(name + "LPAssociationStateMachine", (int)LPAssociationState.NOT_ASSOCAITED, 500);
        }


        protected override bool Init()
        {
            this.EnterExitTransition((int)LPAssociationState.NOT_ASSOCAITED, this.FsmInit, (int)FSM_MSG.NONE, null);

            // Bind, CarrierIDreadWithoutBind and ProceedWithCarrier all lead from NOT_ASSOCAITED
            // to ASSOCIATED, while ReAssociate loops ASSOCIATED back to itself and so raises
            // LPCA_AtoA.
            this.Transition(LPAssociationState.NOT_ASSOCAITED, LPAssocationStateMsg.Bind, this.FsmEnterA, LPAssociationState.ASSOCIATED);
            this.Transition(LPAssociationState.NOT_ASSOCAITED, LPAssocationStateMsg.CarrierIDreadWithoutBind, this.FsmEnterA, LPAssociationState.ASSOCIATED);
            this.Transition(LPAssociationState.NOT_ASSOCAITED, LPAssocationStateMsg.ProceedWithCarrier, this.FsmEnterA, LPAssociationState.ASSOCIATED);
            this.Transition(LPAssociationState.ASSOCIATED, LPAssocationStateMsg.CancelCarrier, this.FsmEnterNA, LPAssociationState.NOT_ASSOCAITED);
            this.Transition(LPAssociationState.ASSOCIATED, LPAssocationStateMsg.ReAssociate, this.FsmEnterA, LPAssociationState.ASSOCIATED);

            // CarrierRemoved is accepted in any state, so it also fires LPCA_AtoNA when the port
            // is already NOT_ASSOCAITED.
            this.AnyStateTransition(E87_LPAssociationStateMachine<T>.LPAssocationStateMsg.CarrierRemoved, this.FsmEnterNA, LPAssociationState.NOT_ASSOCAITED);

            // The lambdas read fsm.State on each query; with PortID 1 the keys are
            // LP1.intAssociationState (for example 2) and LP1.AssociationState (for example
            // ASSOCIATED).
            DATA.Subscribe(string.Format("LP{0}.intAssociationState", _loadport.PortID), () => (int)this.fsm.State, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(string.Format("LP{0}.AssociationState", _loadport.PortID), () => ((LPAssociationState)this.fsm.State).ToString(), SubscriptionAttribute.FLAG.SaveDB);


            this.Running = true;
            return true;
        }

        private bool FsmInit(object[] args)
        {
            return true;
        }

        private bool FsmEnterA(object[] args)
        {
            SerializableDictionary < string, object > para = new SerializableDictionary<string, object>();
            para["CarrierID"] = _loadport.GetCarrierID();
            para["PortID"] = _loadport.PortID;
            para["PortAssociationState"] = 2;
            // The event name follows fsm.State as read here: NOT_ASSOCAITED raises LPCA_NAtoA and
            // ASSOCIATED raises LPCA_AtoA.
            if (this.fsm.State == (int)LPAssociationState.NOT_ASSOCAITED)
                EV.Notify("LPCA_NAtoA", para);
            if (this.fsm.State == (int)LPAssociationState.ASSOCIATED)
                EV.Notify("LPCA_AtoA", para);
            return true;
        }
        private bool FsmEnterNA(object[] args)
        {
            SerializableDictionary<string, object> para = new SerializableDictionary<string, object>();
            para["CarrierID"] = _loadport.GetCarrierID();
            para["PortID"] = _loadport.PortID;
            para["PortAssociationState"] = 1;
            EV.Notify("LPCA_AtoNA", para);
            return true;
        }
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return false;
        }
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // A message with no transition from the state at call time is not posted and the
            // method returns false, so callers learn of the rejection from the return value.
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
