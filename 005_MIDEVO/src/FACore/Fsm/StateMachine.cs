using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Torrozo.Core.RT.Log;

namespace FACore.Fsm
{
    /// <summary>
    /// A state machine on its own thread: posted messages are handled one at a time in the order
    /// posted, and when none arrives within the interval it handles FSM_MSG.TIMER. A message runs
    /// the transition the current state (or any state) has for it: the function first, while State
    /// still holds the state being left, then the move to the next state. A function returning
    /// false, or a message with no transition, leaves the state as it is.
    /// </summary>
    public class StateMachine
    {
        private class Step
        {
            public FsmFunc Func;
            public int Next;
        }

        private class EnterExit
        {
            public FsmFunc Enter;
            public int ExitMsg;
            public FsmFunc Exit;
        }

        private readonly Dictionary<int, Dictionary<int, Step>> _transitions = new Dictionary<int, Dictionary<int, Step>>();
        private readonly Dictionary<int, Step> _anyState = new Dictionary<int, Step>();
        private readonly Dictionary<int, EnterExit> _enterExit = new Dictionary<int, EnterExit>();
        private readonly BlockingCollection<KeyValuePair<int, object[]>> _queue = new BlockingCollection<KeyValuePair<int, object[]>>();
        private readonly ConcurrentDictionary<int, int> _pending = new ConcurrentDictionary<int, int>();
        private readonly int _interval;
        private volatile int _state;
        private volatile bool _stopped;

        public StateMachine(string name, int initState, int interval)
        {
            Name = name;
            _state = initState;
            _interval = interval;
        }

        public string Name { get; }

        public int State
        {
            get { return _state; }
        }

        /// <summary>
        /// Whether the state, or any state, has a transition for the message.
        /// </summary>
        public bool FindTransition(int state, int msg)
        {
            lock (_transitions)
                return (_transitions.TryGetValue(state, out var steps) && steps.ContainsKey(msg)) || _anyState.ContainsKey(msg);
        }

        public void PostMsg(int msg, params object[] args)
        {
            _pending.AddOrUpdate(msg, 1, (key, count) => count + 1);
            _queue.Add(new KeyValuePair<int, object[]>(msg, args ?? new object[0]));
        }

        /// <summary>
        /// True when no posted msg is still waiting to be handled.
        /// </summary>
        public bool CheckExecuted(int msg)
        {
            return !_pending.TryGetValue(msg, out int count) || count == 0;
        }

        internal void AddTransition(int state, int msg, FsmFunc func, int next)
        {
            lock (_transitions)
            {
                if (!_transitions.ContainsKey(state))
                    _transitions[state] = new Dictionary<int, Step>();
                _transitions[state][msg] = new Step { Func = func, Next = next };
            }
        }

        internal void AddAnyStateTransition(int msg, FsmFunc func, int next)
        {
            lock (_transitions)
                _anyState[msg] = new Step { Func = func, Next = next };
        }

        internal void AddEnterExit(int state, FsmFunc enter, int exitMsg, FsmFunc exit)
        {
            lock (_transitions)
                _enterExit[state] = new EnterExit { Enter = enter, ExitMsg = exitMsg, Exit = exit };
        }

        /// <summary>
        /// Enters the initial state (running its enter function) and starts the thread; messages
        /// are handled while running() is true.
        /// </summary>
        internal void Start(Func<bool> running)
        {
            Run(Hook(_state)?.Enter, new object[0]);
            new Thread(() => Loop(running)) { Name = Name, IsBackground = true }.Start();
        }

        internal void Stop()
        {
            _stopped = true;
        }

        private void Loop(Func<bool> running)
        {
            while (!_stopped)
            {
                if (!running())
                {
                    Thread.Sleep(_interval);
                    continue;
                }
                if (_queue.TryTake(out var msg, _interval))
                {
                    _pending.AddOrUpdate(msg.Key, 0, (key, count) => count - 1);
                    Handle(msg.Key, msg.Value);
                }
                else if (!_stopped)
                {
                    Handle((int)FSM_MSG.TIMER, new object[0]);
                }
            }
        }

        /// <summary>
        /// Leaving a state runs its exit function; entering one from another state by a transition
        /// without a function of its own runs its enter function. The state's exit message runs
        /// its exit function in place.
        /// </summary>
        private void Handle(int msg, object[] args)
        {
            Step step;
            lock (_transitions)
            {
                if (!(_transitions.TryGetValue(_state, out var steps) && steps.TryGetValue(msg, out step)) && !_anyState.TryGetValue(msg, out step))
                    step = null;
            }
            EnterExit hook = Hook(_state);
            if (step == null)
            {
                if (hook != null && hook.ExitMsg == msg)
                    Run(hook.Exit, args);
                return;
            }
            if (!Run(step.Func, args) || step.Next == _state)
                return;
            Run(hook?.Exit, args);
            _state = step.Next;
            if (step.Func == null)
                Run(Hook(_state)?.Enter, args);
        }

        private EnterExit Hook(int state)
        {
            lock (_transitions)
                return _enterExit.TryGetValue(state, out var hook) ? hook : null;
        }

        private bool Run(FsmFunc func, object[] args)
        {
            if (func == null)
                return true;
            try
            {
                return func(args);
            }
            catch (Exception ex)
            {
                LOG.Error(Name + " state machine error: " + ex.Message, ex);
                return false;
            }
        }
    }

    /// <summary>
    /// A state machine named for the entity type T that owns it.
    /// </summary>
    public class StateMachine<T> : StateMachine
    {
        public StateMachine(string name, int initState, int interval) : base(name, initState, interval)
        {
        }
    }
}
