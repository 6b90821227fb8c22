using Torrozo.Core.Util;

namespace Torrozo.Core.RT.Tolerance
{
    /// <summary>
    /// Watches a value against a band: Trig is true on the one Monitor call at which the value has
    /// been outside [min, max] without a break for the given seconds. RST or Reset starts over.
    /// </summary>
    public class ToleranceChecker
    {
        private readonly DeviceTimer _outOfRangeTimer = new DeviceTimer();
        private readonly R_TRIG _trig = new R_TRIG();
        private double _time;

        public ToleranceChecker()
        {
        }

        public ToleranceChecker(double time)
        {
            _time = time;
        }

        public bool Trig => _trig.Q;

        public bool RST
        {
            set
            {
                if (!value)
                    return;
                _outOfRangeTimer.Stop();
                _trig.RST = true;
            }
        }

        public void Monitor(double value, double min, double max, double time)
        {
            _time = time;
            if (value >= min && value <= max)
            {
                _outOfRangeTimer.Stop();
                _trig.CLK = false;
                return;
            }
            if (_outOfRangeTimer.IsIdle())
                _outOfRangeTimer.Start(0);
            _trig.CLK = _outOfRangeTimer.GetElapseTime() >= _time * 1000;
        }

        public void Reset(double time)
        {
            _time = time;
            RST = true;
        }
    }
}
