/*
 * Tracks whether the carrier on one load port has had its ID read and accepted. It does this with
 * a state machine that starts in NO_State and moves only on messages posted through
 * CheckToPostMessage. A message is posted only when the current state has a transition for it, so
 * a message that does not fit the current state is dropped with a false return. Each entry handler
 * builds one dictionary of carrier ID, port, new state and carrier type, raises a notification
 * event chosen by the state being left, and writes an info log. Entering ID_VERIFICATION_OK also
 * asks the load port to load.
 */
using Torrozo.Common.Util;
using Torrozo.Core.Common;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Fsm;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;

using Torrozo.Core.RT.Log;

using static FACore.E87FA.E87_AccessStateMachine;
using static FACore.E87FA.E87_AccessModeStataMachine;


namespace FACore.E87FA
{
    public class E87_CarrierIDStateMachine : Entity, IEntity
    {
        #region Constructor

        public string Name;
        private CarrierOnLPObject _loadport;
        /// <summary>
        /// Copied once from the load port in the constructor, so later changes to BypassCID on the
        /// port are not seen by this machine.
        /// </summary>
        private bool _isbyPassCarrierIDRead;
        /// <summary>
        /// Port number used in the published data item names; it falls back to 0 when no load port
        /// object is held.
        /// </summary>
        private int _loadportID { get { return _loadport == null ? 0 : _loadport.PortID; } }

        #endregion
        
        #region Public API

        public CarrierIDStatus CarrierIDState
        {
            get { return (CarrierIDStatus)fsm.State; }
        }
        public enum CarrierIDStatus
        {
            /// <summary>
            /// Set to 10 so the idle state stays apart from the four ID states, which take 0 to 3
            /// in declaration order. The int data item therefore reads 10 until a carrier message
            /// arrives.
            /// </summary>
            NO_State = 10,
            ID_NOT_READ = 0,
            ID_WAIT_FOR_HOST,
            ID_VERIFICATION_OK,
            ID_VERIFICATION_FAIL
        }

        public E87_CarrierIDStateMachine(string name, CarrierOnLPObject lp)
        {
            Name = name;
            _loadport = lp;
            _isbyPassCarrierIDRead = _loadport.BypassCID;
            // The machine is created in NO_State, but it has no transitions until Init registers
            // them.
            fsm = new StateMachine<E87_CarrierIDStateMachine>(name + "CarrierIDState", (int)CarrierIDStatus.NO_State, 500);
        }
        #endregion
        #region State and Msg

        /// <summary>
        /// Message numbers follow declaration order, 0 to 8 as the trailing comments show. These
        /// are the ints callers pass to CheckToPostMessage and CheckAcked.
        /// </summary>
        public enum CarrierIDStateMsg
        {
            BindOrCarrierNorification, //0
            CarrierIDReadButVerifyFail, //1
            ProceedWithCarrier, //2
            CancelCarrier, //3
            EquipmentVerifyOK, //4
            CarrierIDReadFail,  //5
            CarrierRemoved, //6
            CarrierArrived,//7
            CarrierRecreate,//8
        }

        protected override bool Init()
        {
            #region define major work functions
            EnterExitTransition((int)CarrierIDStatus.NO_State, new FsmFunc(FsmInit), (int)FSM_MSG.ANY_MESSAGE, null);

            //NO_STATE
            Transition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStatus.NO_State, CarrierIDStateMsg.BindOrCarrierNorification, FsmEnterNotRead, CarrierIDStatus.ID_NOT_READ);
            // From NO_State a message can jump straight to waiting for host, verification OK or
            // verification fail, without passing through ID_NOT_READ.
            Transition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStatus.NO_State, CarrierIDStateMsg.CarrierIDReadButVerifyFail, FsmEnterWFH, CarrierIDStatus.ID_WAIT_FOR_HOST);
            Transition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStatus.NO_State, CarrierIDStateMsg.ProceedWithCarrier, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);
            Transition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStatus.NO_State, CarrierIDStateMsg.CancelCarrier, FsmEnterIVF, CarrierIDStatus.ID_VERIFICATION_FAIL);

            //NOT_READ
            Transition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.ProceedWithCarrier, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);
            Transition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.EquipmentVerifyOK, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);
            Transition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStatus.ID_NOT_READ, CarrierIDStateMsg.CarrierIDReadFail, FsmEnterWFH, CarrierIDStatus.ID_WAIT_FOR_HOST);
            // While the machine is in ID_NOT_READ, each timer message runs FsmMonitorINR and keeps
            // the state unless that handler posts a further message.
            Transition<CarrierIDStatus, FSM_MSG>(CarrierIDStatus.ID_NOT_READ, FSM_MSG.TIMER, FsmMonitorINR, CarrierIDStatus.ID_NOT_READ);

            //WAIT_FOR_HOST
            Transition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStatus.ID_WAIT_FOR_HOST, CarrierIDStateMsg.ProceedWithCarrier, FsmEnterIVO, CarrierIDStatus.ID_VERIFICATION_OK);
            Transition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStatus.ID_WAIT_FOR_HOST, CarrierIDStateMsg.CancelCarrier, FsmEnterIVF, CarrierIDStatus.ID_VERIFICATION_FAIL);

            //Any state to NO_STATE
            AnyStateTransition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStateMsg.CarrierRemoved, FsmInit, CarrierIDStatus.NO_State);
            // These three messages are accepted in every state and only reset to NO_State; FsmInit
            // raises no event and logs nothing.
            AnyStateTransition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStateMsg.CarrierArrived, FsmInit, CarrierIDStatus.NO_State);
            AnyStateTransition<CarrierIDStatus, CarrierIDStateMsg>(CarrierIDStateMsg.CarrierRecreate, FsmInit, CarrierIDStatus.NO_State);


            // Publishes the state under the port number twice, once as its int value and once as
            // the enum name. For example, LP1.CarrierIDStatus reads ID_WAIT_FOR_HOST while port 1
            // waits for the host.
            DATA.Subscribe(string.Format("LP{0}.intCarrierIDStatus", _loadportID), () => (int)fsm.State);
            DATA.Subscribe(string.Format("LP{0}.CarrierIDStatus", _loadportID), () => ((CarrierIDStatus)fsm.State).ToString());

            this.Running = true;
            #endregion

            #region define state transfer

            #endregion

            return true;
        }
        
        private bool FsmInit(object[] args)
        {
            return true;          
        }
        /// <summary>
        /// NO_State is the only state that leads to ID_NOT_READ, so a single event name is raised
        /// without checking the old state.
        /// </summary>
        private bool FsmEnterNotRead(object[] args)
        {
            SerializableDictionary<string, object> d = new SerializableDictionary<string, object>();

            d["CarrierID"] = _loadport.GetCarrierID();
            d["PortID"] = _loadport.PortID;
            d["PortTransferState"] = (int)CarrierIDStatus.ID_NOT_READ;
            d["CarrierType"] = _loadport.CarrierInfoType;

            EV.Notify("CID_NtoINR", d);
            EV.PostInfoLog("FA", string.Format("{0} CarrierID State change from {1} to {2}.", Name, (CarrierIDStatus)fsm.State, CarrierIDStatus.ID_NOT_READ));

            return true;
        }

        private bool FsmEnterWFH(object[] args)
        {
            SerializableDictionary<string, object> d = new SerializableDictionary<string, object>();

            d["CarrierID"] = _loadport.GetCarrierID();
            d["PortID"] = _loadport.PortID;
            d["PortTransferState"] = (int)CarrierIDStatus.ID_WAIT_FOR_HOST;
            d["CarrierType"] = _loadport.CarrierInfoType;

            // The event depends on where the machine came from: NO_State or ID_NOT_READ, the two
            // states with a transition into ID_WAIT_FOR_HOST.
            if (fsm.State == (int)(CarrierIDStatus.NO_State))
                EV.Notify("CID_NtoWFH", d);
            if (fsm.State == (int)(CarrierIDStatus.ID_NOT_READ))
            {
                // On the ID_NOT_READ route, the bypass flag picks between two event names. With
                // the flag set, this is the route FsmMonitorINR takes when no carrier ID is
                // installed.
                if (_isbyPassCarrierIDRead)
                    EV.Notify("CID_INRtoWFH#10", d);
                else
                    EV.Notify("CID_INRtoWFH#7", d);
            }
            EV.PostInfoLog("FA", string.Format("{0} CarrierID State change from {1} to {2}.", Name, (CarrierIDStatus)fsm.State, CarrierIDStatus.ID_WAIT_FOR_HOST));

            return true;

        }

        private bool FsmEnterIVO(object[] args)
        {
            SerializableDictionary<string, object> d = new SerializableDictionary<string, object>();

            d["CarrierID"] = _loadport.GetCarrierID();
            d["PortID"] = _loadport.PortID;
            d["PortTransferState"] = (int)CarrierIDStatus.ID_VERIFICATION_OK;
            d["CarrierType"] = _loadport.CarrierInfoType;

            // There is one check for each of the three states with a transition into
            // ID_VERIFICATION_OK, so each entry raises exactly one event.
            if (fsm.State == (int)(CarrierIDStatus.NO_State))
                EV.Notify("CID_NtoIVO", d);
            if (fsm.State == (int)(CarrierIDStatus.ID_NOT_READ))
            {
                if (_isbyPassCarrierIDRead)
                    EV.Notify("CID_INRtoIVO#11", d);
                else
                    EV.Notify("CID_INRtoIVO#6", d);
            }
            if (fsm.State == (int)(CarrierIDStatus.ID_WAIT_FOR_HOST))
                EV.Notify("CID_WFHtoIVO", d);
            string reason;
            // Loading is requested as soon as the ID is accepted. The reason text is not used
            // further, and the handler returns true whatever Load reports.
            _loadport.Load(out reason);
            EV.PostInfoLog("FA", string.Format("{0} CarrierID State change from {1} to {2}.", Name, (CarrierIDStatus)fsm.State, CarrierIDStatus.ID_VERIFICATION_OK));

            return true;

        }

        private bool FsmEnterIVF(object[] args)
        {
            SerializableDictionary<string, object> d = new SerializableDictionary<string, object>();

            d["CarrierID"] = _loadport.GetCarrierID();
            d["PortID"] = _loadport.PortID;
            d["PortTransferState"] = (int)CarrierIDStatus.ID_VERIFICATION_FAIL;
            d["CarrierType"] = _loadport.CarrierInfoType;
      
            // Only NO_State and ID_WAIT_FOR_HOST lead to ID_VERIFICATION_FAIL, so these two checks
            // cover every entry.
            if (fsm.State == (int)(CarrierIDStatus.NO_State))
                EV.Notify("CID_NtoIVF", d);
            if (fsm.State == (int)(CarrierIDStatus.ID_WAIT_FOR_HOST))
                EV.Notify("CID_WFHtoIVF", d);
            EV.PostInfoLog("FA", string.Format("{0} CarrierID State change from {1} to {2}.", Name, (CarrierIDStatus)fsm.State, CarrierIDStatus.ID_VERIFICATION_FAIL));

            return true;
            
        }

        /// <summary>
        /// Runs on each timer message in ID_NOT_READ and does nothing while the port reports a
        /// carrier ID installed. Once it does not, the bypass flag picks the next step. Set, it
        /// posts CarrierIDReadFail, leading to ID_WAIT_FOR_HOST. Clear, it posts
        /// ProceedWithCarrier, leading to ID_VERIFICATION_OK and a load request.
        /// </summary>
        private bool FsmMonitorINR(object[] args)
        {
            if (!_loadport.IsCarrierIDInstalled())
            {
                if (_isbyPassCarrierIDRead)
                    CheckToPostMessage((int)CarrierIDStateMsg.CarrierIDReadFail);
                else
                    CheckToPostMessage((int)CarrierIDStateMsg.ProceedWithCarrier);
            }
            return true;
        }

        /// <summary>
        /// Hands the given message number straight to the state machine's CheckExecuted.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        public bool CheckToPostMessage(int msg, params object[] args)
        {
 
            // Rejects a message the current state has no transition for. For example,
            // CancelCarrier while in ID_NOT_READ returns false and nothing is posted.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            _transitionTrig.RST = true;

            fsm.PostMsg(msg, args);
            return true;
        }
        
        #endregion
        #region Fields

        R_TRIG _transitionTrig = new R_TRIG();

        #endregion
    }
}
