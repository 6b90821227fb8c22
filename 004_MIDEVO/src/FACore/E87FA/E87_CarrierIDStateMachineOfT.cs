/*
 * Tracks the ID verification state of the carrier on one load port of type T. It does this with a
 * state machine that starts in NO_State and moves only on messages posted through
 * CheckToPostMessage, which posts a message only when the current state has a transition for it.
 * Entry handlers fill one dictionary of carrier ID, port, a transfer state value and carrier type,
 * then raise a notification event chosen by the state being left. Entering ID_VERIFICATION_OK also
 * asks the port to load. A timeout message in ID_NOT_READ polls the port for an installed carrier
 * ID.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using Torrozo.Core.Utilities;
using System;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Device.Unit;
using Torrozo.Core.RT.Event;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts;
using Torrozo.Core.RT.Fsm;

namespace FACore.E87FA
{
    /// <summary>
    /// T must be a reference type implementing ILoadPort, and it fixes the type of the load port
    /// wrapper held in _loadport.
    /// </summary>
    public class E87_CarrierIDStateMachine<T> : Entity where T : class, ILoadPort
    {
        public string Name;
        private CarrierOnLPObject<T> _loadport;
        /// <summary>
        /// Overwritten in the constructor from the load port's BypassCID and not changed
        /// afterwards.
        /// </summary>
        private bool _isbyPassCarrierIDRead = false;

        /// <summary>
        /// The numbers are explicit and are the ints callers pass to CheckToPostMessage and
        /// CheckAcked.
        /// </summary>
        public enum CarrierIDStateMsg : int
        {
            BindOrCarrierNorification = 0,

            CarrierIDReadButVerifyFail = 1,

            ProceedWithCarrier = 2,

            CancelCarrier = 3,

            EquipmentVerifyOK = 4,

            CarrierIDReadFail = 5,

            CarrierRemoved = 6,

            CarrierArrived = 7,

            CarrierRecreate = 8,
        }

        public enum CarrierIDStatus : int
        {
            /// <summary>
            /// The value 10 keeps the idle state outside the 0 to 3 range of the ID states, so the
            /// published int reads 10 before any carrier message.
            /// </summary>
            NO_State = 10,

            ID_NOT_READ = 0,

            ID_WAIT_FOR_HOST = 1,

            ID_VERIFICATION_OK = 2,

            ID_VERIFICATION_FAIL = 3,
        }

        /// <summary>
        /// Falls back to 0 when there is no load port, and is used only to build the data item
        /// names in Init.
        /// </summary>
        private int _loadportID { get { return _loadport == null ? 0 : _loadport.PortID; } }
        public CarrierIDStatus CarrierIDState
        {
            get { return (CarrierIDStatus)fsm.State; }
        }

        private R_TRIG _transitionTrig = new R_TRIG();
        public E87_CarrierIDStateMachine(string name, CarrierOnLPObject<T> lp)
        {
            Name = name;
            _loadport = lp;
            _isbyPassCarrierIDRead = _loadport.BypassCID;
            // The machine is created in NO_State, but no transition exists until Init registers
            // them.
            fsm = new StateMachine<E87_CarrierIDStateMachine<T>>(name + "CarrierIDState", (int)CarrierIDStatus.NO_State, 500);
        }

        protected override bool Init()
        {
            // Runs FsmInit on entry to NO_State; FsmInit only returns true.
            EnterExitTransition((int)CarrierIDStatus.NO_State, FsmInit);

            Transition<CarrierIDStatus, CarrierIDStateMsg>
                (CarrierIDStatus.NO_State, CarrierIDStateMsg.BindOrCarrierNorification, FsmEnterNotRead, CarrierIDStatus.ID_NOT_READ);

            // NO_State also accepts direct moves to waiting for host, verification OK and
            // verification fail, skipping ID_NOT_READ.
            Transition<CarrierIDStatus, CarrierIDStateMsg>
                (CarrierIDStatus.NO_State, CarrierIDStateMsg.CarrierIDReadButVerifyFail, FsmEnterWFH, CarrierIDStatus.ID_WAIT_FOR_HOST);

            Transition<CarrierIDStatus, CarrierIDStateMsg>
                (CarrierIDStatus.NO_State, CarrierIDStateMsg.ProceedWithCarrier, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);

            Transition<CarrierIDStatus, CarrierIDStateMsg>
                (CarrierIDStatus.NO_State, CarrierIDStateMsg.CancelCarrier, FsmEnterIVF, CarrierIDStatus.ID_VERIFICATION_FAIL);

            Transition<CarrierIDStatus, CarrierIDStateMsg>
                (CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.ProceedWithCarrier, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);

            Transition<CarrierIDStatus, CarrierIDStateMsg>
                (CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.EquipmentVerifyOK, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);

            Transition<CarrierIDStatus, CarrierIDStateMsg>
                (CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.CarrierIDReadFail, FsmEnterWFH, CarrierIDStatus.ID_WAIT_FOR_HOST);

            // Each TIMEOUT message seen in ID_NOT_READ runs FsmMonitorINR and keeps the state
            // unless that handler posts a further message.
            Transition<CarrierIDStatus, FSM_MSG>(CarrierIDStatus.ID_NOT_READ, FSM_MSG.TIMEOUT, FsmMonitorINR, CarrierIDStatus.ID_NOT_READ);

            Transition<CarrierIDStatus, CarrierIDStateMsg>
                (CarrierIDStatus.ID_WAIT_FOR_HOST, CarrierIDStateMsg.ProceedWithCarrier, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);

            Transition<CarrierIDStatus, CarrierIDStateMsg>
                (CarrierIDStatus.ID_WAIT_FOR_HOST, CarrierIDStateMsg.CancelCarrier, FsmEnterIVF, CarrierIDStatus.ID_VERIFICATION_FAIL);

            // These three messages return any state to NO_State, including NO_State itself.
            AnyStateTransition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStateMsg.CarrierRemoved, FsmInit, CarrierIDStatus.NO_State);
            AnyStateTransition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStateMsg.CarrierArrived, FsmInit, CarrierIDStatus.NO_State);
            AnyStateTransition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStateMsg.CarrierRecreate, FsmInit, CarrierIDStatus.NO_State);

            // Publishes the state for each port twice, as an int and as the enum name; for
            // example, LP2.CarrierIDStatus reads ID_NOT_READ.
            DATA.Subscribe(string.Format("LP{0}.intCarrierIDStatus", _loadportID), () => fsm.State);
            DATA.Subscribe(string.Format("LP{0}.CarrierIDStatus", _loadportID), () => ((CarrierIDStatus)fsm.State).ToString()); //for Recipe into DB

            Running = true;
            return true;
        }

        private bool FsmInit(params object[] args)
        {
            return true;
        }

        /// <summary>
        /// NO_State is the only state that leads here, so the event name needs no check of the old
        /// state.
        /// </summary>
        private bool FsmEnterNotRead(params object[] args)
        {
            SerializableDictionary<string, object> parameters = new SerializableDictionary<string, object>();
            parameters["CarrierID"] = _loadport.GetCarrierID();
            parameters["PortID"] = _loadport.PortID;
            parameters["PortTransferState"] = (int)LPTransferState.Out;
            parameters["CarrierType"] = _loadport.CarrierInfoType;
            EV.Notify("CID_NtoINR", parameters);
            return true;
        }

        private bool FsmEnterWFH(params object[] args)
        {
            SerializableDictionary<string, object> parameters = new SerializableDictionary<string, object>();
            parameters["CarrierID"] = _loadport.GetCarrierID();
            parameters["PortID"] = _loadport.PortID;
            parameters["PortTransferState"] = (int)LPTransferState.In;
            parameters["CarrierType"] = _loadport.CarrierInfoType;

            // NO_State and ID_NOT_READ are the two routes into ID_WAIT_FOR_HOST, so each entry
            // raises one of these events.
            if (fsm.State == (int)CarrierIDStatus.NO_State)
                EV.Notify("CID_NtoWFH", parameters);
            if (fsm.State == (int)CarrierIDStatus.ID_NOT_READ)
            {
                // On the ID_NOT_READ route, the bypass flag selects between two event names. With
                // the flag set, this is the route FsmMonitorINR takes when no carrier ID is
                // installed.
                if (_isbyPassCarrierIDRead)
                    EV.Notify("CID_INRtoWFH_10", parameters);
                else
                    EV.Notify("CID_INRtoWFH_7", parameters);
            }
            return true;
        }


        private bool FsmEnterIVO(params object[] args)
        {
            SerializableDictionary<string, object> parameters = new SerializableDictionary<string, object>();
            parameters["CarrierID"] = _loadport.GetCarrierID();
            parameters["PortID"] = _loadport.PortID;
            parameters["PortTransferState"] = (int)LPTransferState.TR;
            parameters["CarrierType"] = _loadport.CarrierInfoType;
            // There is one check for each state with a transition into ID_VERIFICATION_OK:
            // NO_State, ID_NOT_READ and ID_WAIT_FOR_HOST.
            if (fsm.State == (int)CarrierIDStatus.NO_State)
                EV.Notify("CID_NtoIVO", parameters);

            if (fsm.State == (int)CarrierIDStatus.ID_NOT_READ)
            {
                if (_isbyPassCarrierIDRead)
                    EV.Notify("CID_INRtoIVO_11", parameters);
                else
                    EV.Notify("CID_INRtoIVO_6", parameters);
            }

            if (fsm.State == (int)CarrierIDStatus.ID_WAIT_FOR_HOST)
                EV.Notify("CID_WFHtoIVO", parameters);

            string errmsg;
            // A load is requested on every entry to ID_VERIFICATION_OK. Its error text is not
            // used, and the handler returns true regardless.
            _loadport.Load(out errmsg);

            return true;
        }

        private bool FsmEnterIVF(params object[] args)
        {
            SerializableDictionary<string, object> parameters = new SerializableDictionary<string, object>();
            parameters["CarrierID"] = _loadport.GetCarrierID();
            parameters["PortID"] = _loadport.PortID;
            parameters["PortTransferState"] = (int)LPTransferState.RTL;
            parameters["CarrierType"] = _loadport.CarrierInfoType;
            // Only NO_State and ID_WAIT_FOR_HOST lead here, so these two checks cover every entry.
            if (fsm.State == (int)CarrierIDStatus.NO_State)
                EV.Notify("CID_NtoIVF", parameters);

            if (fsm.State == (int)CarrierIDStatus.ID_WAIT_FOR_HOST)
                EV.Notify("CID_WFHtoIVF", parameters);

            return true;
        }


        /// <summary>
        /// Does nothing while the port reports a carrier ID installed. Otherwise the bypass flag
        /// picks the message. Set, it posts CarrierIDReadFail, leading to ID_WAIT_FOR_HOST. Clear,
        /// it posts ProceedWithCarrier, leading to ID_VERIFICATION_OK and a load request.
        /// </summary>
        private bool FsmMonitorINR(params object[] args)
        {
            if (!_loadport.IsCarrierIDInstalled())
                if (_isbyPassCarrierIDRead)
                    CheckToPostMessage((int)CarrierIDStateMsg.CarrierIDReadFail);
                else
                    CheckToPostMessage((int)CarrierIDStateMsg.ProceedWithCarrier);
            return true;
        }

        /// <summary>
        /// Hands the given message number to the state machine's CheckExecuted.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        /// <summary>
        /// Returns false and posts nothing when the current state has no transition for msg, for
        /// example CancelCarrier while in ID_NOT_READ. Otherwise it posts msg with its args and
        /// returns true.
        /// </summary>
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;
        }

    }
}
