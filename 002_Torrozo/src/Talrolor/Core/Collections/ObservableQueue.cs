/*
 * A bounded queue that raises an event for every removal and addition, so a listener can mirror it
 * item by item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Talrolor.Core.Collections
{
    /// <summary>
    /// A queue of at most Capacity items: enqueuing into a full queue drops the oldest item. Each
    /// change raises CollectionChanged.
    /// </summary>
    public class ObservableQueue<T> : IEnumerable<T>, INotifyCollectionChanged
    {
        private readonly Queue<T> _queue = new Queue<T>();

        public ObservableQueue(int capacity)
        {
            Capacity = capacity;
        }

        public int Capacity { get; }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public void Enqueue(T item)
        {
            // When the queue is full, the oldest item goes first and a Remove at index 0 is raised
            // before the Add. With capacity 3 holding a, b, c, enqueuing d removes a, then adds d
            // at index 2.
            if (_queue.Count >= Capacity)
            {
                T oldest = _queue.Dequeue();
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, oldest, 0));
            }
            _queue.Enqueue(item);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, _queue.Count - 1));
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates oldest first; changing the queue during enumeration throws, as Queue<T>
            // does.
            return _queue.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
