using System;

namespace FACore.Fsm
{
    /// <summary>
    /// Base of the FA state machines: a subclass creates fsm, registers its transitions in Init and
    /// sets Running; Initialize then starts the machine in its initial state.
    /// </summary>
    public class Entity
    {
        protected StateMachine fsm;

        /// <summary>
        /// Messages are handled only while Running is true.
        /// </summary>
        public bool Running { get; protected set; }

        public bool Initialize()
        {
            if (!Init())
                return false;
            fsm.Start(() => Running);
            return true;
        }

        public void Terminate()
        {
            Running = false;
            fsm?.Stop();
        }

        public void PostMsg<T>(T msg, params object[] args) where T : struct
        {
            fsm.PostMsg(Convert.ToInt32(msg), args);
        }

        protected virtual bool Init()
        {
            return true;
        }

        protected void Transition<TState, TMsg>(TState state, TMsg msg, FsmFunc func, TState next)
        {
            fsm.AddTransition(Convert.ToInt32(state), Convert.ToInt32(msg), func, Convert.ToInt32(next));
        }

        protected void AnyStateTransition<TState, TMsg>(TMsg msg, FsmFunc func, TState next)
        {
            fsm.AddAnyStateTransition(Convert.ToInt32(msg), func, Convert.ToInt32(next));
        }

        /// <summary>
        /// The state's enter function, run when the machine starts in it or a transition without a
        /// function of its own enters it, and its exit function, run when it is left or receives
        /// msg.
        /// </summary>
        protected void EnterExitTransition(int state, FsmFunc enter, int msg = (int)FSM_MSG.NONE, FsmFunc exit = null)
        {
            fsm.AddEnterExit(state, enter, msg, exit);
        }
    }
}
