using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace FACore.Util
{
    /// <summary>
    /// The same shared instance as Torrozo.Core.Util.Singleton&lt;T&gt;.
    /// </summary>
    public class Singleton<T> : Torrozo.Core.Util.Singleton<T> where T : class, new()
    {
    }

    /// <summary>
    /// Torrozo.Core.Util.R_TRIG under the FA name.
    /// </summary>
    public class R_TRIG : Torrozo.Core.Util.R_TRIG
    {
    }

    /// <summary>
    /// Torrozo.Core.Util.PeriodicJob under the FA name.
    /// </summary>
    public class PeriodicJob : Torrozo.Core.Util.PeriodicJob
    {
        public PeriodicJob(int interval, Func<bool> func, string name, bool isStartNow = false, bool isBackground = true)
            : base(interval, func, name, isStartNow, isBackground)
        {
        }
    }

    /// <summary>
    /// Torrozo.Common.Util.PathManager under the FA name.
    /// </summary>
    public static class PathManager
    {
        public static string GetLogDir()
        {
            return Torrozo.Common.Util.PathManager.GetLogDir();
        }

        public static string GetDirectory(string name)
        {
            return Torrozo.Common.Util.PathManager.GetDirectory(name);
        }
    }

    /// <summary>
    /// Name/value pairs handed to the host with an event.
    /// </summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }

    /// <summary>
    /// A thread-safe queue holding at most its capacity: a new item past it drops the oldest.
    /// </summary>
    public class FixSizeQueue<T>
    {
        private readonly ConcurrentQueue<T> _queue = new ConcurrentQueue<T>();
        private readonly int _capacity;

        public FixSizeQueue(int capacity)
        {
            _capacity = capacity;
        }

        public void Enqueue(T item)
        {
            _queue.Enqueue(item);
            while (_queue.Count > _capacity && _queue.TryDequeue(out T _))
            {
            }
        }

        public bool TryDequeue(out T item)
        {
            return _queue.TryDequeue(out item);
        }
    }
}
