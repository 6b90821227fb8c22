using System.Collections.Concurrent;

namespace Torrozo.Core.RT.IOCore
{
    /// <summary>
    /// The accessors of one IO type, by full name (module.name).
    /// </summary>
    public class IoTable<T> where T : class
    {
        private readonly ConcurrentDictionary<string, T> _items = new ConcurrentDictionary<string, T>();

        /// <summary>
        /// The accessor of this full name, e.g. "PM1.diShutterOpen"; null when the IO map has none.
        /// </summary>
        public T this[string name] => name != null && _items.TryGetValue(name, out var item) ? item : null;

        internal void Add(string name, T item)
        {
            _items[name] = item;
        }
    }
}
