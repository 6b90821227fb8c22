using MIDEVO.Framework.RT.Core.IoProviders;

namespace Torrozo.Core.RT.IOCore
{
    /// <summary>
    /// A digital input: its value comes from the PLC's change notifications.
    /// </summary>
    public class DIAccessor
    {
        private volatile bool _value;

        public DIAccessor(string name, IoVariable variable)
        {
            Name = name;
            Variable = variable;
        }

        /// <summary>
        /// The full name, module.name, e.g. "PM1.diShutterOpen".
        /// </summary>
        public string Name { get; }

        public IoVariable Variable { get; }

        public bool Value => _value;

        internal void Update(object plcValue)
        {
            _value = (bool)plcValue;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
