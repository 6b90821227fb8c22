/*
 * Tracks a carrier's access state on a load port of type T with a state machine that starts in
 * NOT_ACCESSED. StartAccessing moves it to IN_ACCESS, and from there CarrierComplete or
 * CarrierStopped ends the access. CarrierRemoved and CarrierArrived are taken from any state and
 * lead to NO_STATE or NOT_ACCESSED. Entry handlers raise an EV.Notify event with carrier ID, port
 * number and new status when the expected from-state holds. Messages enter through
 * CheckToPostMessage, and the state is published under LP{port} keys with the SaveDB flag.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Fsm;
using Torrozo.Core.Util;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase;
namespace FACore.E87FA
{
    public class E87_AccessStateMachine<T> : Entity, IEntity
        where T : class, ILoadPort
    {

        #region Nested class/Enum/Delegate

        public enum CarrierAccessingMsg
        {
            StartAccessing = 0,
            CarrierComplete = 1,
            CarrierStopped = 2,
            CarrierRemoved = 3,
            CarrierArrived = 4,

        }
        /// <summary>
        /// The values are fixed explicitly. NO_STATE is 10, so intAccessStatus reads 10 after
        /// removal and 0 to 3 otherwise.
        /// </summary>
        public enum CarrierAccessingStatus
        {
            NO_STATE = 10,
            NOT_ACCESSED = 0,
            IN_ACCESS = 1,
            CARRIER_COMPLETE = 2,
            CARRIER_STOPPED = 3,
        }


        #endregion

        #region Member variables
        public string Name;

        private CarrierOnLPObject<T> _loadport;
        /// <summary>
        /// Returns 0 when no load-port object is held, so the published keys would read LP0.*.
        /// </summary>
        private int _loadportID
        {
            get
            {
                if (_loadport != null)
                    return _loadport.PortID;
                else
                    return 0;
            }
        }
        public CarrierAccessingStatus CarrierAccessState { get => (CarrierAccessingStatus)fsm.State; }
        /// <summary>
        /// Check's out parameter of the same name shadows this property, so Check never sets it.
        /// </summary>
        public string reason { get; set; } = "";
        private R_TRIG _transitionTrig = new R_TRIG();

        #endregion Member variables

        public E87_AccessStateMachine(string name, CarrierOnLPObject<T> lp)
        {
            Name = name;
            _loadport = lp;
            // The machine starts in NOT_ACCESSED, so it accepts StartAccessing once Init has
            // registered the transitions.
            fsm = new StateMachine<E87_AccessStateMachine<T>>(name + "AccessState", (int)CarrierAccessingStatus.NOT_ACCESSED, 500);
        }
        protected override bool Init()
        {

            // Attaches FsmInit to NOT_ACCESSED with FSM_MSG.NONE. FsmInit only returns true.
            EnterExitTransition((int)CarrierAccessingStatus.NOT_ACCESSED, FsmInit, (int)FSM_MSG.NONE, null);

            Transition<CarrierAccessingStatus,CarrierAccessingMsg>(CarrierAccessingStatus.NOT_ACCESSED, CarrierAccessingMsg.StartAccessing, FsmEnterIA, CarrierAccessingStatus.IN_ACCESS);
            Transition<CarrierAccessingStatus, CarrierAccessingMsg>(CarrierAccessingStatus.IN_ACCESS, CarrierAccessingMsg.CarrierComplete, FsmEnterCC, CarrierAccessingStatus.CARRIER_COMPLETE);
            // CARRIER_COMPLETE and CARRIER_STOPPED get no transitions of their own. Only the
            // any-state messages below leave them.
            Transition<CarrierAccessingStatus, CarrierAccessingMsg>(CarrierAccessingStatus.IN_ACCESS, CarrierAccessingMsg.CarrierStopped, FsmEnterCS, CarrierAccessingStatus.CARRIER_STOPPED);

            // Both any-state transitions run FsmEnterNS, so removal and arrival share one handler
            // even though arrival lands in NOT_ACCESSED.
            AnyStateTransition<CarrierAccessingStatus,CarrierAccessingMsg>(CarrierAccessingMsg.CarrierRemoved, FsmEnterNS, CarrierAccessingStatus.NO_STATE);

            AnyStateTransition<CarrierAccessingStatus, CarrierAccessingMsg>(CarrierAccessingMsg.CarrierArrived, FsmEnterNS, CarrierAccessingStatus.NOT_ACCESSED);

            // The port number is read once here, so the keys are fixed at Init. Each getter reads
            // fsm.State when queried, and SaveDB is passed to the data center.
            DATA.Subscribe(string.Format("LP{0}.intAccessStatus", _loadportID), () => (int)fsm.State, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(string.Format("LP{0}.AccessStatus", _loadportID), () =>((CarrierAccessingStatus)fsm.State).ToString(), SubscriptionAttribute.FLAG.SaveDB);
            Running = true;
            return true;
        }

        private bool FsmInit(params object[] args)
        {
            return true;
        }

        private bool FsmEnterIA(params object[] args)
        {
            SerializableDictionary<string, object> dictionary = new SerializableDictionary<string, object>();
            dictionary["CarrierID"] = _loadport.GetCarrierID();
            dictionary["PortID"] = _loadportID;
            // The payload holds the status as the enum value, not as an int.
            dictionary["CarrierAccessingStatus"] = CarrierAccessingStatus.IN_ACCESS;

            // Raises CA_NAtoIA only while fsm.State reads NOT_ACCESSED, the one state this
            // transition is registered from.
            if (fsm.State == (int)CarrierAccessingStatus.NOT_ACCESSED)
                EV.Notify("CA_NAtoIA", dictionary);
            return true;
        }
        private bool FsmEnterCC(params object[] args)
        {
            SerializableDictionary<string, object> dictionary = new SerializableDictionary<string, object>();
            dictionary["CarrierID"] = _loadport.GetCarrierID();
            dictionary["PortID"] = _loadportID;
            dictionary["CarrierAccessingStatus"] = CarrierAccessingStatus.CARRIER_COMPLETE;

            // Raises CA_IAtoCC only while fsm.State reads IN_ACCESS. FsmEnterCS applies the same
            // check for CA_IAtoCS.
            if (fsm.State == (int)CarrierAccessingStatus.IN_ACCESS)
                EV.Notify("CA_IAtoCC", dictionary);

            return true;
        }
        private bool FsmEnterCS(params object[] args)
        {
            SerializableDictionary<string, object> dictionary = new SerializableDictionary<string, object>();
            dictionary["CarrierID"] = _loadport.GetCarrierID();
            dictionary["PortID"] = _loadportID;
            dictionary["CarrierAccessingStatus"] = CarrierAccessingStatus.CARRIER_STOPPED;

            if (fsm.State == (int)CarrierAccessingStatus.IN_ACCESS)
                EV.Notify("CA_IAtoCS", dictionary);

            return true;
        }
        /// <summary>
        /// Raises no event and returns true, so removal and arrival show up only through the
        /// published state keys.
        /// </summary>
        private bool FsmEnterNS(params object[] args)
        {
            SerializableDictionary<string, object> dictionary = new SerializableDictionary<string, object>();
            dictionary["CarrierID"] = _loadport.GetCarrierID();
            dictionary["PortID"] = _loadportID;
            dictionary["CarrierAccessingStatus"] = CarrierAccessingStatus.NO_STATE;

            return true;
        }
        /// <summary>
        /// Returns fsm.CheckExecuted for msg.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        #region IEntity methods

        /// <summary>
        /// Always returns false with an empty reason.
        /// </summary>
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return false;
        }
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // A message with no transition from the current state is not posted and returns false,
            // for example CarrierComplete in NOT_ACCESSED. Otherwise the trigger is reset and msg
            // and args go to fsm.PostMsg.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;
            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;
        }

        #endregion
    }

}
