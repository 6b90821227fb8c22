/*
 * Tracks a carrier's access state on a load port. The normal path is NOT_ACCESSED, then IN_ACCESS,
 * then CARRIER_COMPLETE or CARRIER_STOPPED, and removal leads to NO_STATE. Callers drive the
 * machine through CheckToPostMessage, which posts only messages that the current state has a
 * transition for. Each entry handler builds a payload from the load port's carrier ID and port
 * number, then reports the change through EV.Notify and an info log. CarrierRemoved and
 * CarrierArrived are accepted from any state. The state is published under LP{port} keys as a
 * number and as text.
 */
using System;
using System.Linq;
using Torrozo.Common.Util;
using Torrozo.Core.Common;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Fsm;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;

using Torrozo.Core.RT.Log;

namespace FACore.E87FA
{
    public class E87_AccessStateMachine : Entity, IEntity
    {
        #region Constructor

        public string Name;
        private CarrierOnLPObject _loadport;
        /// <summary>
        /// Falls back to 0 when no load-port object was given, so the published keys become LP0.*.
        /// </summary>
        private int _loadportID { get { return _loadport == null ? 0 : _loadport.PortID; } }
        #endregion
        
        #region Public API

        public CarrierAccessingStatus CarrierAccessState
        {
            get { return (CarrierAccessingStatus)fsm.State; }
        }
        /// <summary>
        /// NO_STATE is 10, which keeps it apart from the implicit values 0 to 3. The published
        /// intAccessStatus shows these numbers, for example 3 for CARRIER_STOPPED and 10 after
        /// removal.
        /// </summary>
        public enum CarrierAccessingStatus
        {
            NO_STATE = 10,
            NOT_ACCESSED = 0,
            IN_ACCESS,
            CARRIER_COMPLETE,
            CARRIER_STOPPED
        }

        public E87_AccessStateMachine(string name, CarrierOnLPObject lp)
        {
            Name = name;
            _loadport = lp;
            // The machine starts in NOT_ACCESSED, not NO_STATE, so StartAccessing is valid once
            // Init has run.
            fsm = new StateMachine<E87_AccessStateMachine>(name +"AccessState", (int)CarrierAccessingStatus.NOT_ACCESSED, 500);
        }
        #endregion

        #region State and Msg

        public enum CarrierAccessingMsg
        {
            StartAccessing,
            CarrierComplete,
            CarrierStopped,
            CarrierRemoved,
            CarrierArrived
        }

        protected override bool Init()
        {
            #region define major work functions
            // Attaches FsmInit to NOT_ACCESSED with FSM_MSG.ANY_MESSAGE. FsmInit only returns
            // true.
            EnterExitTransition((int)CarrierAccessingStatus.NOT_ACCESSED, new FsmFunc(FsmInit), (int)FSM_MSG.ANY_MESSAGE, null);

            //NOT_ACCESSED
            Transition<CarrierAccessingStatus, CarrierAccessingMsg>(CarrierAccessingStatus.NOT_ACCESSED, CarrierAccessingMsg.StartAccessing, FsmEnterIA, CarrierAccessingStatus.IN_ACCESS);

            //IN_ACCESS
            Transition<CarrierAccessingStatus, CarrierAccessingMsg>(CarrierAccessingStatus.IN_ACCESS, CarrierAccessingMsg.CarrierComplete, FsmEnterCC, CarrierAccessingStatus.CARRIER_COMPLETE);
            // CARRIER_COMPLETE and CARRIER_STOPPED have no transitions of their own. Only the
            // any-state CarrierRemoved or CarrierArrived messages move the machine out of them.
            Transition<CarrierAccessingStatus, CarrierAccessingMsg>(CarrierAccessingStatus.IN_ACCESS, CarrierAccessingMsg.CarrierStopped, FsmEnterCS, CarrierAccessingStatus.CARRIER_STOPPED);

            //Any state
            AnyStateTransition<CarrierAccessingStatus, CarrierAccessingMsg>(CarrierAccessingMsg.CarrierRemoved, FsmEnterNS, CarrierAccessingStatus.NO_STATE);
            // Arrival reuses FsmEnterNS even though its target is NOT_ACCESSED, so arrival raises
            // no event, only the same info log as removal.
            AnyStateTransition<CarrierAccessingStatus, CarrierAccessingMsg>(CarrierAccessingMsg.CarrierArrived, FsmEnterNS, CarrierAccessingStatus.NOT_ACCESSED);

            // The port number is read once, so the keys are fixed at Init. With port 2 they are
            // LP2.intAccessStatus and LP2.AccessStatus. The getters read fsm.State on each query.
            DATA.Subscribe(string.Format("LP{0}.intAccessStatus", _loadportID), () => (int)fsm.State);
            DATA.Subscribe(string.Format("LP{0}.AccessStatus", _loadportID), () => ((CarrierAccessingStatus)fsm.State).ToString());
 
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
        private bool FsmEnterIA(object[] args)
        {
            // The carrier ID is read from the load port at entry, and the new status is stored as
            // an int.
            SerializableDictionary<string, object> d = new SerializableDictionary<string, object>();
            d["CarrierID"] = _loadport.GetCarrierID();
            d["PortID"] = _loadportID;
            d["CarrierAccessingStatus"] = (int)CarrierAccessingStatus.IN_ACCESS;
            // The event and log are produced only while fsm.State reads NOT_ACCESSED, the one
            // state this transition is registered from.
            if (fsm.State == (int)(CarrierAccessingStatus.NOT_ACCESSED))
            {
                EV.Notify("CA_NAtoIA", d);
                EV.PostInfoLog("FA", string.Format("{0} access state change from {1} to {2}.", Name, CarrierAccessingStatus.NOT_ACCESSED, CarrierAccessingStatus.IN_ACCESS));

            }

            return true;
        }

        private bool FsmEnterCC(object[] args)
        {
            SerializableDictionary<string, object> d = new SerializableDictionary<string, object>();
            d["CarrierID"] = _loadport.GetCarrierID();
            d["PortID"] = _loadportID;
            d["CarrierAccessingStatus"] = (int)CarrierAccessingStatus.CARRIER_COMPLETE;
          
            // The event is produced only while fsm.State reads IN_ACCESS, and FsmEnterCS applies
            // the same check for CA_IAtoCS.
            if (fsm.State == (int)(CarrierAccessingStatus.IN_ACCESS))
            {
                EV.Notify("CA_IAtoCC", d);
                EV.PostInfoLog("FA", string.Format("{0} access state change from {1} to {2}.",Name, CarrierAccessingStatus.IN_ACCESS, CarrierAccessingStatus.CARRIER_COMPLETE));
            }; 

            return true;
        }

        private bool FsmEnterCS(object[] args)
        {
            SerializableDictionary<string, object> d = new SerializableDictionary<string, object>();

            d["CarrierID"] = _loadport.GetCarrierID();
            d["PortID"] = _loadportID;
            d["CarrierAccessingStatus"] = (int)CarrierAccessingStatus.CARRIER_STOPPED;
         
            if (fsm.State == (int)(CarrierAccessingStatus.IN_ACCESS))
            {
                EV.Notify("CA_IAtoCS", d);
                EV.PostInfoLog("FA", string.Format("{0} access state change from {1} to {2}.", Name, CarrierAccessingStatus.IN_ACCESS, CarrierAccessingStatus.CARRIER_STOPPED));
          
            };

            return true;
        }

        /// <summary>
        /// Runs for both removal and arrival. Unlike the other handlers it raises no EV.Notify
        /// event and posts only an info log.
        /// </summary>
        private bool FsmEnterNS(object[] args)
        {

            SerializableDictionary<string, object> d = new SerializableDictionary<string, object>();

            d["CarrierID"] = _loadport.GetCarrierID();
            d["PortID"] = _loadportID;
            d["CarrierAccessingStatus"] = (int)CarrierAccessingStatus.NO_STATE;

            EV.PostInfoLog("FA", string.Format("{0} access state change from {1} to {2}.", Name, CarrierAccessingStatus.IN_ACCESS, CarrierAccessingStatus.NO_STATE));

            return true;
        }
        #region fsm output
        /// <summary>
        /// Returns fsm.CheckExecuted for msg.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        /// <summary>
        /// Always returns false with an empty reason, and never writes the reason property.
        /// </summary>
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";

            return false;                 
        }

        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // A message with no transition from the current state is not posted and returns false,
            // for example CarrierComplete while NOT_ACCESSED. Otherwise the trigger is reset and
            // msg and args go to fsm.PostMsg.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            _transitionTrig.RST = true;

            fsm.PostMsg(msg, args);
            return true;
        }
        #endregion
          #endregion
         #region Fields

         R_TRIG _transitionTrig = new R_TRIG();
         /// <summary>
         /// Initialised empty, and not written by any method in this class.
         /// </summary>
         public string reason { get; set; } = "";
         #endregion
    }
}
