/*
 * Tracks the E87-style carrier ID verification state of one carrier at its load port. Init
 * registers which message moves the machine from which state and which entry handler runs on the
 * way. Callers push messages through CheckToPostMessage, which drops any message that has no
 * transition from the current state. Each entry handler builds a report with carrier ID, port,
 * target state and carrier type, and picks a host event name from the state being left. It then
 * tells the controller through a log post and a state-change call. Removal, arrival or recreation
 * of the carrier sends the machine back to NO_State from any state without reporting.
 */
using System.Linq;
using FACore.Util;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.FAControl;

namespace FACore.E87FA
{
    /// <summary>
    /// Derives from Fsm.Entity; the fsm field it uses is assigned in the constructor, and Init
    /// overrides the base hook to register transitions.
    /// </summary>
    public class E87_CarrierIDStateMachine : Fsm.Entity, Fsm.IEntity
    {
        public string Name;
        FACarrier _carrier; 
        FAJobController _controller;
        /// <summary>
        /// Copied from the load port once, in the constructor, so later changes to the port's
        /// IsBypassCID are not seen. It only chooses between the _10/_7 and _11/_6 event names when
        /// leaving ID_NOT_READ.
        /// </summary>
        bool _isbyPassCarrierIDRead;

        /// <summary>
        /// Port number used in every report and log line; 0 when the carrier has no current load
        /// port.
        /// </summary>
        int _loadportId { get { return _carrier.CurrentLoadPort == null ? 0 : _carrier.CurrentLoadPort.PortId; } }
        /// <summary>
        /// Casts the raw int state back to the enum, which holds because every registered state
        /// comes from CarrierIDStatus.
        /// </summary>
        public CarrierIDStatus CarrierIDState { get { return (CarrierIDStatus)fsm.State; } }
        /// <summary>
        /// Edge trigger that gates the rejection log in CheckToPostMessage: CLK is set on each
        /// rejected message and RST on each accepted one.
        /// </summary>
        Util.R_TRIG _transitionTrig = new Util.R_TRIG();

        public E87_CarrierIDStateMachine(string name, FACarrier carrier, FAJobController controller)
        {
            Name = name;
            _carrier = carrier;
            _controller = controller;
            _isbyPassCarrierIDRead = _carrier.CurrentLoadPort.IsBypassCID;
            // Starts in NO_State; a name X gives a machine named XCarrierIDState, and 500 is
            // passed straight to the state machine.
            fsm = new Fsm.StateMachine<E87_CarrierIDStateMachine>(name + "CarrierIDState", (int)CarrierIDStatus.NO_State, 500);
        }

        protected override bool Init()
        {
            // NO_State gets FsmInit, which only returns true, as its entry action and has no exit
            // action.
            EnterExitTransition((int)CarrierIDStatus.NO_State, FsmInit, (int)Fsm.FSM_MSG.NONE, null);

            // A bind or carrier notification while nothing is known starts the normal read path in
            // ID_NOT_READ.
            Transition(CarrierIDStatus.NO_State, CarrierIDStateMsg.BindOrCarrierNorification, FsmEnterNotRead, CarrierIDStatus.ID_NOT_READ);

            /* Enter WaitingForHost(ReadButVerifyFail) */
            Transition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStatus.NO_State, CarrierIDStateMsg.CarrierIDReadButVerifyFail, FsmEnterWFH, CarrierIDStatus.ID_WAIT_FOR_HOST);

            // Before any read, a host proceed gives ID_VERIFICATION_OK and a host cancel gives
            // ID_VERIFICATION_FAIL.
            Transition(CarrierIDStatus.NO_State, CarrierIDStateMsg.ProceedWithCarrier, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);

            Transition(CarrierIDStatus.NO_State, CarrierIDStateMsg.CancelCarrier, FsmEnterIVF, CarrierIDStatus.ID_VERIFICATION_FAIL);

            // Three messages take ID_NOT_READ to verification OK: a host proceed, a read the
            // equipment verified, or no ID available while reading is bypassed.
            Transition(CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.ProceedWithCarrier, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);
            Transition(CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.CarrierIDReadAndEquipmentVerifyOK, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);
            Transition(CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.CarrierIDNotAvailableWithBypassReadID, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);

            // A failed read, or no ID while reading is not bypassed, hands the decision to the
            // host in ID_WAIT_FOR_HOST.
            Transition(CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.CarrierIDReadFail, FsmEnterWFH, CarrierIDStatus.ID_WAIT_FOR_HOST);
            Transition(CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.CarrierIDNotAvailableNotBypassReadID, FsmEnterWFH, CarrierIDStatus.ID_WAIT_FOR_HOST);

            // ID_WAIT_FOR_HOST is left only on the host's proceed or cancel; no transition goes
            // from ID_NOT_READ straight to verification fail.
            Transition(CarrierIDStatus.ID_WAIT_FOR_HOST, CarrierIDStateMsg.ProceedWithCarrier, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);
            Transition(CarrierIDStatus.ID_WAIT_FOR_HOST, CarrierIDStateMsg.CancelCarrier, FsmEnterIVF, CarrierIDStatus.ID_VERIFICATION_FAIL);

            // These hold in every state, so any carrier change resets the machine to NO_State.
            // They are also the only exits from the two verification end states, and FsmInit
            // reports nothing, so the host sees no event for the reset.
            AnyStateTransition(CarrierIDStateMsg.CarrierRemoved, FsmInit, CarrierIDStatus.NO_State);
            AnyStateTransition(CarrierIDStateMsg.CarrierArrived, FsmInit, CarrierIDStatus.NO_State);
            AnyStateTransition(CarrierIDStateMsg.CarrierRecreate, FsmInit, CarrierIDStatus.NO_State);
            Running = true;

            return true;
        }

        private bool FsmInit(params object[] args)
        {
            return true;
        }

        /// <summary>
        /// Entry handler for ID_NOT_READ, registered only from NO_State, so it raises CID_NtoINR
        /// without checking the source. Like the other handlers, it reads fsm.State as the state
        /// being left, which relies on it running before the machine switches.
        /// </summary>
        private bool FsmEnterNotRead(params object[] args)
        {
            SerializableDictionary<string, object> reportEvent = new SerializableDictionary<string, object>();
            reportEvent["CarrierID"] = _carrier.CarrierID;
            reportEvent["PortID"] = _loadportId;
            reportEvent["PortTransferState"] = (int)(CarrierIDStatus.ID_NOT_READ);
            reportEvent["CarrierType"] = _carrier.CarrierType;
            _controller.NotifyEvent("CID_NtoINR", reportEvent);
            // With port 2 and carrier C1 the log reads: LP2 CarrierID C1 State change from
            // NO_State to ID_NOT_READ.
            _controller.InformPostEvent("E87", string.Format("LP{0} CarrierID {1} State change from {2} to {3}.", _loadportId, _carrier.CarrierID, (CarrierIDStatus)fsm.State, CarrierIDStatus.ID_NOT_READ));
            _controller.InformCarrierIDStateChange(_loadportId, _carrier.CarrierID, _carrier.Usage, CarrierIDStatus.ID_NOT_READ);
            return true;
        }

        /// <summary>
        /// Entry handler for ID_WAIT_FOR_HOST, reached from NO_State or ID_NOT_READ. From
        /// ID_NOT_READ the event name follows the stored bypass flag, not the message that caused
        /// the move. So with the flag set, both CarrierIDReadFail and
        /// CarrierIDNotAvailableNotBypassReadID raise CID_INRtoWFH_10.
        /// </summary>
        private bool FsmEnterWFH(params object[] args)
        {
            SerializableDictionary<string, object> reportEvent = new SerializableDictionary<string, object>();
            reportEvent["CarrierID"] = _carrier.CarrierID;
            reportEvent["PortID"] = _loadportId;
            reportEvent["PortTransferState"] = (int)(CarrierIDStatus.ID_WAIT_FOR_HOST);
            reportEvent["CarrierType"] = _carrier.CarrierType;

            //from no
            if (fsm.State == (int)CarrierIDStatus.NO_State)
            {
                _controller.NotifyEvent("CID_NtoWFH", reportEvent);
            }

            //from not read
            if (fsm.State == (int)CarrierIDStatus.ID_NOT_READ)
            {
                if (_isbyPassCarrierIDRead)
                {
                    _controller.NotifyEvent("CID_INRtoWFH_10", reportEvent);
                }
                else
                    _controller.NotifyEvent("CID_INRtoWFH_7", reportEvent);
            }

            _controller.InformPostEvent("E87", string.Format("LP{0} CarrierID {1} change from {2} to {3}.", _loadportId, _carrier.CarrierID, (CarrierIDStatus)fsm.State, CarrierIDStatus.ID_WAIT_FOR_HOST));
            _controller.InformCarrierIDStateChange(_loadportId, _carrier.CarrierID, _carrier.Usage, CarrierIDStatus.ID_WAIT_FOR_HOST);
            return true;
        }

        /// <summary>
        /// Entry handler for ID_VERIFICATION_OK, reachable from NO_State, ID_NOT_READ and
        /// ID_WAIT_FOR_HOST, each with its own event name; from ID_NOT_READ the bypass flag picks
        /// _11 or _6.
        /// </summary>
        private bool FsmEnterIVO(params object[] args)
        {
            SerializableDictionary<string, object> reportEvent = new SerializableDictionary<string, object>();
            reportEvent["CarrierID"] = _carrier.CarrierID;
            reportEvent["PortID"] = _loadportId;
            reportEvent["PortTransferState"] = (int)(CarrierIDStatus.ID_VERIFICATION_OK);
            reportEvent["CarrierType"] = _carrier.CarrierType;

            //from no
            if (fsm.State == (int)CarrierIDStatus.NO_State)
            {
                _controller.NotifyEvent("CID_NtoIVO", reportEvent);
            }

            //from not read
            if (fsm.State == (int)CarrierIDStatus.ID_NOT_READ)
            {
                if (_isbyPassCarrierIDRead)
                {
                    _controller.NotifyEvent("CID_INRtoIVO_11", reportEvent);
                }
                else
                    _controller.NotifyEvent("CID_INRtoIVO_6", reportEvent);
            }

            //from wait for host
            if (fsm.State == (int)CarrierIDStatus.ID_WAIT_FOR_HOST)
            {
                _controller.NotifyEvent("CID_WFHtoIVO", reportEvent);
            }

            _controller.InformPostEvent("E87", string.Format("LP{0} CarrierID {1} State change from {2} to {3}.", _loadportId, _carrier.CarrierID, (CarrierIDStatus)fsm.State, CarrierIDStatus.ID_VERIFICATION_OK));
            _controller.InformCarrierIDStateChange(_loadportId, _carrier.CarrierID, _carrier.Usage, CarrierIDStatus.ID_VERIFICATION_OK);
            // Only this target passes the carrier ID on through InformSetCarrierID, after the
            // state change has been reported.
            _controller.InformSetCarrierID(_loadportId, _carrier.CarrierID);
            return true;
        }

        /// <summary>
        /// Entry handler for ID_VERIFICATION_FAIL; only NO_State and ID_WAIT_FOR_HOST lead here, so
        /// these two event names cover every registered path.
        /// </summary>
        private bool FsmEnterIVF(params object[] args)
        {
            SerializableDictionary<string, object> reportEvent = new SerializableDictionary<string, object>();
            reportEvent["CarrierID"] = _carrier.CarrierID;
            reportEvent["PortID"] = _loadportId;
            reportEvent["PortTransferState"] = (int)(CarrierIDStatus.ID_VERIFICATION_FAIL);
            reportEvent["CarrierType"] = _carrier.CarrierType;

            //from no
            if (fsm.State == (int)CarrierIDStatus.NO_State)
            {
                _controller.NotifyEvent("CID_NtoIVF", reportEvent);
            }

            //from wait for host
            if (fsm.State == (int)CarrierIDStatus.ID_WAIT_FOR_HOST)
            {
                _controller.NotifyEvent("CID_WFHtoIVF", reportEvent);
            }

            _controller.InformPostEvent("E87", string.Format("LP{0} CarrierID {1} State change from {2} to {3}.", _loadportId, _carrier.CarrierID, (CarrierIDStatus)fsm.State, CarrierIDStatus.ID_VERIFICATION_FAIL));
            _controller.InformCarrierIDStateChange(_loadportId, _carrier.CarrierID, _carrier.Usage, CarrierIDStatus.ID_VERIFICATION_FAIL);
            return true;
        }

        #region Interface
        /// <summary>
        /// Defers to the state machine's CheckExecuted for the given message.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        /// <summary>
        /// Performs no check: always returns true with an empty reason.
        /// </summary>
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return true;
        }

        /// <summary>
        /// Posts a message only if the current state has a registered transition for it, otherwise
        /// returns false and posts nothing. On rejection the log is written only when the trigger's
        /// Q reads true. Example: ProceedWithCarrier while in ID_VERIFICATION_OK has no transition
        /// and returns false.
        /// </summary>
        public bool CheckToPostMessage(int msg, params object[] args)
        {

            if (!fsm.FindTransition(fsm.State, msg))
            {
                _transitionTrig.CLK = true;
                if (_transitionTrig.Q)
                {
                    _controller.PostLog("E87", string.Format("LP{0} CarrierID {1} is in {2} state，can not do {3}", _loadportId, _carrier.CarrierID, (CarrierIDStatus)fsm.State, (CarrierIDStateMsg)msg));
                }
                return false;
            }
            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;
        }
        /// <summary>
        /// Typed overload with the same logic, casting the enum to int for the lookup and the post.
        /// </summary>
        public bool CheckToPostMessage(CarrierIDStateMsg msg, params object[] args)
        {
            if (!fsm.FindTransition(fsm.State, (int)msg))
            {
                _transitionTrig.CLK = true;
                if (_transitionTrig.Q)
                {
                    _controller.PostLog("E87", string.Format("LP{0} CarrierID {1} is in {2} state，can not do {3}", _loadportId, _carrier.CarrierID, (CarrierIDStatus)fsm.State, msg));
                }
                return false;
            }
            _transitionTrig.RST = true;

            fsm.PostMsg((int)msg, args);
            return true;
        }
        #endregion
    }
}
