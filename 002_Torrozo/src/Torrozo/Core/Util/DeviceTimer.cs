using System.Diagnostics;

namespace Torrozo.Core.Util
{
    /// <summary>
    /// A timer polled by its owner: Start(ms) arms it with a timeout, Start(0) runs it as a
    /// stopwatch that never times out.
    /// </summary>
    public class DeviceTimer
    {
        private readonly Stopwatch _watch = new Stopwatch();
        private double _timeout;

        public void Start(double timeout)
        {
            _timeout = timeout;
            _watch.Restart();
        }

        public void Stop()
        {
            _watch.Reset();
        }

        public bool IsIdle()
        {
            return !_watch.IsRunning;
        }

        public bool IsTimeout()
        {
            return _watch.IsRunning && _timeout > 0 && _watch.ElapsedMilliseconds >= _timeout;
        }

        public double GetElapseTime()
        {
            return _watch.ElapsedMilliseconds;
        }
    }
}
