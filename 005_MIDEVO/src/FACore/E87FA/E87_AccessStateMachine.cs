using System;
using MIDEVO.Framework.FA.Core;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.FAControl;
using FACore.Fsm;
using FACore.Util;

namespace FACore.E87FA
{
    /// <summary>
    /// The Carrier Level Access Mode State Machine
    /// </summary>
    public class E87_AccessStateMachine : Entity, IEntity
    {
        /// <summary>
        /// Entity name
        /// </summary>
        public string Name;

        private FACarrier _carrier;
        private FAJobController _controller;

        /// <summary>
        /// A carrier not placed on a port reports port id 0 in every event.
        /// </summary>
        private int _loadportID { get { return (_carrier.CurrentLoadPort != null) ? _carrier.CurrentLoadPort.PortId : 0; } }
        /// <summary>
        /// Get Carrier Access State
        /// </summary>
        public AccessStatus CarrierAccessState { get { return (AccessStatus)fsm.State; } }

        /// <summary>
        /// Failure reason
        /// </summary>
        public string reason { get; set; } = "";

        /// <summary>
        /// Reset before each accepted post.
        /// </summary>
        private R_TRIG _transitionTrig = new R_TRIG();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="carrier">Carrier context from which the state machine is called for</param>
        public E87_AccessStateMachine(string name, FACarrier carrier, FAJobController controller)
        {
            Name = name;
            _carrier = carrier;
            _controller = controller;
            fsm = new StateMachine<E87_AccessStateMachine>(name + "AccessState", (int)AccessStatus.NOT_ACCESSED, 500);
        }

        /// <summary>
        /// Initialization
        /// </summary>
        /// <returns></returns>
        protected override bool Init()
        {
            // Entry into NOT_ACCESSED raises CA_toNA.
            EnterExitTransition((int)AccessStatus.NOT_ACCESSED, FsmInit, (int)FSM_MSG.EXIT, null);

            
            // State = NotAccessed
            Transition(AccessStatus.NOT_ACCESSED, CarrierAccessingMsg.StartAccessing, FsmEnterIA, AccessStatus.IN_ACCESS);

            // State = InAccess
            Transition(AccessStatus.IN_ACCESS, CarrierAccessingMsg.CarrierComplete, FsmEnterCC, AccessStatus.CARRIER_COMPLETE);
            // Both end states can only be reached from IN_ACCESS.
            Transition(AccessStatus.IN_ACCESS, CarrierAccessingMsg.CarrierStopped, FsmEnterCS, AccessStatus.CARRIER_STOPPED);

            Running = true;

            return true;
        }

        /// <summary>
        /// Entry of the NotAccessed state
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool FsmInit(object[] args)
        {
            // The payload carries the carrier id, the port id and the new status as an integer.
            SerializableDictionary<string, object> _para = new SerializableDictionary<string, object>();
            _para["CarrierID"] = _carrier.CarrierID;
            _para["PortID"] = _loadportID;
            _para["CarrierAccessingStatus"] = (int)AccessStatus.NOT_ACCESSED;
            _controller.NotifyEvent("CA_toNA", _para);
            return true;
        }

        /// <summary>
        /// Start of Carrier Accessing
        /// </summary>
        /// <param name="args">N/A</param>
        /// <returns></returns>
        private bool FsmEnterIA(object[] args)
        {
            SerializableDictionary<string, object> _para = new SerializableDictionary<string, object>();
            _para["CarrierID"] = _carrier.CarrierID;
            _para["PortID"] = _loadportID;
            _para["CarrierAccessingStatus"] = (int)AccessStatus.IN_ACCESS;
            // fsm.State is still the state being left, so the host event and log are only raised
            // for a change out of NOT_ACCESSED.
            if ((AccessStatus)fsm.State == AccessStatus.NOT_ACCESSED)
            {
                _controller.NotifyEvent("CA_NAtoIA", _para);
                _controller.InformPostEvent("E87", string.Format("LP{0} carrier {1} access state change from {2} to {3}.", _loadportID, _carrier.CarrierID, AccessStatus.NOT_ACCESSED,
                    AccessStatus.IN_ACCESS));
            }
            // The controller is told of the new state even when no host event was raised.
            _controller.InformCarrierAccessStateChange(_loadportID, _carrier.CarrierID, AccessStatus.IN_ACCESS);
            return true;
        }

        /// <summary>
        /// End of Carrier - Complate Run
        /// </summary>
        /// <param name="args">N/A</param>
        /// <returns></returns>
        private bool FsmEnterCC(object[] args)
        {
            SerializableDictionary<string, object> _para = new SerializableDictionary<string, object>();
            _para["CarrierID"] = _carrier.CarrierID;
            _para["PortID"] = _loadportID;
            _para["CarrierAccessingStatus"] = (int)AccessStatus.CARRIER_COMPLETE;
            // Host event only for the change out of IN_ACCESS, which is the only source the
            // transition table allows.
            if ((AccessStatus)fsm.State == AccessStatus.IN_ACCESS)
            {
                _controller.NotifyEvent("CA_IAtoCC", _para);
                _controller.InformPostEvent("E87", string.Format("LP{0} carrier {1} access state change from {2} to {3}.", _loadportID, _carrier.CarrierID, AccessStatus.IN_ACCESS,
                    AccessStatus.CARRIER_COMPLETE));
            }
            // Status is reported to the controller after the host event.
            _controller.InformCarrierAccessStateChange(_loadportID, _carrier.CarrierID, AccessStatus.CARRIER_COMPLETE);
            return true;
        }

        /// <summary>
        /// End of Carrier - Aborted Run
        /// </summary>
        /// <param name="args">N/A</param>
        /// <returns></returns>
        private bool FsmEnterCS(object[] args)
        {
            SerializableDictionary<string, object> _para = new SerializableDictionary<string, object>();
            _para["CarrierID"] = _carrier.CarrierID;
            _para["PortID"] = _loadportID;
            _para["CarrierAccessingStatus"] = (int)AccessStatus.CARRIER_STOPPED;
            // Same rule as complete: the host event fires only when leaving IN_ACCESS.
            if ((AccessStatus)fsm.State == AccessStatus.IN_ACCESS)
            {
                _controller.NotifyEvent("CA_IAtoCS", _para);
                _controller.InformPostEvent("E87", string.Format("LP{0} carrier {1} access state change from {2} to {3}.", _loadportID, _carrier.CarrierID, AccessStatus.IN_ACCESS,
                    AccessStatus.CARRIER_STOPPED));
            }
            _controller.InformCarrierAccessStateChange(_loadportID, _carrier.CarrierID, AccessStatus.CARRIER_STOPPED);
            return true;
        }

        /// <summary>
        /// Default State
        /// </summary>
        /// <param name="args">N/A</param>
        /// <returns></returns>
        private bool FsmEnterNS(object[] args)
        {
            // No transition in Init uses this handler.
            SerializableDictionary<string, object> _para = new SerializableDictionary<string, object>();
            _para["CarrierID"] = _carrier.CarrierID;
            _para["PortID"] = _loadportID;
            _para["CarrierAccessingStatus"] = (int)AccessStatus.NOT_ACCESSED;
            _controller.InformPostEvent("E87", string.Format("LP{0} carrier {1} access state change from {2} to {3}.", _loadportID, _carrier.CarrierID, AccessStatus.NOT_ACCESSED,
                    AccessStatus.IN_ACCESS));
            _controller.InformCarrierAccessStateChange(_loadportID, _carrier.CarrierID, AccessStatus.NO_STATE);
            return true;
        }

        /// <summary>
        /// Check the flag of internal steps -- no need for this fsm
        /// </summary>
        /// <param name="msg">The flag of internal steps</param>
        /// <returns>=True - OK
        /// False - the step has not been acknowledged </returns>
        public bool CheckAcked(int msg)
        {
            // Delegates to the state machine's executed-message check for the given message.
            return fsm.CheckExecuted(msg);
        }

        /// <summary>
        /// Additional checking -- n/a
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="reason">Reason</param>
        /// <param name="args">Message arguments</param>
        /// <returns></returns>
        public bool Check(int msg, out string reason, params object[] args)
        {
            // Gives an empty reason and always returns false.
            reason = "";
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

            // A message with no transition from the current state is neither posted nor queued;
            // the caller sees false.
            if (fsm.FindTransition(fsm.State, msg))
            {
                _transitionTrig.RST = true;
                fsm.PostMsg(msg, args);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Check the message and then send if the message can be accepted
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="args">Message arguments</param>
        /// <returns>True if success</returns>
        public bool CheckToPostMessage(CarrierAccessingMsg msg, params object[] args)
        {
            bool result = false;

            // Same check as the integer overload, with the enum value cast to its integer form.
            if (fsm.FindTransition(fsm.State, (int)msg))
            {
                _transitionTrig.RST = true;
                fsm.PostMsg((int)msg, args);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Enumeration indicationg the state of carrier level access state machine
        /// </summary>
        public enum CarrierAccessingMsg
        {
            /// <summary>
            /// All carrier substrate processing has been completed normally
            /// </summary>
            StartAccessing,

            /// <summary>
            /// Substrates are no longer being processed
            /// </summary>
            CarrierComplete,

            /// <summary>
            /// The Object Mapper have stopped processing substrates in the Carrier before the Carrier processing completed
            /// </summary>
            CarrierStopped,
        }
    }
}
