/*
 * Tracks whether one substrate's ID has been confirmed and reports each change to the job
 * controller. Init registers the transitions out of NOT_CONFIRMED and WAITING_FOR_HOST, announces
 * the starting NOT_CONFIRMED state directly with NO_STATE as the previous state, then marks the
 * machine running. A read that matches confirms at once. A mismatch or a failed read waits for the
 * host, which either proceeds to CONFIRMED or cancels to CONFIRMATION_FAILED. Callers post
 * messages through CheckToPostMessage, and each enter handler sends the substrate ID and the new
 * and previous ID states under its own event name.
 */
using FACore.Fsm;
using FACore.E90FA;
using FACore.Util;
using MIDEVO.Framework.FA.Core.FAControl;

namespace FACore.E90
{
    public class E90_SubstReadingStateMachine : Entity, IEntity
    {
        private FAJobController _controller;
        #region Property
        public FASubstrate Substrate { get; private set; }
        public SubstIDStatus CurrentSubstIDState
        {
            get { return (SubstIDStatus)fsm.State; }
        }
        #endregion
        private R_TRIG _transitionTrig = new R_TRIG();
        public E90_SubstReadingStateMachine(FASubstrate wafer, FAJobController controller, string name = "")
        {
            Substrate = wafer;
            _controller = controller;
            // wafer.SubstrateID is read here, so the wafer must be non-null; the machine starts in
            // NOT_CONFIRMED.
            fsm = new StateMachine<E90_SubstReadingStateMachine>(wafer.SubstrateID + name + "ProcessState",
                 (int)SubstIDStatus.NOT_CONFIRMED, 100);
        }

        protected override bool Init()
        {
            EnterExitTransition((int)SubstIDStatus.NOT_CONFIRMED, null, (int)FSM_MSG.NONE, null);

            //Process State Define ;
            Transition(SubstIDStatus.NOT_CONFIRMED, SubstReadingMsg.SubstReadAndMatch, FsmEnterCon, SubstIDStatus.CONFIRMED);
            // A mismatch and a failed read both end in WAITING_FOR_HOST but go through separate
            // handlers, which raise STS_ID_WFH_18 and STS_ID_WFH_19 respectively.
            Transition(SubstIDStatus.NOT_CONFIRMED, SubstReadingMsg.SubstReadNoMatch, FsmEnterWfh18, SubstIDStatus.WAITING_FOR_HOST);
            Transition(SubstIDStatus.NOT_CONFIRMED, SubstReadingMsg.SubstReadFail, FsmEnterWfh19, SubstIDStatus.WAITING_FOR_HOST);
            Transition(SubstIDStatus.WAITING_FOR_HOST, SubstReadingMsg.ProceedWithSubstrate, FsmEnterCon, SubstIDStatus.CONFIRMED);
            // ProceedWithSubstrate and CancelSubstrate are accepted only in WAITING_FOR_HOST;
            // CONFIRMED and CONFIRMATION_FAILED have no outgoing transitions, so every message is
            // refused once either is reached.
            Transition(SubstIDStatus.WAITING_FOR_HOST, SubstReadingMsg.CancelSubstrate, FsmEnterConFail, SubstIDStatus.CONFIRMATION_FAILED);

            // NOT_CONFIRMED is entered without a transition, so its announcement is made by
            // calling the handler directly.
            FsmEnterNC1(null);

            Running = true;
            return true;
        }


        private bool FsmEnterConFail(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstIDState"] = (int)SubstIDStatus.CONFIRMATION_FAILED;
            // Reached only from WAITING_FOR_HOST, so this carries the value of WAITING_FOR_HOST.
            dicTmp["PrvSubstIDState"] = (int)CurrentSubstIDState;

            _controller.NotifyEvent("STS_ID_CONFIRM_FAILED", dicTmp);
            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} ID state change from None to {SubstIDStatus.NOT_CONFIRMED}");
            return true;
        }
        private bool FsmEnterWfh19(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstIDState"] = (int)SubstIDStatus.WAITING_FOR_HOST;
            dicTmp["PrvSubstIDState"] = (int)CurrentSubstIDState;

            _controller.NotifyEvent("STS_ID_WFH_19", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} ID state change from None to {SubstIDStatus.NOT_CONFIRMED}");
            return true;
        }

        private bool FsmEnterWfh18(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstIDState"] = (int)SubstIDStatus.WAITING_FOR_HOST;
            dicTmp["PrvSubstIDState"] = (int)CurrentSubstIDState;

            _controller.NotifyEvent("STS_ID_WFH_18", dicTmp);

            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} ID state change from None to {SubstIDStatus.NOT_CONFIRMED}");
            return true;
        }

        private bool FsmEnterCon(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstIDState"] = (int)SubstIDStatus.CONFIRMED;
            dicTmp["PrvSubstIDState"] = (int)CurrentSubstIDState;

            // FsmEnterCon serves two transitions: leaving NOT_CONFIRMED on a matching read raises
            // STS_ID_CONFIRMED_17, and leaving WAITING_FOR_HOST on ProceedWithSubstrate raises
            // STS_ID_CONFIRMED_20.
            if (CurrentSubstIDState == SubstIDStatus.NOT_CONFIRMED)
                _controller.NotifyEvent("STS_ID_CONFIRMED_17", dicTmp);
            if (CurrentSubstIDState == SubstIDStatus.WAITING_FOR_HOST)
                _controller.NotifyEvent("STS_ID_CONFIRMED_20", dicTmp);
            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} ID state change from {CurrentSubstIDState} to {SubstIDStatus.CONFIRMED}");
            return true;
        }

        private bool FsmEnterNC1(object[] param)
        {
            SerializableDictionary<string, object> dicTmp = new SerializableDictionary<string, object>();
            dicTmp["SubstID"] = Substrate.SubstrateID;
            dicTmp["SubstIDState"] = (int)SubstIDStatus.NOT_CONFIRMED;
            // There is no previous ID state at creation.
            dicTmp["PrvSubstIDState"] = (int)SubstIDStatus.NO_STATE;

            _controller.NotifyEvent("STS_ID_NOT_CONFIRMED", dicTmp);
            _controller.PostLog("E90", $"Substrate:{Substrate.SubstrateID} ID state change from None to {SubstIDStatus.NOT_CONFIRMED}");
            return true;
        }

        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = null;

            return false;
        }

        /// <summary>
        /// Returns false without posting when the current state has no transition for msg, e.g.
        /// CancelSubstrate while still NOT_CONFIRMED.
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
