using MIDEVO.Framework.FA.Core;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.FAControl;
using FACore.Fsm;
using FACore.Util;

namespace FACore.E87FA
{
    /// <summary>
    /// The Access Mode State Machine
    /// </summary>
    public class E87_AccessModeStateMachine : Entity, IEntity
    {
        /// <summary>
        /// The port whose id goes into every event this machine reports.
        /// </summary>
        private FaLoadPort _loadport;
        private FAJobController _controller;
        private int _loadportID { get { return _loadport.PortId; } }
        /// <summary>
        /// Get carrier Level Access Mode
        /// </summary>
        public AccessMode LPaccessmode { get { return (AccessMode)fsm.State; } }

        /// <summary>
        /// Entity name
        /// </summary>
        public string Name;

        private R_TRIG _transitionTrig = new R_TRIG();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="lp">Load port</param>
        public E87_AccessModeStateMachine(string name, FaLoadPort lp, FAJobController controller)
        {
            _loadport = lp;
            _controller = controller;
            Name = name;
            // Starts in No_state; the last argument is passed through to the state machine as
            // given.
            fsm = new StateMachine<E87_AccessModeStateMachine>(name + "AccessMode", (int)AccessMode.No_state, 500);
        }

        /// <summary>
        /// Initialization
        /// </summary>
        /// <returns></returns>
        protected override bool Init()
        {
            
            // No entry handler is set up for No_state.
            EnterExitTransition((int)AccessMode.No_state, null, (int)FSM_MSG.EXIT, null);
            // A timer tick while still in No_state runs FsmInit, which picks the first mode once;
            // the target state stays No_state until a mode message arrives.
            Transition(AccessMode.No_state, FSM_MSG.TIMER, FsmInit, AccessMode.No_state);
            // Either mode message is accepted from any state, so a request for the current mode
            // runs the entry handler again.
            AnyStateTransition(AccessModeMsg.GoManual, FsmEnterManual, AccessMode.Manual);
            AnyStateTransition(AccessModeMsg.GoAuto, FsmEnterAuto, AccessMode.Auto);

            Running = true;
            return true;
        }

        private bool FsmInit(object[] objects)
        {
            // Posts GoAuto for a port whose default is automatic, otherwise GoManual.
            if (_loadport.IsDefaultAccessAuto)
            {
                CheckToPostMessage((int)AccessModeMsg.GoAuto);
            }
            else
                CheckToPostMessage((int)AccessModeMsg.GoManual);
                return true;
        }

        private bool FsmEnterManual(object[] objects)
        {
            SerializableDictionary<string, object> _para = new SerializableDictionary<string, object>();
            _para["PortID"] = _loadportID;
            // 1 reports Manual to the host; the Auto entry uses 2.
            _para["AccessMode"] = (int)AccessMode.Manual;
            // fsm.State still holds the state being left here, so the event name records where the
            // change came from.
            if ((AccessMode)fsm.State == AccessMode.No_state)
            {
                _controller.NotifyEvent("AM_NtoM", _para);
                _controller.InformPostEvent("E87", string.Format("LP{0} access mode change from {1} to Manual.", _loadport.PortId, (AccessMode)fsm.State));
            }
            if ((AccessMode)fsm.State == AccessMode.Auto)
            {
                _controller.NotifyEvent("AM_AtoM", _para);
                _controller.InformPostEvent("E87", string.Format("LP{0} access mode change from {1} to Manual.", _loadport.PortId, (AccessMode)fsm.State));
            }
            // Sent on every entry, including Manual to Manual, where no host event is raised.
            _controller.InformAccessModeChanged(_loadport.PortId, false);
            return true;
        }
        private bool FsmEnterAuto(object[] objects)
        {
            SerializableDictionary<string, object> _para = new SerializableDictionary<string, object>();
            _para["PortID"] = _loadportID;
            _para["AccessMode"] = (int)AccessMode.Auto;
            if ((AccessMode)fsm.State == AccessMode.No_state)
            {
                _controller.NotifyEvent("AM_NtoA", _para);
                _controller.InformPostEvent("E87", string.Format("LP{0} access mode change from {1} to Auto.", _loadport.PortId, (AccessMode)fsm.State));
            }
            if ((AccessMode)fsm.State == AccessMode.Manual)
            {
                _controller.NotifyEvent("AM_MtoA", _para);
                _controller.InformPostEvent("E87", string.Format("LP{0} access mode change from {1} to Auto.", _loadport.PortId, (AccessMode)fsm.State));
            }
            // true stands for Auto; the Manual entry passes false.
            _controller.InformAccessModeChanged(_loadport.PortId, true);
            return true;
        }

        /// <summary>
        /// Additional check outside the state machine before the state machine accepts messages
        /// </summary>
        /// <param name="msg">Check the current state for the acceptance of the message</param>
        /// <param name="reason">Reason</param>
        /// <param name="args">No</param>
        /// <returns></returns>
        public bool Check(int msg, out string reason, params object[] args)
        {
            // Gives no reason and always returns false.
            reason = null;
            return false;
        }

        /// <summary>
        /// Check the message and then send if the message can be accepted
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="args">Message arguments</param>
        /// <returns>True if success</returns>
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            bool result = false;

            // Only posts a message that has a transition from the current state; any other message
            // is dropped and false is returned.
            if (fsm.FindTransition(fsm.State, msg))
            {
                _transitionTrig.RST = true;
                fsm.PostMsg(msg, args);
                result = true;
            }

            return result;
        }
    }
}
