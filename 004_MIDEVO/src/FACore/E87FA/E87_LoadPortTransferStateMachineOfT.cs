/*
 * Tracks one load port's transfer state as a message-driven state machine and reports most moves
 * by passing an event name plus PortID and PortTransferState to EV.Notify. The constructor starts
 * the machine in a stored default state, and Init registers every transition. Handlers for
 * FSM_MSG.TIMEOUT in No_state, In and TR read the port (homed, carrier placed) and pick the next
 * message, which goes through CheckToPostMessage. Entering In or Out saves that state in
 * _defautState and the stored default, so after CarrierRemoved or LPHomed drop the machine to
 * No_state, the No_state timeout sends it back to the last chosen service state.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using System;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Device.Unit;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Fsm;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase;

namespace FACore.E87FA
{
    public class E87_LoadPortTransferStateMachine<T> : Entity where T : class, ILoadPort
    {
        /// <summary>
        /// Message IDs cast to int for the machine; each paired name such as TR_RTL or RTU_TB
        /// matches the move Init registers for it, e.g. TR_RTL moves TR to RTL.
        /// </summary>
        public enum LPTransferStateMsg : int
        {
            ChangeServiceToIn = 0,

            ChangeServiceToOut = 1,

            InserviceGoTransferBlock = 2,

            In_TR = 3,

            TR_RTL = 4,

            TR_RTU = 5,

            RTL_TB = 6,

            RTU_TB = 7,

            TB_RTL = 8,

            TB_RTU = 9,

            /// <summary>
            /// Accepted only in TB, where it moves to RTU through FsmEnterRTU exactly like TB_RTU.
            /// </summary>
            UnloadFoupComplete = 10,

            CarrierRemoved = 11,

            LPHomed = 12,
            CancelCarrier = 13,
            CarrierRecreate = 14,
        }

        public string Name;
        private CarrierOnLPObject<T> _loadport;
        /// <summary>
        /// The state the machine starts in and the one FsmInit returns to from No_state; it is read
        /// once from the stored default and then follows each entry into In or Out.
        /// </summary>
        private LPTransferState _defautState = LPTransferState.Out;
        private int _loadportID { get { return _loadport.PortID; } }
        public LPTransferState TransferState { get { return (LPTransferState)fsm.State; } }
        private R_TRIG _transitionTrig = new R_TRIG();

        public E87_LoadPortTransferStateMachine(string name, CarrierOnLPObject<T> lpobj)
        {
            Name = name;
            _loadport = lpobj;

            int value = Torrozo.Core.RT.SCCore.SC.GetValue<int>(string.Concat("FA.", Name, "DefaultTransferState"));
            // Uses the stored value when the key exists, else Out; the int is cast without a range
            // check, so a value other than In or Out starts the machine in that state, and later
            // FsmInit posts nothing from No_state.
            _defautState = SC.ContainsItem(string.Concat("FA.", Name, "DefaultTransferState")) ? (LPTransferState)SC.GetValue<int>(string.Concat("FA.", Name, "DefaultTransferState")) : LPTransferState.Out;

            // Starts in _defautState rather than No_state, so a port stored as In begins at once
            // with the In timeout checks.
            fsm = new StateMachine<E87_LoadPortTransferStateMachine<T>>(name + "TransferState", (int)_defautState, 500);
        }

        protected override bool Init()
        {
            EnterExitTransition((int)LPTransferState.No_state);

            // Each timeout in No_state runs FsmInit and stays put; the move out happens when the
            // message FsmInit posts is handled.
            Transition(LPTransferState.No_state, FSM_MSG.TIMEOUT, FsmInit, LPTransferState.No_state);

            // ChangeServiceToIn is registered only from No_state and Out, so a port in TR, TB, RTL
            // or RTU has to go Out or drop to No_state before it can be put back In.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.No_state, LPTransferStateMsg.ChangeServiceToIn, FsmEnterInSerive, LPTransferState.In);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.Out, LPTransferStateMsg.ChangeServiceToIn, FsmEnterInSerive, LPTransferState.In);

            // Registered for every state, Out included, so repeating it re-saves Out and re-drives
            // the lights and E84 without an event.
            AnyStateTransition<LPTransferState, LPTransferStateMsg>(LPTransferStateMsg.ChangeServiceToOut, FsmEnterOutSerive, LPTransferState.Out);

            AnyStateTransition<LPTransferState, LPTransferStateMsg>(LPTransferStateMsg.CarrierRemoved, FsmHomed, LPTransferState.No_state);

            AnyStateTransition<LPTransferState, LPTransferStateMsg>(LPTransferStateMsg.LPHomed, FsmHomed, LPTransferState.No_state);

            // While In, each timeout picks TB or TR through FsmMonitorInSerive; those two messages
            // are the only ways out of In besides the any-state ones.
            Transition(LPTransferState.In, FSM_MSG.TIMEOUT, FsmMonitorInSerive, LPTransferState.In);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.In, LPTransferStateMsg.InserviceGoTransferBlock, FsmEnterTB, LPTransferState.TB);

            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.In, LPTransferStateMsg.In_TR, FsmEnterTR, LPTransferState.TR);

            Transition(LPTransferState.TR, FSM_MSG.TIMEOUT, FsmMonitorTR, LPTransferState.TR);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TR, LPTransferStateMsg.TR_RTL, FsmEnterRTL, LPTransferState.RTL);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TR, LPTransferStateMsg.TR_RTU, FsmEnterRTU, LPTransferState.RTU);

            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.RTL, LPTransferStateMsg.RTL_TB, FsmEnterTB, LPTransferState.TB);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.RTU, LPTransferStateMsg.RTU_TB, FsmEnterTB, LPTransferState.TB);

            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TB, LPTransferStateMsg.TB_RTL, FsmEnterRTL, LPTransferState.RTL);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TB, LPTransferStateMsg.TB_RTU, FsmEnterRTU, LPTransferState.RTU);
            // UnloadFoupComplete and CancelCarrier from TB take the same FsmEnterRTU path as
            // TB_RTU, and CarrierRecreate below takes RTU back to TB through FsmEnterTB.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TB, LPTransferStateMsg.UnloadFoupComplete, FsmEnterRTU, LPTransferState.RTU);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TB, LPTransferStateMsg.CancelCarrier, FsmEnterRTU, LPTransferState.RTU);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.RTU, LPTransferStateMsg.CarrierRecreate, FsmEnterTB, LPTransferState.TB);

            DATA.Subscribe(Name + ".intTransferState", () => fsm.State);
            DATA.Subscribe(Name + ".TransferState", () => ((LPTransferState)fsm.State).ToString()); //for Recipe into DB

            Running = true;
            return true;
        }

        /// <summary>
        /// Does nothing and returns true, so CarrierRemoved and LPHomed drop to No_state without an
        /// event and leave lights and E84 as last set.
        /// </summary>
        private bool FsmHomed(params object[] args)
        {
            return true;
        }

        /// <summary>
        /// Maps _defautState to a message: In posts ChangeServiceToIn, Out posts
        /// ChangeServiceToOut, and any other value posts nothing, so the machine stays in No_state.
        /// </summary>
        private bool FsmInit(params object[] args)
        {
            //If machine power on and lp service is configed as in
            if (_defautState == LPTransferState.In)
                CheckToPostMessage((int)LPTransferStateMsg.ChangeServiceToIn);
            if (_defautState == LPTransferState.Out)
                CheckToPostMessage((int)LPTransferStateMsg.ChangeServiceToOut);
            return true;
        }

        private bool FsmEnterInSerive(params object[] args)
        {
            SerializableDictionary<string, object> parameters = new SerializableDictionary<string, object>();
            parameters["PortID"] = _loadportID;
            // Reports In, the state being entered.
            parameters["PortTransferState"] = (int)LPTransferState.In;

            // The branches separate the two sources Init allows for this move, No_state giving
            // LPT_NtoI and Out giving LPT_OtoI.
            if (fsm.State == (int)LPTransferState.No_state)
                EV.Notify("LPT_NtoI", parameters);
            else
                EV.Notify("LPT_OtoI", parameters);

            // The stored default is overwritten only if the key already exists; _defautState is
            // updated either way, and it is what FsmInit reads.
            if (Torrozo.Core.RT.SCCore.SC.ContainsItem(string.Concat("FA.", Name, "DefaultTransferState")))
                SC.SetItemValue(string.Concat("FA.", Name, "DefaultTransferState"), (int)LPTransferState.In);
            _defautState = LPTransferState.In;
            return true;
        }

        private bool FsmEnterOutSerive(params object[] args)
        {
            SerializableDictionary<string, object> parameters = new SerializableDictionary<string, object>();
            parameters["PortID"] = _loadportID;
            parameters["PortTransferState"] = (int)LPTransferState.Out;

            // No_state gives LPT_NtoO, Out gives no event, and every other state, TR, TB, RTL and
            // RTU included, gives LPT_ItoO.
            if (fsm.State == (int)LPTransferState.No_state)
                EV.Notify("LPT_NtoO", parameters);
            else if (fsm.State != (int)LPTransferState.Out)
                EV.Notify("LPT_ItoO", parameters);

            if (Torrozo.Core.RT.SCCore.SC.ContainsItem(string.Concat("FA.", Name, "DefaultTransferState")))
                SC.SetItemValue(string.Concat("FA.", Name, "DefaultTransferState"), (int)LPTransferState.Out);
            _defautState = LPTransferState.Out;

            _loadport.SetLightRTLUL(LPTransferState.Out);
            _loadport.SetE84RTUL(LPTransferState.Out);

            return true;
        }

        private bool FsmMonitorInSerive(params object[] args)
        {
            // Not homed, or a carrier already placed, goes to TB; only a homed, empty port goes to
            // TR. Example: homed with a carrier gives InserviceGoTransferBlock.
            if (!_loadport.IsHomed() || _loadport.IsCarrierPlacement())
                CheckToPostMessage((int)LPTransferStateMsg.InserviceGoTransferBlock);
            else
                CheckToPostMessage((int)LPTransferStateMsg.In_TR);
            return true;
        }

        private bool FsmEnterTB(params object[] args)
        {
            SerializableDictionary<string, object> parameters = new SerializableDictionary<string, object>();
            parameters["PortID"] = _loadportID;
            parameters["PortTransferState"] = (int)LPTransferState.TB;

            // Separate checks for the three sources Init registers (In, RTL, RTU); from any other
            // state the event is skipped but lights and E84 still change.
            if (fsm.State == (int)LPTransferState.In)
                EV.Notify("LPT_ItoTB", parameters);
            if (fsm.State == (int)LPTransferState.RTL)
                EV.Notify("LPT_RTLtoTB", parameters);
            if (fsm.State == (int)LPTransferState.RTU)
                EV.Notify("LPT_RTUtoTB", parameters);

            _loadport.SetLightRTLUL(LPTransferState.TB);
            _loadport.SetE84RTUL(LPTransferState.TB);
            return true;
        }

        private bool FsmEnterTR(params object[] args)
        {
            SerializableDictionary<string, object> parameters = new SerializableDictionary<string, object>();
            parameters["PortID"] = _loadportID;
            // Reports TR as the port transfer state, the state being entered.
            parameters["PortTransferState"] = (int)LPTransferState.TR;
            // In_TR is the only registered way into TR, so the event name is fixed; lights and E84
            // are not touched here.
            EV.Notify("LPT_ItoTR", parameters);
            return true;
        }

        private bool FsmMonitorTR(params object[] args)
        {
            // A placed carrier goes to RTU and none goes to RTL, so a homed empty port passes In,
            // TR, RTL over successive timeouts.
            if (_loadport.IsCarrierPlacement())
                CheckToPostMessage((int)LPTransferStateMsg.TR_RTU);
            else
                CheckToPostMessage((int)LPTransferStateMsg.TR_RTL);
            return true;
        }


        private bool FsmEnterRTL(params object[] args)
        {
            SerializableDictionary<string, object> parameters = new SerializableDictionary<string, object>();
            parameters["PortID"] = _loadportID;
            parameters["PortTransferState"] = (int)LPTransferState.RTL;

            if (fsm.State == (int)LPTransferState.TR)
                EV.Notify("LPT_TRtoRTL", parameters);
            if (fsm.State == (int)LPTransferState.TB)
                EV.Notify("LPT_TBtoRTL", parameters);

            _loadport.SetLightRTLUL(LPTransferState.RTL);
            _loadport.SetE84RTUL(LPTransferState.RTL);
            return true;
        }


        private bool FsmEnterRTU(params object[] args)
        {
            SerializableDictionary<string, object> parameters = new SerializableDictionary<string, object>();
            parameters["PortID"] = _loadportID;
            parameters["PortTransferState"] = (int)LPTransferState.RTU;
            parameters["CarrierID"] = _loadport.GetCarrierID();

            if (fsm.State == (int)LPTransferState.TR)
                EV.Notify("LPT_TRtoRTU", parameters);
            if (fsm.State == (int)LPTransferState.TB)
                EV.Notify("LPT_TBtoRTU", parameters);

            _loadport.SetLightRTLUL(LPTransferState.RTU);
            _loadport.SetE84RTUL(LPTransferState.RTU);
            return true;
        }

        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // Returns false without posting when the current state has no transition for msg; the
            // handlers here ignore that result.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;
        }
    }


}
