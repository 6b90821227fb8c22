/*
 * Tracks whether one substrate location is occupied and reports each change to the job controller.
 * Init makes the starting NoState poll the location on the timer message, posting move-in or
 * move-out according to IsSubstPresent. Either move message then sends the machine to OCCUPIED or
 * UNOCCUPIED from any state. The enter handlers pick an event name by the state being left and
 * send the location ID, the location's current substrate ID, and the new and previous states.
 */
using FACore.Fsm;
using FACore.E90FA;
using FACore.Util;
using MIDEVO.Framework.FA.Core.FAControl;

namespace FACore.E90
{
    public class E90_SubstLocationStateMachine : Entity, IEntity
    {
        private FAJobController _controller;
        #region Property
        public FALocation SubstLocation { get; private set; }
        public SubstLocState CurrentLocState
        {
            get { return (SubstLocState)fsm.State; }
        }
        #endregion
        private R_TRIG _transitionTrig = new R_TRIG();
        public E90_SubstLocationStateMachine(FALocation location, FAJobController controller, string name = "")
        {
            _controller = controller;
            this.SubstLocation = location;
            fsm = new StateMachine<E90_SubstLocationStateMachine>(SubstLocation.LocationID + name + "ProcessState",
                 (int)SubstLocState.NoState, 100);
        }

        protected override bool Init()
        {
            EnterExitTransition((int)SubstLocState.NoState, null, (int)FSM_MSG.NONE, null);

            // Only NoState reacts to TIMER, and it stays in NoState; once the first poll has moved
            // the machine to OCCUPIED or UNOCCUPIED, this entry no longer polls, and later changes
            // must arrive as posted move messages.
            Transition(SubstLocState.NoState, FSM_MSG.TIMER, FsmMonitorSubstOn, SubstLocState.NoState);

            //Process State Define 
            AnyStateTransition(SubstLocMsg.SubstMoveIn, FsmEnterOC, SubstLocState.OCCUPIED);
            // Registered through AnyStateTransition, so a move-out accepted while already
            // UNOCCUPIED reaches FsmEnterUOC, which matches neither branch and only logs.
            AnyStateTransition(SubstLocMsg.SubstMoveOut, FsmEnterUOC, SubstLocState.UNOCCUPIED);

            Running = true;
            return true;
        }

        private bool FsmEnterUOC(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            // The substrate ID is taken from the location at the moment of entry, not from a
            // substrate stored in this machine.
            dicTmp["SubstID"] = SubstLocation.CurrentSubstID;
            dicTmp["SubstProcState"] = (int)SubstLocState.UNOCCUPIED;
            dicTmp["LocationID"] = SubstLocation.LocationID;
            dicTmp["PrvSubstProcState"] = (int)CurrentLocState;

            // The suffix depends on the state being left: #2 when leaving OCCUPIED, and #4 when
            // leaving NoState, which means the first poll found the location empty.
            if (CurrentLocState == SubstLocState.OCCUPIED)
                _controller.NotifyEvent("STS_UNOCCUPIED#2", dicTmp);
            if (CurrentLocState == SubstLocState.NoState)
                _controller.NotifyEvent("STS_UNOCCUPIED#4", dicTmp);

            _controller.PostLog("E90", $"Location:{SubstLocation.LocationID} state change from {CurrentLocState} to {SubstLocState.UNOCCUPIED}");
            return true;
        }

        private bool FsmEnterOC(object[] param)
        {

            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = SubstLocation.CurrentSubstID;
            dicTmp["SubstProcState"] = (int)SubstLocState.OCCUPIED;
            dicTmp["LocationID"] = SubstLocation.LocationID;
            dicTmp["PrvSubstProcState"] = (int)CurrentLocState;

            // #1 when leaving UNOCCUPIED, and #3 when the first poll from NoState found a
            // substrate present.
            if (CurrentLocState == SubstLocState.UNOCCUPIED)
                _controller.NotifyEvent("STS_OCCUPIED#1", dicTmp);
            if (CurrentLocState == SubstLocState.NoState)
                _controller.NotifyEvent("STS_OCCUPIED#3", dicTmp);

            _controller.PostLog("E90", $"Location:{SubstLocation.LocationID} state change from {CurrentLocState} to {SubstLocState.OCCUPIED}");
            return true;
        }
        /// <summary>
        /// Posts move-in while a substrate is present, move-out otherwise.
        /// </summary>
        private bool FsmMonitorSubstOn(object[] param)
        {
            // Both messages go through CheckToPostMessage, so a message is posted only if the
            // current state has a transition for it.
            if (SubstLocation.IsSubstPresent)
                CheckToPostMessage((int)SubstLocMsg.SubstMoveIn);
            else
                CheckToPostMessage((int)SubstLocMsg.SubstMoveOut);

            return true;
        }

        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = null;

            return false;
        }

        /// <summary>
        /// Returns false without posting when the current state has no transition for msg;
        /// FsmMonitorSubstOn ignores that result.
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
