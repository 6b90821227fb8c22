/*
 * Tracks whether a load port is in manual or automatic access mode with a state machine that
 * starts in No_state and leaves it by itself. The constructor reads the start-up mode from
 * configuration. FsmInit then posts GoAuto or GoManual, and both messages are accepted from any
 * state. Each mode entry raises a change event, writes the mode back to configuration when the key
 * exists, and switches the port's access light and E84 hand-off. The mode is published under the
 * entity name as a number and as text.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.Fsm;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.LoadPorts.LoadPortBase;

namespace FACore.E87FA
{
    public class E87_AccessModeStateMachine<T> : Entity, IEntity
        where T : class, ILoadPort
    {
        #region Definitions

        public enum AccessModeMsg
        {
            GoManual = 0,
            GoAuto = 1,
        }


        #endregion

        #region Member variables

        private CarrierOnLPObject<T> _loadport;
        private int _loadportID { get { return _loadport.PortID; } }
        public string Name;
        /// <summary>
        /// Start-up mode, updated on each later mode entry so it matches what was last written to
        /// configuration.
        /// </summary>
        private AccessMode defaultmode;
        public AccessMode LPaccessmode { get { return (AccessMode)fsm.State; } }
        private R_TRIG _transitionTrig = new R_TRIG();

        #endregion

        public E87_AccessModeStateMachine(string name, CarrierOnLPObject<T> lp)
        {
            _loadport = lp;
            Name = name;
            // The key has no separator after Name, so Name "LP1" gives "FA.LP1DefaultAccessMode".
            // A missing key falls back to Manual, and a stored integer is cast without any range
            // check.
            defaultmode = SC.ContainsItem("FA." + Name + "DefaultAccessMode") ? (AccessMode)SC.GetValue<int>("FA." + Name + "DefaultAccessMode") : AccessMode.Manual;
            fsm = new StateMachine<E87_AccessModeStateMachine<T>>(name + "AccessMode", (int)AccessMode.No_state, 500);
        }

        protected override bool Init()
        {

            EnterExitTransition((int)AccessMode.No_state, null, (int)FSM_MSG.NONE, null);

            // Each TIMER message handled in No_state runs FsmInit and stays in No_state, so the
            // mode request is made again until a posted mode message moves the machine.
            Transition<AccessMode,FSM_MSG>(AccessMode.No_state, FSM_MSG.TIMER, FsmInit, AccessMode.No_state);

            // These are any-state transitions, so GoManual is accepted even in Manual. Re-entering
            // the same mode raises no event, because neither from-state check matches, but it
            // still rewrites configuration and the port outputs.
            AnyStateTransition<AccessMode, AccessModeMsg>(AccessModeMsg.GoManual, FsmEnterManual, AccessMode.Manual);
            AnyStateTransition<AccessMode, AccessModeMsg>(AccessModeMsg.GoAuto, FsmEnterAuto, AccessMode.Auto);

            // Both getters read fsm.State when queried, and SaveDB is passed to the data center.
            DATA.Subscribe(Name + ".intAccessMode", () => (int)fsm.State, SubscriptionAttribute.FLAG.SaveDB);
            DATA.Subscribe(Name + ".AccessMode", () => ((AccessMode)fsm.State).ToString(), SubscriptionAttribute.FLAG.SaveDB);

            Running = true;
            return true;
        }

        private bool FsmInit(params object[] objects)
        {
            // A configured value that is neither Auto nor Manual posts nothing, which leaves the
            // machine in No_state.
            if(defaultmode == AccessMode.Auto)
            {
                CheckToPostMessage((int)AccessModeMsg.GoAuto);
            }
            if (defaultmode == AccessMode.Manual)
            {
                CheckToPostMessage((int)AccessModeMsg.GoManual);
            }
            return true;
        }
        private bool FsmEnterManual(params object[] objects)
        {
            SerializableDictionary<string, object> dictionary = new SerializableDictionary<string, object>();
            dictionary["PortID"] = _loadportID;
            dictionary["AccessMode"] = AccessMode.Manual;
            // The state being left picks the event: No_state gives AM_NtoM, Auto gives AM_AtoM,
            // and Manual gives none.
            if (fsm.State == (int)AccessMode.No_state)
                EV.Notify("AM_NtoM", dictionary);
            if (fsm.State == (int)AccessMode.Auto)
                EV.Notify("AM_AtoM", dictionary);
            // Only an existing key is updated, so a port without the key always starts in Manual.
            if (SC.ContainsItem("FA." + Name + "DefaultAccessMode"))
                SC.SetItemValue("FA." + Name + "DefaultAccessMode", (int)AccessMode.Manual);
            defaultmode = AccessMode.Manual;
            _loadport.SetLightAccessMode(false);
            _loadport.SetE84HandOff(false);
            return true;
        }
        private bool FsmEnterAuto(params object[] objects)
        {
            SerializableDictionary<string, object> dictionary = new SerializableDictionary<string, object>();
            dictionary["PortID"] = _loadportID;
            dictionary["AccessMode"] = AccessMode.Auto;

            if (fsm.State == (int)AccessMode.No_state)
                EV.Notify("AM_NtoA", dictionary);
            if (fsm.State == (int)AccessMode.Manual)
                EV.Notify("AM_MtoA", dictionary);
            if (SC.ContainsItem("FA." + Name + "DefaultAccessMode"))
                SC.SetItemValue("FA." + Name + "DefaultAccessMode", (int)AccessMode.Auto);
            defaultmode = AccessMode.Auto;
            _loadport.SetLightAccessMode(true);
            _loadport.SetE84HandOff(true);
            return true;
        }


        #region IEntity methods

        /// <summary>
        /// Always reports false with a null reason.
        /// </summary>
        public bool Check(int msg, out string reason, params object[] args)
        {
            reason = null;
            return false;
        }
        public bool CheckToPostMessage(int msg, params object[] args)
        {
            // Returns false without posting when no transition exists from the current state for
            // msg. Otherwise it resets the trigger and hands msg and args to fsm.PostMsg.
            if (!fsm.FindTransition(fsm.State, msg))
                return false;
            _transitionTrig.RST = true;
            fsm.PostMsg(msg, args);
            return true;
        }

        #endregion

    }

}
