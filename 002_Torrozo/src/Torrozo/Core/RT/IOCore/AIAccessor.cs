using System;
using MIDEVO.Framework.RT.Core.IoProviders;

namespace Torrozo.Core.RT.IOCore
{
    /// <summary>
    /// An analog input, an INT (2 bytes) or a REAL (4 bytes) in the PLC: its value comes from the
    /// PLC's change notifications.
    /// </summary>
    public class AIAccessor
    {
        private volatile float _value;

        public AIAccessor(string name, IoVariable variable)
        {
            Name = name;
            Variable = variable;
        }

        /// <summary>
        /// The full name, module.name, e.g. "PM1.aiChamberPressure".
        /// </summary>
        public string Name { get; }

        public IoVariable Variable { get; }

        public short Value => (short)_value;

        public float FloatValue => _value;

        /// <summary>
        /// A REAL arrives as a float, an INT as its two bytes.
        /// </summary>
        internal void Update(object plcValue)
        {
            _value = plcValue is float f ? f : BitConverter.ToInt16((byte[])plcValue, 0);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
