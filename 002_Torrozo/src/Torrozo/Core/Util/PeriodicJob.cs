/*
 * The thread starts in the constructor but blocks on _running until Start. Pause holds it at the
 * top of the next loop pass. Stop sets both events so a paused thread wakes and exits. A false
 * return or Stop ends the thread for good; an exception is only logged.
 */
using System;
using System.Threading;
using Torrozo.Core.RT.Log;

namespace Torrozo.Core.Util
{
    /// <summary>
    /// Calls a function on its own thread every interval, for as long as the function returns true
    /// and the job is not stopped.
    /// </summary>
    public class PeriodicJob
    {
        private readonly Func<bool> _func;
        private readonly Thread _thread;
        private readonly ManualResetEvent _running = new ManualResetEvent(false);
        private readonly ManualResetEvent _stop = new ManualResetEvent(false);
        /// <summary>
        /// Milliseconds, read at each wait, so ChangeInterval applies from the next wait.
        /// </summary>
        private int _interval;

        public PeriodicJob(int interval, Func<bool> func, string name, bool isStartNow = false, bool isBackground = true)
        {
            _interval = interval;
            _func = func;
            _thread = new Thread(Run) { Name = name, IsBackground = isBackground };
            _thread.Start();
            if (isStartNow)
                Start();
        }

        public void Start()
        {
            _running.Set();
        }

        public void Pause()
        {
            _running.Reset();
        }

        public void Stop()
        {
            _stop.Set();
            _running.Set();
            // Joining its own thread from inside the function would never return. Otherwise it
            // waits at most max(1000, 2×interval) ms; 800 gives 1600.
            if (_thread != Thread.CurrentThread)
                _thread.Join(Math.Max(1000, _interval * 2));
        }

        public void ChangeInterval(int interval)
        {
            _interval = interval;
        }

        private void Run()
        {
            while (_running.WaitOne() && !_stop.WaitOne(0))
            {
                try
                {
                    if (!_func())
                        break;
                }
                catch (Exception ex)
                {
                    LOG.Error(_thread.Name + " periodic job error: " + ex.Message, ex);
                }

                // Waiting on _stop instead of sleeping lets Stop end the wait at once.
                if (_stop.WaitOne(_interval))
                    break;
            }
        }
    }
}
