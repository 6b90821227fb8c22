/*
 * Tracks where one substrate is in its transport life, from source through work locations to
 * destination, and reports each change to the job controller. Init registers the moves among
 * AT_SOURCE, AT_WORK and AT_DESTINATION plus a deletion accepted from any state. It then marks the
 * machine running and announces the starting AT_SOURCE state directly. Callers post messages
 * through CheckToPostMessage, which refuses any message the current state has no transition for.
 * Each enter handler sends the substrate's objID with the new and previous transport states and
 * picks the event suffix from the state being left.
 */
using FACore.Fsm;
using FACore.E90FA;
using FACore.Util;
using MIDEVO.Framework.FA.Core.FAControl;

namespace FACore.E90
{
    public class E90_TransportStateMachine : Entity, IEntity
    {
        private FAJobController _controller;
        #region Property
        public FASubstrate Substrate { get; private set; }
        public SubstState CurrentSubstrateState
        {
            get { return (SubstState)fsm.State; }
        }
        #endregion
        private R_TRIG _transitionTrig = new R_TRIG();
        public E90_TransportStateMachine(FASubstrate wafer, FAJobController controller, string name = "")
        {
            Substrate = wafer;
            _controller = controller;
            // Unlike the process and reading machines, this one is named and reported by objID
            // rather than SubstrateID; the name ends in "TransportState" and the machine starts in
            // AT_SOURCE.
            fsm = new StateMachine<E90_TransportStateMachine>(wafer.objID + name + "TransportState",
                 (int)SubstState.AT_SOURCE, 100);
        }

        protected override bool Init()
        {
            EnterExitTransition((int)SubstState.AT_SOURCE, null, (int)FSM_MSG.NONE, null);

            //Process State Define ;
            Transition(SubstState.AT_SOURCE, SubstTransportMsg.MoveToLocInEqp, FsmEnterAW, SubstState.AT_WORK);
            // AT_SOURCE accepts only MoveToLocInEqp, so a substrate cannot go from source straight
            // to destination; MoveToDestination is accepted only from AT_WORK.
            Transition(SubstState.AT_WORK, SubstTransportMsg.ReturnToSource, FsmEnterAS, SubstState.AT_SOURCE);
            // A move between two locations inside the equipment keeps the state at AT_WORK but
            // still runs FsmEnterAW, which raises STS_AT WORK#4.
            Transition(SubstState.AT_WORK, SubstTransportMsg.MoveToLocInEqp, FsmEnterAW, SubstState.AT_WORK);
            Transition(SubstState.AT_WORK, SubstTransportMsg.MoveToDestination, FsmEnterAD, SubstState.AT_DESTINATION);
            Transition(SubstState.AT_DESTINATION, SubstTransportMsg.MoveToLocInEqp, FsmEnterAW, SubstState.AT_WORK);
            Transition(SubstState.AT_DESTINATION, SubstTransportMsg.ReturnToSource, FsmEnterAS, SubstState.AT_SOURCE);
            // Deletion is registered for every state and leads to Extinction, which has no
            // Transition entries of its own.
            AnyStateTransition(SubstTransportMsg.SubstrateDeleted, FsmExit, SubstState.Extinction);

            Running = true;
            // The machine starts in AT_SOURCE without taking a transition, so the creation event
            // is raised by calling the handler directly.
            FsmEnterAS1(null);

            return true;
        }

        private bool FsmExit(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.objID;
            dicTmp["SubstState"] = (int)SubstState.Extinction;
            dicTmp["PrvSubstState"] = (int)CurrentSubstrateState;
            // Leaving AT_DESTINATION raises STS_DELETED#7; leaving any other state, such as
            // AT_SOURCE or AT_WORK, raises STS_DELETED#9.
            if (CurrentSubstrateState == SubstState.AT_DESTINATION)
                _controller.NotifyEvent("STS_DELETED#7", dicTmp);
            else
                _controller.NotifyEvent("STS_DELETED#9", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.objID} transport state change from {CurrentSubstrateState} to {SubstState.AT_WORK}");
            return true;
        }
        private bool FsmEnterAD(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.objID;
            dicTmp["SubstState"] = (int)SubstState.AT_DESTINATION;
            dicTmp["PrvSubstState"] = (int)CurrentSubstrateState;

            _controller.NotifyEvent("STS_AT DESTINATION", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.objID} transport state change from {CurrentSubstrateState} to {SubstState.AT_WORK}");
            return true;
        }

        private bool FsmEnterAW(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.objID;
            dicTmp["SubstState"] = (int)SubstState.AT_WORK;
            dicTmp["PrvSubstState"] = (int)CurrentSubstrateState;

            // The suffix depends on the state being left: #2 from AT_SOURCE, #4 for a move within
            // AT_WORK and #6 from AT_DESTINATION; these are the only three transitions registered
            // into AT_WORK.
            if (CurrentSubstrateState == SubstState.AT_SOURCE)
                _controller.NotifyEvent("STS_AT WORK#2", dicTmp);
            if (CurrentSubstrateState == SubstState.AT_WORK)
                _controller.NotifyEvent("STS_AT WORK#4", dicTmp);
            if (CurrentSubstrateState == SubstState.AT_DESTINATION)
                _controller.NotifyEvent("STS_AT WORK#6", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.objID} transport state change from {CurrentSubstrateState} to {SubstState.AT_WORK}");
            return true;
        }
        private bool FsmEnterAS1(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.objID;
            dicTmp["SubstState"] = (int)SubstState.AT_SOURCE;
            // There is no previous transport state at creation.
            dicTmp["PrvSubstState"] = (int)SubstState.NO_STATE;

            _controller.NotifyEvent("STS_AT SOURCE#1", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.objID} transport state change from None to {SubstState.AT_SOURCE}");
            return true;
        }
        private bool FsmEnterAS(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.objID;
            dicTmp["SubstState"] = (int)SubstState.AT_SOURCE;
            dicTmp["PrvSubstState"] = (int)CurrentSubstrateState;
            // #3 when returning from AT_WORK and #8 from AT_DESTINATION; the creation event #1
            // comes only from FsmEnterAS1.
            if (CurrentSubstrateState == SubstState.AT_WORK)
                _controller.NotifyEvent("STS_AT SOURCE#3", dicTmp);
            if (CurrentSubstrateState == SubstState.AT_DESTINATION)
                _controller.NotifyEvent("STS_AT SOURCE#8", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.objID} transport state change from {CurrentSubstrateState} to {SubstState.AT_SOURCE}");
            return true;

        }


        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = null;

            return false;
        }

        /// <summary>
        /// Returns false without posting when the current state has no transition for msg, e.g.
        /// MoveToDestination while AT_SOURCE.
        /// </summary>
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            if (!fsm.FindTransition(fsm.State, msg))
            {
                return false;
            }

            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;
        }

    }
}
