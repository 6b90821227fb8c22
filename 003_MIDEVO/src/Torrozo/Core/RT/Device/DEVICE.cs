using System.Collections.Generic;

namespace Torrozo.Core.RT.Device
{
    /// <summary>
    /// The devices of the RT by name (module.name), as the start registered them.
    /// </summary>
    public static class DEVICE
    {
        private static readonly Dictionary<string, IDevice> _devices = new Dictionary<string, IDevice>();
        private static readonly object _locker = new object();

        public static void Register(string name, IDevice device)
        {
            lock (_locker)
                _devices[name] = device;
        }

        /// <summary>
        /// The device of this name; null when none is registered.
        /// </summary>
        public static IDevice GetDevice(string name)
        {
            lock (_locker)
                return _devices.TryGetValue(name, out var device) ? device : null;
        }

        /// <summary>
        /// The device of this name as T; default when none is registered or it is no T.
        /// </summary>
        public static T GetDevice<T>(string name)
        {
            return GetDevice(name) is T device ? device : default(T);
        }
    }
}
