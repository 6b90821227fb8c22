namespace Torrozo.Core.Util
{
    /// <summary>
    /// Rising edge: Q is true for the one CLK assignment that turns the input from false to true.
    /// M holds the last input.
    /// </summary>
    public class R_TRIG
    {
        public bool Q { get; private set; }
        public bool M { get; private set; }

        public bool CLK
        {
            get { return M; }
            set
            {
                Q = value && !M;
                M = value;
            }
        }

        public bool RST
        {
            set
            {
                Q = false;
                M = false;
            }
        }
    }

    /// <summary>
    /// Rising or falling edge: R is the rising edge, T the falling one.
    /// </summary>
    public class RD_TRIG
    {
        private bool _last;

        public bool R { get; private set; }
        public bool T { get; private set; }

        public bool CLK
        {
            get { return _last; }
            set
            {
                R = value && !_last;
                T = !value && _last;
                _last = value;
            }
        }
    }
}
