/*
 * Tracks whether a load port is associated with a carrier, as a two-state machine with
 * NOT_ASSOCAITED and ASSOCIATED. Init registers the allowed transitions and publishes the current
 * state. Callers drive it through CheckToPostMessage, which posts a message only when the current
 * state has a transition for it. Each transition runs an entry handler that builds event
 * parameters from the load port and reports the change through the shared FAJobController. The
 * handlers rely on fsm.State still holding the state being left, and use it to pick the event name
 * and log text.
 */
using Torrozo.Core.RT.DataCenter;
using FaConstants;
using FaValues;
using FACore.Fsm;
using FACore.Util;
using MIDEVO.Framework.FA.Core.FAControl;
using System;
using System.Xml.Serialization;

namespace FACore.E87FA
{
    public class E87_LPAssociationStateMachine: Entity, IEntity
    {

        /// <summary>
        /// Message codes posted to the machine run from Bind = 0 to CarrierRemoved = 5, and the int
        /// overload of CheckToPostMessage expects these same numbers.
        /// </summary>
        public enum LPAssocationStateMsg
        {
            Bind = 0,                       // bind
            CarrierIDreadWithoutBind,       // read carrier ID
            ProceedWithCarrier,             // proceedwithcarrier
            CancelCarrier,                  // cancel carrier
            ReAssociate,                    // reassociate
            CarrierRemoved,                 // carrier removed
        }
        private FaLoadPort _loadport;
        private FAJobController _controller;
        public string Name;
        public LPAssociationState CurrentCarrierAssocationState => (LPAssociationState)fsm.State;
        private R_TRIG _transitionTrig = new R_TRIG();
        private R_TRIG _trigCarrierRemove = new R_TRIG();

        public E87_LPAssociationStateMachine(string name, FaLoadPort lp, FAJobController controller)
        {
            this.Name = name;
            _loadport = lp;
            _controller = controller;
            // The machine is named from the given name, so "LP1" gives
            // "LP1LPAssociationStateMachine", and it starts in NOT_ASSOCAITED.
            fsm = new StateMachine<E87_LPAssociationStateMachine>($"{name}LPAssociationStateMachine", (int)LPAssociationState.NOT_ASSOCAITED, 500);
        }

        protected override bool Init()
        {

            // The handler registered for NOT_ASSOCAITED always returns true and does nothing else.
            EnterExitTransition((int)LPAssociationState.NOT_ASSOCAITED, FsmInit);

            // NOT_ASSOCAITED
            Transition<LPAssociationState, LPAssocationStateMsg>(LPAssociationState.NOT_ASSOCAITED, LPAssocationStateMsg.Bind, FsmEnterA, LPAssociationState.ASSOCIATED);
            // Bind, CarrierIDreadWithoutBind and ProceedWithCarrier all lead from NOT_ASSOCAITED
            // to ASSOCIATED through the same handler, so each of them produces the same LPCA_NAtoA
            // event.
            Transition<LPAssociationState, LPAssocationStateMsg>(LPAssociationState.NOT_ASSOCAITED, LPAssocationStateMsg.CarrierIDreadWithoutBind, FsmEnterA, LPAssociationState.ASSOCIATED);
            Transition<LPAssociationState, LPAssocationStateMsg>(LPAssociationState.NOT_ASSOCAITED, LPAssocationStateMsg.ProceedWithCarrier, FsmEnterA, LPAssociationState.ASSOCIATED);

            // A
            Transition<LPAssociationState, LPAssocationStateMsg>(LPAssociationState.ASSOCIATED, LPAssocationStateMsg.CancelCarrier, FsmEnterNA, LPAssociationState.NOT_ASSOCAITED);
            // Cancel and removal both return to NOT_ASSOCAITED through FsmEnterNA, so they raise
            // an identical LPCA_AtoNA event.
            Transition<LPAssociationState, LPAssocationStateMsg>(LPAssociationState.ASSOCIATED, LPAssocationStateMsg.CarrierRemoved, FsmEnterNA, LPAssociationState.NOT_ASSOCAITED);

            // ReAssociate is a self-transition: FsmEnterA sees ASSOCIATED as the current state and
            // reports LPCA_AtoA instead of LPCA_NAtoA.
            Transition<LPAssociationState, LPAssocationStateMsg>(LPAssociationState.ASSOCIATED, LPAssocationStateMsg.ReAssociate, FsmEnterA, LPAssociationState.ASSOCIATED);

            // Publishes the state under keys built from the port ID, so port 1 gives
            // "LP1.intAssociationState" as a number and "LP1.AssociationState" as the enum name;
            // both are delegates that read fsm.State when invoked.
            DATA.Subscribe($"LP{_loadport.PortId}.intAssociationState", () => fsm.State);
            DATA.Subscribe($"LP{_loadport.PortId}.AssociationState", () => ((LPAssociationState)fsm.State).ToString());
            Running = true;
            return true;
        }

        bool FsmInit(object[] args)
        {
            return true;
        }

        bool FsmEnterA(object[] args)
        {
            SerializableDictionary<string, object> dictEventParam = new SerializableDictionary<string, object>();
            dictEventParam[FaEventParams.CarrierID] = _loadport.CurrentCarrierID;
            dictEventParam[FaEventParams.PortID] = _loadport.PortId;
            dictEventParam["PortAssociationState"] = (int)LPAssociationState.ASSOCIATED;

            // Only one of these two branches can run, because fsm.State holds a single value; the
            // PortAssociationState parameter is ASSOCIATED in both cases.
            if (fsm.State == (int)LPAssociationState.NOT_ASSOCAITED)
            {
                _controller.NotifyEvent("LPCA_NAtoA", dictEventParam);
                _controller.InformPostEvent(FaModules.E87, $"LP{_loadport.PortId} Association state change from {(LPAssociationState)fsm.State} to {LPAssociationState.ASSOCIATED}.");
            }

            if (fsm.State == (int)LPAssociationState.ASSOCIATED)
            {
                _controller.NotifyEvent("LPCA_AtoA", dictEventParam);
                _controller.InformPostEvent(FaModules.E87, $"LP{_loadport.PortId} Association state change from {(LPAssociationState)fsm.State} to {LPAssociationState.ASSOCIATED}.");
            }

            return true;
        }

        /// <summary>
        /// Both transitions out of ASSOCIATED use this handler, so it needs no source-state check
        /// and always sends LPCA_AtoNA with the carrier ID the load port holds at that moment.
        /// </summary>
        bool FsmEnterNA(object[] args)
        {
            SerializableDictionary<string, object> dictEventParam = new SerializableDictionary<string, object>();
            dictEventParam[FaEventParams.CarrierID] = _loadport.CurrentCarrierID;
            dictEventParam[FaEventParams.PortID] = _loadport.PortId;
            dictEventParam["PortAssociationState"] = (int)LPAssociationState.NOT_ASSOCAITED;
            _controller.NotifyEvent("LPCA_AtoNA", dictEventParam);
            _controller.InformPostEvent(FaModules.E87, $"LP{_loadport.PortId} Association state change from {(LPAssociationState)fsm.State} to {LPAssociationState.NOT_ASSOCAITED}.");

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
            // A message with no transition from the current state is rejected without posting,
            // e.g. CancelCarrier while NOT_ASSOCAITED returns false.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            _transitionTrig.RST = true;   //each time post a transition msg,always latch once
            fsm.PostMsg(msg, args);
            return true;
        }

        public bool CheckToPostMessage(LPAssocationStateMsg msg, params object[] args)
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
