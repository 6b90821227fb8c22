using MIDEVO.Framework.RT.Core.IoProviders;

namespace Torrozo.Core.RT.IOCore
{
    /// <summary>
    /// An analog output, an INT (2 bytes) or a REAL (4 bytes) in the PLC: a value set is written to
    /// its PLC symbol in that type and kept once the PLC took it.
    /// </summary>
    public class AOAccessor
    {
        private volatile float _value;

        public AOAccessor(string name, IoVariable variable)
        {
            Name = name;
            Variable = variable;
        }

        /// <summary>
        /// The full name, module.name, e.g. "PM1.aoHeaterSetPoint".
        /// </summary>
        public string Name { get; }

        public IoVariable Variable { get; }

        public short Value
        {
            get { return (short)_value; }
            set { Write(value); }
        }

        public float FloatValue
        {
            get { return _value; }
            set { Write(value); }
        }

        private void Write(float value)
        {
            object plcValue = Variable.Length == 4 ? (object)value : (short)value;
            if (IO.Write(Name, Variable, plcValue, out _))
                _value = value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
