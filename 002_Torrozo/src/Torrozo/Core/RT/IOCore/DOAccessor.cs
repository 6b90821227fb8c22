using System.Threading.Tasks;
using MIDEVO.Framework.RT.Core.IoProviders;

namespace Torrozo.Core.RT.IOCore
{
    /// <summary>
    /// A digital output: a value set is written to its PLC symbol and kept once the PLC took it.
    /// </summary>
    public class DOAccessor
    {
        private volatile bool _value;

        public DOAccessor(string name, IoVariable variable)
        {
            Name = name;
            Variable = variable;
        }

        /// <summary>
        /// The full name, module.name, e.g. "PM1.doShutterOpen".
        /// </summary>
        public string Name { get; }

        public IoVariable Variable { get; }

        public bool Value
        {
            get { return _value; }
            set { SetValue(value, out _); }
        }

        /// <summary>
        /// Writes the value to the PLC; false with the reason when the PLC did not take it.
        /// This program has no interlock rules, so isCheckInterlock changes nothing.
        /// </summary>
        public bool SetValue(bool value, out string reason, bool isCheckInterlock = true)
        {
            if (!IO.Write(Name, Variable, value, out reason))
                return false;
            _value = value;
            return true;
        }

        /// <summary>
        /// Sets the value, and its opposite once the milliseconds have passed.
        /// </summary>
        public bool SetPulseValue(bool value, int milliseconds, bool isCheckInterlock = true)
        {
            if (!SetValue(value, out _, isCheckInterlock))
                return false;
            Task.Delay(milliseconds).ContinueWith(t => SetValue(!value, out _, isCheckInterlock));
            return true;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
