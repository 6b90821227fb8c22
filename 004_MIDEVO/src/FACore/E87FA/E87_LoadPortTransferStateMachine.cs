/*
 * Drives one load port's transfer state, starting in NoState, going in or out of service by a
 * remembered default, then cycling between transfer requesting, ready to load, ready to unload and
 * transfer blocked. Timer messages resolve the passing states. NoState posts the service change,
 * InService checks homing and carrier placement, and TransferRequesting checks placement. Messages
 * go through CheckToPostMessage, which posts only when the current state has a transition for
 * them. Each entry handler raises an event named by the state being left, sets the port light and
 * E84 output, and logs.
 */
using System;
using System.Linq;

using Torrozo.Core.RT.DataCenter;
using System.Collections.Concurrent;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Fsm;
using Torrozo.Core.Util;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.RT.Device.Unit;
namespace FACore.E87FA
{
    public class E87_LoadPortTransferStateMachine : Entity, IEntity
    {
        public string Name;
        private CarrierOnLPObject _loadport;
        private int _loadportID
        {
            get { return _loadport.PortID; }
        }
     
        /// <summary>
        /// Read from the SC item "FA.&lt;Name&gt;DefaultTransferState" when it exists, else 0. It
        /// is updated on every service change, so a later NoState timer repeats the last choice.
        /// </summary>
        private LPTransferState _defautState;
        public LPTransferState TransferState { get { return (LPTransferState)fsm.State; } }
        private R_TRIG _transitionTrig = new R_TRIG();
        /// <summary>
        /// Values follow declaration order from 0 and are the ints passed to CheckToPostMessage.
        /// </summary>
        public enum LPTransferStateMsg
        {
            ChangeServiceToIn,
            ChangeServiceToOut,
            InserviceGoTransferBlock,
            In_TR,
            TR_RTL,
            TR_RTU,
            RTL_TB,
            RTU_TB,
            TB_RTL,
            TB_RTU,
            UnloadFoupComplete,
            CarrierManualRemoveStart,
            CarrierManualRemoveComplete,
            LPHomed,
            CancelCarrier,
            CarrierRecreate
        }



        public E87_LoadPortTransferStateMachine(string name,CarrierOnLPObject lpobj)
        {
            Name = name;
            _loadport = lpobj;
            // Without the SC item the default is the enum value 0. FsmInit then posts nothing
            // unless that value equals InService or OutService.
            _defautState = (LPTransferState)(SC.ContainsItem("FA." + Name + "DefaultTransferState") ?
                                             SC.GetValue<int>("FA." + Name + "DefaultTransferState") : 0);
            // The machine starts in NoState; its transitions are registered in Init.
            fsm = new StateMachine<E87_LoadPortTransferStateMachine>(name + "TransferState", (int)LPTransferState.NoState, 500);
        }

        protected override bool Init()
        {
            //out of service machine
            EnterExitTransition((int)LPTransferState.NoState, null, (int)FSM_MSG.NONE,null);
            // Each timer message in NoState runs FsmInit, which posts a service change based on
            // the remembered default.
            Transition((LPTransferState.NoState),(FSM_MSG.TIMER),new FsmFunc(FsmInit),(LPTransferState.NoState));
            Transition((LPTransferState.NoState), (LPTransferStateMsg.ChangeServiceToIn), new FsmFunc(FsmEnterInSerive), (LPTransferState.InService));
            Transition((LPTransferState.OutService), (LPTransferStateMsg.ChangeServiceToIn), new FsmFunc(FsmEnterInSerive), (LPTransferState.InService));
            // ChangeServiceToOut is accepted in every state, even OutService, so the port can be
            // taken out of service from anywhere.
            AnyStateTransition((LPTransferStateMsg.ChangeServiceToOut), new FsmFunc(FsmEnterOutSerive), (LPTransferState.OutService));
            // LPHomed drops any state to NoState. The next NoState timer then restores the last
            // service state.
            AnyStateTransition((LPTransferStateMsg.LPHomed), new FsmFunc(FsmHomed), (LPTransferState.NoState));
            //in seriviec machine
            Transition((LPTransferState.InService), (FSM_MSG.TIMER), new FsmFunc(FsmMonitorInSerive), (LPTransferState.InService));
            Transition((LPTransferState.InService), (LPTransferStateMsg.InserviceGoTransferBlock), new FsmFunc(FsmEnterTB), (LPTransferState.TransferBlock));//in service to TransferBlock
            Transition((LPTransferState.InService), (LPTransferStateMsg.In_TR), new FsmFunc(FsmEnterTR), (LPTransferState.TransferRequesting));//in service to TransferReqesting
            Transition((LPTransferState.TransferRequesting), (FSM_MSG.TIMER), new FsmFunc(FsmMonitorTR), (LPTransferState.TransferRequesting));
            Transition((LPTransferState.TransferRequesting), (LPTransferStateMsg.TR_RTL), new FsmFunc(FsmEnterRTL), (LPTransferState.ReadyToLoad));//TransferRequesting to ReadyToLoad
            Transition((LPTransferState.TransferRequesting), (LPTransferStateMsg.TR_RTU), new FsmFunc(FsmEnterRTU), (LPTransferState.ReadyToUnload));//TransferRequesting to ReadyToUnload
            //ReadyToLoad machine
            Transition((LPTransferState.ReadyToLoad), (LPTransferStateMsg.RTL_TB), new FsmFunc(FsmEnterTB), (LPTransferState.TransferBlock));//ReadyToLoad to TransferBlock
            //ReadyToUnload machine
            Transition((LPTransferState.ReadyToUnload), (LPTransferStateMsg.RTU_TB), new FsmFunc(FsmEnterTB), (LPTransferState.TransferBlock));//ReadyToUnload to TransferBlock
            // A manual removal starting while the port is ready to unload blocks transfer, through
            // the same handler as RTU_TB.
            Transition((LPTransferState.ReadyToUnload), (LPTransferStateMsg.CarrierManualRemoveStart), new FsmFunc(FsmEnterTB), (LPTransferState.TransferBlock));//ReadyToUnload to TransferBlock
            //TransferBlock machine
            Transition((LPTransferState.TransferBlock), (LPTransferStateMsg.TB_RTL), new FsmFunc(FsmEnterRTL), (LPTransferState.ReadyToLoad));//TransferBlock to ReadyToLoad
            Transition((LPTransferState.TransferBlock), (LPTransferStateMsg.TB_RTU), new FsmFunc(FsmEnterRTU), (LPTransferState.ReadyToUnload));//TransferBlock to ReadyToUnlooad,UnloadFoupComplete 
            Transition((LPTransferState.TransferBlock), (LPTransferStateMsg.UnloadFoupComplete), new FsmFunc(FsmEnterRTU), (LPTransferState.ReadyToUnload));//TransferBlock to ReadyToUnlooad,UnloadFoupComplete 
            // UnloadFoupComplete and CancelCarrier from TransferBlock also end in ReadyToUnload,
            // through FsmEnterRTU.
            Transition((LPTransferState.TransferBlock), (LPTransferStateMsg.CancelCarrier), new FsmFunc(FsmEnterRTU), (LPTransferState.ReadyToUnload));//TransferBlock to ReadyToUnlooad,UnloadFoupComplete 
            Transition((LPTransferState.TransferBlock), (LPTransferStateMsg.CarrierManualRemoveComplete), new FsmFunc(FsmEnterRTL), (LPTransferState.ReadyToLoad));//TransferBlock to ReadyToLoad 
            Transition((LPTransferState.ReadyToUnload), (LPTransferStateMsg.CarrierRecreate), new FsmFunc(FsmEnterTB), (LPTransferState.TransferBlock));//ReadyToUnload to TransferBlock
            //E87.1 service state dataitem subscribe
            DATA.Subscribe(Name + ".intTransferState", () => (int)fsm.State);
            DATA.Subscribe(Name + ".TransferState", () => ((LPTransferState)fsm.State).ToString());
            Running = true;
            return true;
        }
        /// <summary>
        /// Runs on LPHomed; the reset itself comes from the target state, NoState.
        /// </summary>
        private bool FsmHomed(params object[] args)
        {
            return true;
        }
        /// <summary>
        /// Posts at most one service change per timer message. Once InService or OutService is
        /// reached, NoState is left and this stops running.
        /// </summary>
        private bool FsmInit(params object[] args)
        {
            if (_defautState == LPTransferState.InService)
                CheckToPostMessage((int)LPTransferStateMsg.ChangeServiceToIn);
            if(_defautState == LPTransferState.OutService)
                CheckToPostMessage((int)LPTransferStateMsg.ChangeServiceToOut);
            return true;
        }
        /// <summary>
        /// Reached only from NoState or OutService, so the else branch covers the OutService route.
        /// </summary>
        private bool FsmEnterInSerive(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PortID"] = _loadportID;
            // This field carries the new state, InService, on both the NoState and OutService
            // paths.
            dic["PortTransferState"] = (int)LPTransferState.InService;
            if (fsm.State == (int)LPTransferState.NoState)
                EV.Notify("LPT_NtoI", dic);
            else
                EV.Notify("LPT_OtoI", dic);
            // Stores 1 only when the SC item already exists, while _defautState is updated either
            // way.
            if(SC.ContainsItem("FA." + Name + "DefaultTransferState"))
                SC.SetItemValue("FA." + Name + "DefaultTransferState", 1);
            _defautState = LPTransferState.InService;
            EV.PostInfoLog("FA", string.Format("{0} transfer state change from {1} to {2}.", Name, (LPTransferState)fsm.State, LPTransferState.InService));
            return true;
        }

        private bool FsmEnterOutSerive(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PortID"] = _loadportID;
            dic["PortTransferState"] = (int)LPTransferState.OutService;
            // Re-entering OutService from OutService raises no event; NoState and every other
            // state each raise one of two events.
            if (fsm.State == (int)LPTransferState.NoState)
                EV.Notify("LPT_NtoO", dic);
            else if(fsm.State != (int)LPTransferState.OutService)
                EV.Notify("LPT_ItoO", dic);

            if (SC.ContainsItem("FA." + Name + "DefaultTransferState"))
                SC.SetItemValue("FA." + Name + "DefaultTransferState", 0);
            _defautState = LPTransferState.OutService;
            // The light and E84 output are set for OutService on every entry, including re-entry.
            _loadport.SetLightRTLUL(LPTransferState.OutService);
            _loadport.SetE84RTUL(LPTransferState.OutService);
            EV.PostInfoLog("FA", string.Format("{0} transfer state change from {1} to {2}.", Name, (LPTransferState)fsm.State, LPTransferState.OutService));
            return true;
        }
        /// <summary>
        /// For example, a homed port with no carrier placed goes to TransferRequesting. A port that
        /// is not homed, or that has a carrier present, goes to TransferBlock.
        /// </summary>
        private bool FsmMonitorInSerive(params object[] args)
        {
            if (!_loadport.IsHomed() || _loadport.IsCarrierPlacement())
                CheckToPostMessage((int)LPTransferStateMsg.InserviceGoTransferBlock);
            else
                CheckToPostMessage((int)LPTransferStateMsg.In_TR);
            return true;
        }
        /// <summary>
        /// Reached from InService, ReadyToLoad and ReadyToUnload; the three checks pick one event
        /// for each entry.
        /// </summary>
        private bool FsmEnterTB(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PortID"] = _loadportID;
            dic["PortTransferState"] = (int)LPTransferState.TransferBlock;
            if (fsm.State == (int)LPTransferState.InService)
                EV.Notify("LPT_ItoTB", dic);
            if (fsm.State == (int)LPTransferState.ReadyToLoad)
                EV.Notify("LPT_RTLtoTB", dic);
            if (fsm.State == (int)LPTransferState.ReadyToUnload)
                EV.Notify("LPT_RTUtoTB", dic);
            _loadport.SetLightRTLUL(LPTransferState.TransferBlock);
            _loadport.SetE84RTUL(LPTransferState.TransferBlock);
            EV.PostInfoLog("FA", string.Format("{0} transfer state change from {1} to {2}.", Name, (LPTransferState)fsm.State, LPTransferState.TransferBlock));
            return true;
        }
        
        /// <summary>
        /// Entered only from InService, so one event name fits.
        /// </summary>
        private bool FsmEnterTR(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PortID"] = _loadportID;
            // The state field here reports TransferRequesting, as the event and the log name it.
            dic["PortTransferState"] = (int)LPTransferState.TransferRequesting;
            EV.Notify("LPT_ItoTR", dic);
            EV.PostInfoLog("FA", string.Format("{0} transfer state change from {1} to {2}.", Name, (LPTransferState)fsm.State, LPTransferState.TransferRequesting));
            return true;
        }
        /// <summary>
        /// A placed carrier makes the port ready to unload, and an empty port is ready to load.
        /// </summary>
        private bool FsmMonitorTR(params object[] args)
        {
            if (_loadport.IsCarrierPlacement())
                CheckToPostMessage((int)LPTransferStateMsg.TR_RTU);
            else
                CheckToPostMessage((int)LPTransferStateMsg.TR_RTL);
            return true;


        }
        /// <summary>
        /// Reached from TransferRequesting or TransferBlock, each with its own event.
        /// </summary>
        private bool FsmEnterRTL(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PortID"] = _loadportID;
            dic["PortTransferState"] = (int)LPTransferState.ReadyToLoad;
            if(fsm.State == (int)LPTransferState.TransferRequesting)
                EV.Notify("LPT_TRtoRTL", dic);
            if (fsm.State == (int)LPTransferState.TransferBlock)
                EV.Notify("LPT_TBtoRTL", dic);
            _loadport.SetLightRTLUL(LPTransferState.ReadyToLoad);
            _loadport.SetE84RTUL(LPTransferState.ReadyToLoad);
            EV.PostInfoLog("FA", string.Format("{0} transfer state change from {1} to {2}.", Name, (LPTransferState)fsm.State, LPTransferState.ReadyToLoad));
            return true;
        }
        /// <summary>
        /// Unlike the other entry handlers, this one also sends the carrier ID, read at the moment
        /// the state is entered.
        /// </summary>
        private bool FsmEnterRTU(params object[] args)
        {
            SerializableDictionary<string, object> dic = new SerializableDictionary<string, object>();
            dic["PortID"] = _loadportID;
            dic["PortTransferState"] = (int)LPTransferState.ReadyToUnload;
            dic["CarrierID"] = _loadport.GetCarrierID();
            if (fsm.State == (int)LPTransferState.TransferRequesting)
                EV.Notify("LPT_TRtoRTU", dic);
            if (fsm.State == (int)LPTransferState.TransferBlock)
                EV.Notify("LPT_TBtoRTU", dic);
            _loadport.SetLightRTLUL(LPTransferState.ReadyToUnload);
            _loadport.SetE84RTUL(LPTransferState.ReadyToUnload);
            EV.PostInfoLog("FA", string.Format("{0} transfer state change from {1} to {2}.", Name, (LPTransferState)fsm.State, LPTransferState.ReadyToUnload));
            return true;
        }

        /// <summary>
        /// Hands the given message number to the state machine's CheckExecuted.
        /// </summary>
        public bool CheckAcked(int msg)
        {
            return fsm.CheckExecuted(msg);
        }

        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = "";
            return false;
        }

        /// <summary>
        /// Returns false without posting when the current state has no transition for msg. For
        /// example, In_TR while in ReadyToLoad is dropped.
        /// </summary>
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            if (!(fsm.FindTransition(fsm.State, msg)))
            {
                return false;
            }
            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;

        }
    }
}
