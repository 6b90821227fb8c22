/*
 * Runs an access mode state machine for one load port. It starts in No_state and picks Manual or
 * Auto from a stored configuration value. After that it switches between the two on GoManual or
 * GoAuto messages from any state. Each switch raises an event naming the prior and new mode, logs
 * it, writes the new mode back to configuration when that key exists, and sets the mode and E84
 * hand-off flag on the load port object. The current mode is published through DATA as an integer
 * and as text.
 */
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
    public class E87_AccessModeStataMachine : Entity, IEntity
    {
        #region Constructor

        public string Name;
        private CarrierOnLPObject _loadport;
        private int _loadportID { get { return _loadport.PortID; } }
        /// <summary>
        /// Mode that FsmInit acts on at the next init tick; each mode handler overwrites it with
        /// the mode just entered.
        /// </summary>
        private AccessMode defaultmode;

        #endregion

        #region Public API

        public AccessMode LPaccessmode
        {
            get { return (AccessMode)fsm.State; }
        }

        public enum AccessModeMsg
        {
            GoManual,
            GoAuto
        }

        public E87_AccessModeStataMachine(string name, CarrierOnLPObject lp)
        {
            _loadport = lp;
            Name = name;
            // Uses the AccessMode value 0 when the "FA.<Name>DefaultAccessMode" key is absent.
            defaultmode = SC.ContainsItem("FA." + Name + "DefaultAccessMode") ? (AccessMode)SC.GetValue<int>("FA." + Name + "DefaultAccessMode") : 0;
            fsm = new StateMachine<E87_AccessModeStataMachine>(name + "AccessMode", (int)AccessMode.No_state, 500);
        }
        #endregion
        protected override bool Init()
        {
            #region define major work functions
            EnterExitTransition((int)AccessMode.No_state, null, (int)FSM_MSG.ANY_MESSAGE, null);
            // While in No_state, each timer message runs FsmInit, which posts a mode message; the
            // state stays No_state until that message is handled.
            Transition<AccessMode, FSM_MSG>(AccessMode.No_state, FSM_MSG.TIMER, FsmInit, AccessMode.No_state);
            // Any-state transitions also fire when already in the target mode; the handlers then
            // raise no event because neither prior-state check matches.
            AnyStateTransition<AccessMode, AccessModeMsg>(AccessModeMsg.GoManual, FsmEnterManual, AccessMode.Manual);
            AnyStateTransition<AccessMode, AccessModeMsg>(AccessModeMsg.GoAuto, FsmEnterAuto, AccessMode.Auto);

            DATA.Subscribe(Name + ".intAccessMode", () => (int)fsm.State);
            DATA.Subscribe(Name + ".AccessMode", () => ((AccessMode)fsm.State).ToString());
            this.Running = true;
            #endregion

            #region define state transfer
          
            #endregion


            return true;
        }

        private bool FsmInit(object[] objects)
        {
            if (defaultmode == AccessMode.Auto)
            {
                this.CheckToPostMessage((int)AccessModeMsg.GoAuto);
            }
            if (defaultmode == AccessMode.Manual)
            {
                this.CheckToPostMessage((int)AccessModeMsg.GoManual);
            }
            return true;
        }

        private R_TRIG _transitionTrig = new R_TRIG();

        private bool FsmEnterManual(object[] objects)
        {
            SerializableDictionary<string, object> d = new SerializableDictionary<string, object>();
            d["PortID"] = _loadportID;
            d["AccessMode"] = (int)AccessMode.Manual;
            
            // fsm.State is read as the mode being left, so Auto gives AM_AtoM, No_state gives
            // AM_NtoM, and Manual to Manual notifies nothing.
            if (fsm.State == (int)AccessMode.Auto)
            {
                 EV.Notify("AM_AtoM", d);
                 EV.PostInfoLog("FA", string.Format("{0} access mode change from {1} to Manual.", Name, (AccessMode)fsm.State));

            } if (fsm.State == (int)(AccessMode.No_state))
            {
                EV.Notify("AM_NtoM", d);
                EV.PostInfoLog("FA", string.Format("{0} access mode change from {1} to Manual.", Name, (AccessMode)fsm.State));

            }
            // Writes only an existing key, so a port without the setting keeps no stored choice
            // and falls back again on the next construction.
            if (SC.ContainsItem("FA." + Name + "DefaultAccessMode"))
                SC.SetItemValue("FA." + Name + "DefaultAccessMode", (int)AccessMode.Manual);

            defaultmode = AccessMode.Manual;
            // Manual turns off both the load port access mode flag and E84 hand-off; FsmEnterAuto
            // turns both on.
            _loadport.SetLPAccessMode(false);
            _loadport.SetE84HandOff(false);
            return true;
        }

        private bool FsmEnterAuto(object[] objects)
        {

            SerializableDictionary<string, object> d = new SerializableDictionary<string, object>();
            d["PortID"] = _loadportID;
            d["AccessMode"] = (int)AccessMode.Auto;
            // Mirrors FsmEnterManual: Manual gives AM_MtoA, No_state gives AM_NtoA, and Auto to
            // Auto notifies nothing.
            if (fsm.State == (int)AccessMode.Manual)
            {
                EV.Notify("AM_MtoA", d);
                EV.PostInfoLog("FA", string.Format("{0} access mode change from {1} to Auto.", Name, (AccessMode)fsm.State));

            } if (fsm.State == (int)(AccessMode.No_state))
            {
                EV.Notify("AM_NtoA", d);
                EV.PostInfoLog("FA", string.Format("{0} access mode change from {1} to Auto.", Name, (AccessMode)fsm.State));

            }
            if (SC.ContainsItem("FA." + Name + "DefaultAccessMode"))
                SC.SetItemValue("FA." + Name + "DefaultAccessMode", (int)AccessMode.Auto);

            defaultmode = AccessMode.Auto;
            _loadport.SetLPAccessMode(true);
            _loadport.SetE84HandOff(true);
            return true;
        }

        #region fsm output

        /// <summary>
        /// Refuses every message with a null reason.
        /// </summary>
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = null;
            return false;
        }

        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // Returns false without posting when the current state has no transition for the
            // message.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;

            // Resets the rising-edge trigger before each accepted post.
            _transitionTrig.RST = true;

            fsm.PostMsg(msg, args);
            return true;
        }
        #endregion

    }
}
