/*
 * Drives the E87-style transfer state of one load port. Init registers transitions from No_state
 * into IN_SERVICE or OUT_OF_SERVICE, and on through TRANSFER_READY, READY_TO_LOAD, READY_TO_UNLOAD
 * and TRANSFER_BLOCKED. Callers move the port with CheckToPostMessage, which drops messages that
 * have no transition from the current state. A TIMER message in No_state picks the starting
 * service state from the port's default. Most entry handlers report a move to the host twice:
 * under a plain event name and under the same name prefixed with the port, such as LPT_ItoTB and
 * LP2_LPT_ItoTB for port 2. Each handler then informs the controller and logs the change.
 */
using System.Linq;
using MIDEVO.Framework.FA.Core.E87FA;
using MIDEVO.Framework.FA.Core.FAControl;

namespace FACore.E87FA
{
    /// <summary>
    /// Derives from Fsm.Entity; the fsm field is assigned in the constructor, and Init overrides
    /// the base hook to register transitions.
    /// </summary>
    public class E87_LoadPortTransferStateMachine : Fsm.Entity, Fsm.IEntity
    {
        public string Name;
        FaLoadPort _loadport;
        FAJobController _controller;

        /// <summary>
        /// Port number for reports, event prefixes and log lines, read from the load port on each
        /// use.
        /// </summary>
        int _loadportID { get { return _loadport.PortId; } }
        /// <summary>
        /// Casts the raw int state back to LPTransferState.
        /// </summary>
        public LPTransferState TransferState { get { return (LPTransferState)fsm.State; } }
        /// <summary>
        /// Edge trigger shared by both CheckToPostMessage overloads, which only reset it on an
        /// accepted post.
        /// </summary>
        Util.R_TRIG _transitionTrig = new Util.R_TRIG();

        public E87_LoadPortTransferStateMachine(string name, FaLoadPort lpobj, FAJobController controller)
        {
            Name = name;
            _loadport = lpobj;
            _controller = controller;
            // Starts in No_state; a name X gives a machine named XTransferState, and 500 is passed
            // straight to the state machine.
            fsm = new Fsm.StateMachine<E87_LoadPortTransferStateMachine>(name + "TransferState", (int)LPTransferState.No_state, 500);
        }

        protected override bool Init()
        {
            // No_state has neither entry nor exit action.
            EnterExitTransition((int)LPTransferState.No_state, null, (int)Fsm.FSM_MSG.NONE, null);

            // A TIMER message in No_state loops back to No_state and runs FsmInit, which posts the
            // message that leaves it.
            Transition<LPTransferState, Fsm.FSM_MSG>(LPTransferState.No_state, Fsm.FSM_MSG.TIMER, FsmInit, LPTransferState.No_state);
            // ChangeServiceToIn is accepted only from No_state and OUT_OF_SERVICE; from any
            // transfer state it has no transition and is dropped.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.No_state, LPTransferStateMsg.ChangeServiceToIn, FsmEnterInSerive, LPTransferState.IN_SERVICE);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.OUT_OF_SERVICE, LPTransferStateMsg.ChangeServiceToIn, FsmEnterInSerive, LPTransferState.IN_SERVICE);
            // ChangeServiceToOut is accepted in every state, OUT_OF_SERVICE included, which is why
            // FsmEnterOutSerive has a re-entry case.
            AnyStateTransition<LPTransferState, LPTransferStateMsg>(LPTransferStateMsg.ChangeServiceToOut, FsmEnterOutSerive, LPTransferState.OUT_OF_SERVICE);

            //InService
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.IN_SERVICE, LPTransferStateMsg.InserviceGoTransferBlock, FsmEnterTB, LPTransferState.TRANSFER_BLOCKED);
            // From IN_SERVICE the port goes either to TRANSFER_BLOCKED or, on In_TR, to
            // TRANSFER_READY; this is the only transition that runs FsmEnterTR.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.IN_SERVICE, LPTransferStateMsg.In_TR, FsmEnterTR, LPTransferState.TRANSFER_READY);
         
            //TransferReady
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TRANSFER_READY, LPTransferStateMsg.TransferReadyWithCarrierOff, FsmEnterRTL, LPTransferState.READY_TO_LOAD);
            // TRANSFER_READY splits by carrier presence: with no carrier it goes to READY_TO_LOAD,
            // with one to READY_TO_UNLOAD.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TRANSFER_READY, LPTransferStateMsg.TransferReadyWithCarrierOn, FsmEnterRTU, LPTransferState.READY_TO_UNLOAD);
          
            //READYTOLOAD
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.READY_TO_LOAD, LPTransferStateMsg.StartAcceptCarrier, FsmEnterTB, LPTransferState.TRANSFER_BLOCKED);
            // Start of acceptance, an arriving carrier or InserviceGoTransferBlock each block a
            // READY_TO_LOAD port, reported as RTLtoTB.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.READY_TO_LOAD, LPTransferStateMsg.CarrierArrived, FsmEnterTB, LPTransferState.TRANSFER_BLOCKED);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.READY_TO_LOAD, LPTransferStateMsg.InserviceGoTransferBlock, FsmEnterTB, LPTransferState.TRANSFER_BLOCKED);
          
            //TransferblockState
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TRANSFER_BLOCKED, LPTransferStateMsg.TransferReadyWithCarrierOn, FsmEnterRTU, LPTransferState.READY_TO_UNLOAD);
            // Leaving TRANSFER_BLOCKED follows the same carrier on/off split; CancelCarrier also
            // goes to READY_TO_UNLOAD, reported as TBtoRTU.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TRANSFER_BLOCKED, LPTransferStateMsg.TransferReadyWithCarrierOff, FsmEnterRTL, LPTransferState.READY_TO_LOAD);
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TRANSFER_BLOCKED, LPTransferStateMsg.CancelCarrier, FsmEnterRTU, LPTransferState.READY_TO_UNLOAD);
         
            //ReadytoUnload
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.READY_TO_UNLOAD, LPTransferStateMsg.StartRemoveCarrier, FsmEnterTB, LPTransferState.TRANSFER_BLOCKED);
            // Start of removal or InserviceGoTransferBlock block a READY_TO_UNLOAD port, reported
            // as RTUtoTB.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.READY_TO_UNLOAD, LPTransferStateMsg.InserviceGoTransferBlock, FsmEnterTB, LPTransferState.TRANSFER_BLOCKED);

            // After a removal the blocked port becomes READY_TO_LOAD, reported as TBtoRTL.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TRANSFER_BLOCKED, LPTransferStateMsg.CarrierRemoved, FsmEnterRTL, LPTransferState.READY_TO_LOAD);
            // A carrier arriving while blocked is accepted with no handler: the state stays
            // TRANSFER_BLOCKED and nothing is reported. Without this entry CheckToPostMessage
            // would return false for it.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.TRANSFER_BLOCKED, LPTransferStateMsg.CarrierArrived, null, LPTransferState.TRANSFER_BLOCKED);
            // Recreating the carrier blocks a READY_TO_UNLOAD port again.
            Transition<LPTransferState, LPTransferStateMsg>(LPTransferState.READY_TO_UNLOAD, LPTransferStateMsg.CarrierRecreate, FsmEnterTB, LPTransferState.TRANSFER_BLOCKED);
            Running = true;
            return true;
        }

        /// <summary>
        /// Returns false and reports nothing when the port's access mode is Auto; otherwise it
        /// raises the same events and controller call as FsmEnterTB.
        /// </summary>
        private bool FsmEnterTBManual(params object[] args)
        {
            if (_loadport.CurrentAccessMode == AccessMode.Auto) return false;
            Util.SerializableDictionary<string, object> reportEvent = new Util.SerializableDictionary<string, object>();
            reportEvent["PortID"] = _loadportID;
            reportEvent["CarrierID"] = _loadport.CurrentCarrierID;
            reportEvent["PortTransferState"] = (int)(LPTransferState.TRANSFER_BLOCKED);

            //from in to manual,raise event<loadport>_LPT_ItoTB
            if (fsm.State == (int)LPTransferState.IN_SERVICE)
            {
                _controller.NotifyEvent("LPT_ItoTB", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_ItoTB", reportEvent);
            }

            //from ready to load to manual
            if (fsm.State == (int)LPTransferState.READY_TO_LOAD)
            {
                _controller.NotifyEvent("LPT_RTLtoTB", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_RTLtoTB", reportEvent);
            }

            //from ready to unload to manual
            if (fsm.State == (int)LPTransferState.READY_TO_UNLOAD)
            {
                _controller.NotifyEvent("LPT_RTUtoTB", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_RTUtoTB", reportEvent);
            }

            _controller.InformTransferStateChanged(_loadportID, LPTransferState.TRANSFER_BLOCKED);
            _controller.InformPostEvent("E87", string.Format("LP{0} transfer state change from {1} to {2}.", _loadportID, (LPTransferState)fsm.State, LPTransferState.TRANSFER_BLOCKED));
            return true;
        }

        private bool FsmHomed(params object[] args)
        {
            return true;
        }
        /// <summary>
        /// Entry handler for the TIMER self-loop in No_state. It posts ChangeServiceToIn when the
        /// port defaults to in service and ChangeServiceToOut otherwise. Both have a transition
        /// registered from No_state (Out through the any-state entry), and the result of the post
        /// is ignored.
        /// </summary>
        private bool FsmInit(params object[] args)
        {
            if (_loadport.IsDefaultInservice)
                CheckToPostMessage((int)LPTransferStateMsg.ChangeServiceToIn);
            else
                CheckToPostMessage((int)LPTransferStateMsg.ChangeServiceToOut);
            return true;
        }

        /// <summary>
        /// Reached only from No_state or OUT_OF_SERVICE, so the else branch is the OtoI case.
        /// Example: port 3 leaving No_state raises LPT_NtoI and LP3_LPT_NtoI.
        /// </summary>
        private bool FsmEnterInSerive(params object[] args)
        {
            Util.SerializableDictionary<string, object> reportEvent = new Util.SerializableDictionary<string, object>();
            reportEvent["PortID"] = _loadportID;
            reportEvent["PortTransferState"] = (int)(LPTransferState.IN_SERVICE);
            if (fsm.State == (int)LPTransferState.No_state)
            {
                _controller.NotifyEvent("LPT_NtoI", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_NtoI", reportEvent);
            }
            else
            {
                _controller.NotifyEvent("LPT_OtoI", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_OtoI", reportEvent);
            }

            _controller.InformPostEvent("E87", string.Format("LP{0} transfer state change from {1} to {2}.", _loadportID, (LPTransferState)fsm.State, LPTransferState.IN_SERVICE));
            _controller.InformTransferStateChanged(_loadportID, LPTransferState.IN_SERVICE);
            return true;
        }
        /// <summary>
        /// Reached from any state. The source chooses NtoO or ItoO. Re-entering from OUT_OF_SERVICE
        /// raises no host event, but the log line is still written. This handler also calls
        /// InformTransferStateChanged.
        /// </summary>
        private bool FsmEnterOutSerive(params object[] args)
        {
            Util.SerializableDictionary<string, object> reportEvent = new Util.SerializableDictionary<string, object>();
            reportEvent["PortID"] = _loadportID;
            reportEvent["PortTransferState"] = (int)(LPTransferState.OUT_OF_SERVICE);
            //from no state to out
            if (fsm.State == (int)LPTransferState.No_state)
            {
                _controller.NotifyEvent("LPT_NtoO", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_NtoO", reportEvent);
            }
            //already out of service
            else if (fsm.State == (int)LPTransferState.OUT_OF_SERVICE)
            {
            }
            else
            {
                // Every other state, IN_SERVICE or any transfer state, is reported as ItoO.
                _controller.NotifyEvent("LPT_ItoO", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_ItoO", reportEvent);
            }
            _controller.InformPostEvent("E87", string.Format("LP{0} transfer state change from {1} to {2}.", _loadportID, (LPTransferState)fsm.State, LPTransferState.OUT_OF_SERVICE));
            _controller.InformTransferStateChanged(_loadportID, LPTransferState.OUT_OF_SERVICE);
            return true;
        }

        //TRANSFER_BLOCKED
        private bool FsmEnterTB(params object[] args)
        {
            // Entry handler for TRANSFER_BLOCKED; unlike the service reports, this one carries the
            // port's current carrier ID. Only IN_SERVICE, READY_TO_LOAD and READY_TO_UNLOAD raise
            // events, which covers each transition registered with this handler.
            Util.SerializableDictionary<string, object> reportEvent = new Util.SerializableDictionary<string, object>();
            reportEvent["PortID"] = _loadportID;
            reportEvent["CarrierID"] = _loadport.CurrentCarrierID;
            reportEvent["PortTransferState"] = (int)(LPTransferState.TRANSFER_BLOCKED);

            //from in service to transferblock
            if (fsm.State == (int)LPTransferState.IN_SERVICE)
            {
                _controller.NotifyEvent("LPT_ItoTB", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_ItoTB", reportEvent);
            }

            //from ready to load to transferblock
            if (fsm.State == (int)LPTransferState.READY_TO_LOAD)
            {
                _controller.NotifyEvent("LPT_RTLtoTB", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_RTLtoTB", reportEvent);
            }

            //from ready to unload to transfer block
            if (fsm.State == (int)LPTransferState.READY_TO_UNLOAD)
            {
                _controller.NotifyEvent("LPT_RTUtoTB", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_RTUtoTB", reportEvent);
            }

            // The controller hears of the change before the log line is written, the reverse of
            // the order in the service and TRANSFER_READY handlers.
            _controller.InformTransferStateChanged(_loadportID, LPTransferState.TRANSFER_BLOCKED);
            _controller.InformPostEvent("E87", string.Format("LP{0} transfer state change from {1} to {2}.", _loadportID, (LPTransferState)fsm.State, LPTransferState.TRANSFER_BLOCKED));
            return true;
        }

        //TRANSFER_READY
        private bool FsmEnterTR(params object[] args)
        {
            // TRANSFER_READY is registered only from IN_SERVICE, so the ItoTR events are raised
            // without checking the source.
            Util.SerializableDictionary<string, object> reportEvent = new Util.SerializableDictionary<string, object>();
            reportEvent["PortID"] = _loadportID;
            reportEvent["PortTransferState"] = (int)(LPTransferState.TRANSFER_READY);

            //from in service to transfer ready
            _controller.NotifyEvent("LPT_ItoTR", reportEvent);
            _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_ItoTR", reportEvent);

            _controller.InformPostEvent("E87", string.Format("LP{0} transfer state change from {1} to {2}.", _loadportID, (LPTransferState)fsm.State, LPTransferState.TRANSFER_READY));
            _controller.InformTransferStateChanged(_loadportID, LPTransferState.TRANSFER_READY);
            return true;
        }

        //READY_TO_LOAD
        private bool FsmEnterRTL(params object[] args)
        {
            // Entry handler for READY_TO_LOAD from TRANSFER_READY or TRANSFER_BLOCKED; its report
            // carries no carrier ID.
            Util.SerializableDictionary<string, object> reportEvent = new Util.SerializableDictionary<string, object>();
            reportEvent["PortID"] = _loadportID;
            reportEvent["PortTransferState"] = (int)(LPTransferState.READY_TO_LOAD);

            //from transfer ready to ready to load
            if (fsm.State == (int)LPTransferState.TRANSFER_READY)
            {
                _controller.NotifyEvent("LPT_TRtoRTL", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_TRtoRTL", reportEvent);
            }

            //from transfer block to ready to load
            if (fsm.State == (int)LPTransferState.TRANSFER_BLOCKED)
            {
                _controller.NotifyEvent("LPT_TBtoRTL", reportEvent);
                _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_TBtoRTL", reportEvent);
            }

            _controller.InformTransferStateChanged(_loadportID, LPTransferState.READY_TO_LOAD);
            _controller.InformPostEvent("E87", string.Format("LP{0} transfer state change from {1} to {2}.", _loadportID, (LPTransferState)fsm.State, LPTransferState.READY_TO_LOAD));
            return true;
        }
        private bool FsmEnterRTU(params object[] args)
        {
            // A caller can pass the carrier ID as the first message argument; it is converted with
            // ToString and used instead of the port's current carrier ID. Example:
            // TransferReadyWithCarrierOn with argument C01, posted in TRANSFER_READY, reports
            // CarrierID C01 in LPT_TRtoRTU. Any further arguments are ignored.
            if (args.Length != 0)
            {
                Util.SerializableDictionary<string, object> reportEventarg = new Util.SerializableDictionary<string, object>();
                reportEventarg["PortID"] = _loadportID;
                reportEventarg["PortTransferState"] = (int)(LPTransferState.READY_TO_UNLOAD);
                reportEventarg["CarrierID"] = args[0].ToString();

                //from transfer ready to ready to unload
                if (fsm.State == (int)LPTransferState.TRANSFER_READY)
                {
                    _controller.NotifyEvent("LPT_TRtoRTU", reportEventarg);
                    _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_TRtoRTU", reportEventarg);
                }
                //from transfer block to ready to unload
                if (fsm.State == (int)LPTransferState.TRANSFER_BLOCKED)
                {
                    _controller.NotifyEvent("LPT_TBtoRTU", reportEventarg);
                    _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_TBtoRTU", reportEventarg);
                }

                _controller.InformTransferStateChanged(_loadportID, LPTransferState.READY_TO_UNLOAD);
                _controller.InformPostEvent("E87", string.Format("LP{0} transfer state change from {1} to {2}.", _loadportID, (LPTransferState)fsm.State, LPTransferState.READY_TO_UNLOAD));
            }
            else
            {
                // With no arguments the report falls back to the port's current carrier ID; the
                // events and controller calls match the branch above.
                Util.SerializableDictionary<string, object> reportEvent = new Util.SerializableDictionary<string, object>();
                reportEvent["PortID"] = _loadportID;
                reportEvent["PortTransferState"] = (int)(LPTransferState.READY_TO_UNLOAD);
                reportEvent["CarrierID"] = _loadport.CurrentCarrierID;
                //from transfer ready to ready to unload
                if (fsm.State == (int)LPTransferState.TRANSFER_READY)
                {
                    _controller.NotifyEvent("LPT_TRtoRTU", reportEvent);
                    _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_TRtoRTU", reportEvent);
                }
                //from transfer block to ready to unload
                if (fsm.State == (int)LPTransferState.TRANSFER_BLOCKED)
                {
                    _controller.NotifyEvent("LPT_TBtoRTU", reportEvent);
                    _controller.NotifyEvent(string.Format("LP{0}_", _loadportID) + "LPT_TBtoRTU", reportEvent);
                }

                _controller.InformTransferStateChanged(_loadportID, LPTransferState.READY_TO_UNLOAD);
                _controller.InformPostEvent("E87", string.Format("LP{0} transfer state change from {1} to {2}.", _loadportID, (LPTransferState)fsm.State, LPTransferState.READY_TO_UNLOAD));
            }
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
        /// Posts only if the current state has a transition for the message; otherwise it returns
        /// false without writing a log line, unlike the carrier ID machine.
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
        /// <summary>
        /// Enum overload with the same check and post, after casting the message to int.
        /// </summary>
        public bool CheckToPostMessage(LPTransferStateMsg tmsg, params object[] args)
        {
            var msg = (int)tmsg;
            if (!fsm.FindTransition(fsm.State, msg))
            {
                return false;
            }
            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;
        }
        #endregion
    }
}
