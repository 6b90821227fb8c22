/*
 * Wraps Queue, List and Dictionary so that most members run inside one section of a per-instance
 * ReaderWriterLockSlim: reads open a ReadLock and changes open a WriteLock. Each lock helper
 * acquires in its constructor and releases in Dispose, so each using block brackets exactly one
 * operation. Each lock is created with recursion allowed, which lets GetEnumerator take a second
 * read lock while it still holds the first, and lets KeyCollection read Keys under a lock it
 * already holds. Enumerators keep a read lock until they are disposed, so writers wait for open
 * enumerations. The serializable list and dictionary rebuild their lock after deserialization.
 */
namespace MIDEVO.Framework.FA.Core.ConcurrentCollections
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Threading;

    /// <summary>
    /// Forwards every enumeration call to the wrapped enumerator and owns the read lock handed in,
    /// so that lock lasts for the whole enumeration rather than for one call.
    /// </summary>
    public class SafeEnumerator<T> : IEnumerator<T>
    {
        private readonly IEnumerator<T> m_Inner;
        private readonly ReadLock _lock;

        public SafeEnumerator(IEnumerator<T> inner, ReadLock @lock)
        {
            _lock = @lock;
            m_Inner = inner;
        }

        /// <summary>
        /// Releases only the read lock given to the constructor. An enumerator that is never
        /// disposed leaves the lock held and blocks every writer; foreach disposes it
        /// automatically. ReaderWriterLockSlim locks belong to the thread that took them, so
        /// dispose on the thread that enumerated.
        /// </summary>
        public void Dispose()
        {
            _lock.Dispose();
        }

        public bool MoveNext()
        {
            return m_Inner.MoveNext();
        }

        public void Reset()
        {
            m_Inner.Reset();
        }

        public T Current
        {
            get { return m_Inner.Current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }
    }

    /// <summary>
    /// FIFO queue guarded by its own recursive reader/writer lock; unlike the list and dictionary
    /// below, it is not marked serializable.
    /// </summary>
    public class ThreadSafeQueue<T> : IEnumerable<T>
    {
        private readonly Queue<T> _queue;
        /// <summary>
        /// Recursion must be allowed because GetEnumerator takes a read lock while the same thread
        /// already holds one.
        /// </summary>
        private ReaderWriterLockSlim _lock = Locks.GetLockInstance(LockRecursionPolicy.SupportsRecursion);

        public ThreadSafeQueue(IEnumerable<T> collection)
        {
            _queue = new Queue<T>(collection);
        }

        public ThreadSafeQueue()
        {
            _queue = new Queue<T>();
        }

        public ThreadSafeQueue(int capacity)
        {
            _queue = new Queue<T>(capacity);
        }

        /// <summary>
        /// The outer ReadLock is released when the method returns, but the second one passed to
        /// SafeEnumerator stays held until the caller disposes the enumerator.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            using (new ReadLock(_lock))
            {
                return new SafeEnumerator<T>(_queue.GetEnumerator(), new ReadLock(_lock));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count
        {
            get
            {
                using (new ReadLock(_lock))
                {
                    return _queue.Count;
                }
            }
        }

        public void Clear()
        {
            using (new WriteLock(_lock))
            {
                _queue.Clear();
            }
        }

        public bool Contains(T item)
        {
            using (new ReadLock(_lock))
            {
                return _queue.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            using (new ReadLock(_lock))
            {
                _queue.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// On an empty queue, Queue.Dequeue throws InvalidOperationException, and the using block
        /// still releases the write lock. Checking Count and then calling Dequeue uses two separate
        /// lock sections, so another thread can take the item in between.
        /// </summary>
        public T Dequeue()
        {
            using (new WriteLock(_lock))
            {
                return _queue.Dequeue();
            }
        }

        public void Enqueue(T item)
        {
            using (new WriteLock(_lock))
            {
                _queue.Enqueue(item);
            }
        }

        /// <summary>
        /// Takes the write lock rather than a read lock, so it also waits for any open enumerator.
        /// Like Dequeue, it throws on an empty queue.
        /// </summary>
        public T Peek()
        {
            using (new WriteLock(_lock))
            {
                return _queue.Peek();
            }
        }

        /// <summary>
        /// Returns a new array in dequeue order, taken as a snapshot that later queue changes do
        /// not affect.
        /// </summary>
        public T[] ToArray()
        {
            using (new WriteLock(_lock))
            {
                return _queue.ToArray();
            }
        }

        public void TrimExcess()
        {
            using (new WriteLock(_lock))
            {
                _queue.TrimExcess();
            }
        }
    }

    /// <summary>
    /// Serializable list guarded in the same way. It adds the List-style search, sort, range and
    /// conversion helpers, each wrapped in the matching read or write lock.
    /// </summary>
    [Serializable]
    public class ThreadSafeList<T> : IList<T>
    {
        private readonly List<T> _list;
        /// <summary>
        /// The lock is not serialized, so after deserialization _lock would be null until
        /// OnDeserialized assigns a new one.
        /// </summary>
        [NonSerialized]
        private ReaderWriterLockSlim _lock = Locks.GetLockInstance(LockRecursionPolicy.SupportsRecursion);

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            _lock = Locks.GetLockInstance(LockRecursionPolicy.SupportsRecursion);
        }

        public ThreadSafeList(IEnumerable<T> collection)
        {
            _list = new List<T>(collection);
        }

        public ThreadSafeList()
        {
            _list = new List<T>();
        }

        /// <summary>
        /// Sets Capacity after the list is created. A negative value makes the List setter throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ThreadSafeList(int capacity)
        {
            _list = new List<T>();
            _list.Capacity = capacity;
        }

        /// <summary>
        /// As with the queue, the returned enumerator holds a read lock until it is disposed, so
        /// writers on other threads wait until the foreach ends.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            using (new ReadLock(_lock))
            {
                return new SafeEnumerator<T>(_list.GetEnumerator(), new ReadLock(_lock));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(T item)
        {
            using (new WriteLock(_lock))
            {
                _list.Add(item);
            }
        }

        public void Clear()
        {
            using (new WriteLock(_lock))
            {
                _list.Clear();
            }
        }

        public bool Contains(T item)
        {
            using (new ReadLock(_lock))
            {
                return _list.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            using (new ReadLock(_lock))
            {
                _list.CopyTo(array, arrayIndex);
            }
        }

        public bool Remove(T item)
        {
            using (new WriteLock(_lock))
            {
                return _list.Remove(item);
            }
        }

        public int Count
        {
            get
            {
                using (new ReadLock(_lock))
                {
                    return _list.Count;
                }
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(T item)
        {
            using (new ReadLock(_lock))
            {
                return _list.IndexOf(item);
            }
        }

        public void Insert(int index, T item)
        {
            using (new WriteLock(_lock))
            {
                _list.Insert(index, item);
            }
        }

        /// <summary>
        /// An index at or past Count is ignored without error, so RemoveAt(5) on a three-item list
        /// does nothing. A negative index still reaches List.RemoveAt, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveAt(int index)
        {
            using (new WriteLock(_lock))
            {
                if (index < _list.Count)
                {
                    _list.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// The get and the set are separate lock sections. In list[i] = list[i] + 1, another thread
        /// can change the element between the read and the write.
        /// </summary>
        public T this[int index]
        {
            get
            {
                using (new ReadLock(_lock))
                {
                    return _list[index];
                }
            }
            set
            {
                using (new WriteLock(_lock))
                {
                    _list[index] = value;
                }
            }
        }

        /// <summary>
        /// The whole collection is appended under one write lock, so readers never see a partial
        /// append.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            using (new WriteLock(_lock))
            {
                _list.AddRange(collection);
            }
        }

        /// <summary>
        /// The result is only meaningful if the list is already sorted by the same ordering. A miss
        /// returns the bitwise complement of the insertion point, e.g. -3 (~2) for an item that
        /// belongs at index 2.
        /// </summary>
        public int BinarySearch(T item)
        {
            using (new ReadLock(_lock))
            {
                return _list.BinarySearch(item);
            }
        }

        public int BinarySearch(T item, IComparer<T> comparer)
        {
            using (new ReadLock(_lock))
            {
                return _list.BinarySearch(item, comparer);
            }
        }

        public int BinarySearch(int index, int count, T item, IComparer<T> comparer)
        {
            using (new ReadLock(_lock))
            {
                return _list.BinarySearch(index, count, item, comparer);
            }
        }

        public int Capacity
        {
            get
            {
                using (new ReadLock(_lock))
                {
                    return _list.Capacity;
                }
            }
            set
            {
                using (new WriteLock(_lock))
                {
                    _list.Capacity = value;
                }
            }
        }

        /// <summary>
        /// The converter runs while the read lock is held, so a slow converter delays every writer.
        /// The List it returns is a new copy with no lock of its own.
        /// </summary>
        public List<TOutput> ConvertAll<TOutput>(Converter<T, TOutput> converter)
        {
            using (new ReadLock(_lock))
            {
                return _list.ConvertAll(converter);
            }
        }

        /// <summary>
        /// Returns default(T) when nothing matches; for reference types, that result looks the same
        /// as a stored null.
        /// </summary>
        public T Find(Predicate<T> match)
        {
            using (new ReadLock(_lock))
            {
                return _list.Find(match);
            }
        }

        public List<T> FindAll(Predicate<T> match)
        {
            using (new ReadLock(_lock))
            {
                return _list.FindAll(match);
            }
        }

        public int FindIndex(int startIndex, int count, Predicate<T> match)
        {
            using (new ReadLock(_lock))
            {
                return _list.FindIndex(startIndex, count, match);
            }
        }

        public int FindIndex(int startIndex, Predicate<T> match)
        {
            using (new ReadLock(_lock))
            {
                return _list.FindIndex(startIndex, match);
            }
        }

        public int FindIndex(Predicate<T> match)
        {
            using (new ReadLock(_lock))
            {
                return _list.FindIndex(match);
            }
        }

        public T FindLast(Predicate<T> match)
        {
            using (new ReadLock(_lock))
            {
                return _list.FindLast(match);
            }
        }

        public int FindLastIndex(int startIndex, int count, Predicate<T> match)
        {
            using (new ReadLock(_lock))
            {
                return _list.FindLastIndex(startIndex, count, match);
            }
        }

        public int FindLastIndex(int startIndex, Predicate<T> match)
        {
            using (new ReadLock(_lock))
            {
                return _list.FindLastIndex(startIndex, match);
            }
        }

        public int FindLastIndex(Predicate<T> match)
        {
            using (new ReadLock(_lock))
            {
                return _list.FindLastIndex(match);
            }
        }

        /// <summary>
        /// action runs inside the read lock for every element, so it must not change this list.
        /// List.ForEach throws InvalidOperationException if the list changes during the loop.
        /// </summary>
        public void ForEach(Action<T> action)
        {
            using (new ReadLock(_lock))
            {
                _list.ForEach(action);
            }
        }

        public List<T> GetRange(int index, int count)
        {
            using (new ReadLock(_lock))
            {
                return _list.GetRange(index, count);
            }
        }

        public int IndexOf(T item, int index)
        {
            using (new ReadLock(_lock))
            {
                return _list.IndexOf(item, index);
            }
        }

        public int IndexOf(T item, int index, int count)
        {
            using (new ReadLock(_lock))
            {
                return _list.IndexOf(item, index, count);
            }
        }

        public void InsertRange(int index, IEnumerable<T> collection)
        {
            using (new WriteLock(_lock))
            {
                _list.InsertRange(index, collection);
            }
        }

        public int LastIndexOf(T item)
        {
            using (new ReadLock(_lock))
            {
                return _list.LastIndexOf(item);
            }
        }

        public int LastIndexOf(T item, int index)
        {
            using (new ReadLock(_lock))
            {
                return _list.LastIndexOf(item, index);
            }
        }

        public int LastIndexOf(T item, int index, int count)
        {
            using (new ReadLock(_lock))
            {
                return _list.LastIndexOf(item, index, count);
            }
        }

        /// <summary>
        /// The predicate runs under the write lock. The number of removed items from List.RemoveAll
        /// is discarded.
        /// </summary>
        public void RemoveAll(Predicate<T> match)
        {
            using (new WriteLock(_lock))
            {
                _list.RemoveAll(match);
            }
        }

        public void RemoveRange(int index, int count)
        {
            using (new WriteLock(_lock))
            {
                _list.RemoveRange(index, count);
            }
        }

        public void Reverse()
        {
            using (new WriteLock(_lock))
            {
                _list.Reverse();
            }
        }

        public void Reverse(int index, int count)
        {
            using (new WriteLock(_lock))
            {
                _list.Reverse(index, count);
            }
        }

        /// <summary>
        /// Uses the default comparer and throws InvalidOperationException when T does not implement
        /// IComparable. The sort is not stable, so equal items may change order.
        /// </summary>
        public void Sort()
        {
            using (new WriteLock(_lock))
            {
                _list.Sort();
            }
        }

        public void Sort(Comparison<T> comparison)
        {
            using (new WriteLock(_lock))
            {
                _list.Sort(comparison);
            }
        }

        public void Sort(IComparer<T> comparer)
        {
            using (new WriteLock(_lock))
            {
                _list.Sort(comparer);
            }
        }

        public void Sort(int index, int count, IComparer<T> comparer)
        {
            using (new WriteLock(_lock))
            {
                _list.Sort(index, count, comparer);
            }
        }

        /// <summary>
        /// Copies the items into a new array under the read lock; the array does not follow later
        /// changes.
        /// </summary>
        public T[] ToArray()
        {
            using (new ReadLock(_lock))
            {
                return _list.ToArray();
            }
        }

        public void TrimExcess()
        {
            using (new WriteLock(_lock))
            {
                _list.TrimExcess();
            }
        }

        /// <summary>
        /// Returns true for an empty list, because no item fails the predicate.
        /// </summary>
        public bool TrueForAll(Predicate<T> match)
        {
            using (new ReadLock(_lock))
            {
                return _list.TrueForAll(match);
            }
        }
    }

    /// <summary>
    /// Serializable dictionary whose Add ignores keys that already exist instead of throwing, whose
    /// Keys and Values return copies, and whose Merge inserts or replaces a value within one write
    /// section.
    /// </summary>
    [Serializable]
    public class ThreadSafeDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// values and keys hold only the last snapshot wrapper built by ValuesCollection or
        /// KeysCollection; each access to those properties overwrites them.
        /// </summary>
        private ValueCollection values;
        private KeyCollection keys;
        private readonly IDictionary<TKey, TValue> _dict = new Dictionary<TKey, TValue>();
        /// <summary>
        /// The lock is excluded from serialization, and OnDeserialized must recreate it before any
        /// member uses _lock.
        /// </summary>
        [NonSerialized]
        private ReaderWriterLockSlim _lock = Locks.GetLockInstance(LockRecursionPolicy.SupportsRecursion);

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            _lock = Locks.GetLockInstance(LockRecursionPolicy.SupportsRecursion);
        }

        /// <summary>
        /// Copies the entries under the read lock into a new Dictionary. Changes on either side do
        /// not reach the other, but objects stored as values are shared by reference.
        /// </summary>
        public Dictionary<TKey, TValue> ToDictionary()
        {
            using (new ReadLock(_lock))
            {
                return new Dictionary<TKey, TValue>(_dict);
            }
        }

        /// <summary>
        /// Inserts the key or replaces its value by removing and re-adding the key. Merge("a", 2)
        /// after Add("a", 1) leaves the single entry "a"→2, with no reader seeing the key missing
        /// in between.
        /// </summary>
        public void Merge(TKey key, TValue newValue)
        {
            using (new WriteLock(_lock))
            {
                if (_dict.ContainsKey(key))
                    _dict.Remove(key);
                _dict.Add(key, newValue);
            }
        }

        public virtual bool ContainsKey(TKey key)
        {
            using (new ReadLock(_lock))
            {
                return _dict.ContainsKey(key);
            }
        }

        /// <summary>
        /// Scans all values with the default equality comparer, so the cost grows with Count.
        /// </summary>
        public virtual bool ContainsValue(TValue value)
        {
            using (new ReadLock(_lock))
            {
                return _dict.Values.Contains(value);
            }
        }

        public virtual bool TryGetValue(TKey key, out TValue value)
        {
            using (new ReadLock(_lock))
            {
                return _dict.TryGetValue(key, out value);
            }
        }

        /// <summary>
        /// The getter throws KeyNotFoundException for a missing key, unlike TryGetValue. The setter
        /// adds the key or overwrites its value.
        /// </summary>
        public virtual TValue this[TKey key]
        {
            get
            {
                using (new ReadLock(_lock))
                {
                    return _dict[key];
                }
            }
            set
            {
                using (new WriteLock(_lock))
                {
                    _dict[key] = value;
                }
            }
        }

        /// <summary>
        /// Returns a new List copied under the read lock. Callers can enumerate or change it
        /// without holding the lock and without affecting the dictionary; Values below works the
        /// same way.
        /// </summary>
        public virtual ICollection<TKey> Keys
        {
            get
            {
                using (new ReadLock(_lock))
                {
                    return new List<TKey>(_dict.Keys);
                }
            }
        }

        public virtual ICollection<TValue> Values
        {
            get
            {
                using (new ReadLock(_lock))
                {
                    return new List<TValue>(_dict.Values);
                }
            }
        }

        /// <summary>
        /// Builds a new KeyCollection on every access, and each one holds its own copy of the keys
        /// as they were at that moment.
        /// </summary>
        public KeyCollection KeysCollection
        {
            get
            {
                keys = new KeyCollection(this);
                return keys;
            }
        }

        public ValueCollection ValuesCollection
        {
            get
            {
                values = new ValueCollection(this);
                return values;
            }
        }

        public virtual void Clear()
        {
            using (new WriteLock(_lock))
            {
                _dict.Clear();
            }
        }

        public virtual int Count
        {
            get
            {
                using (new ReadLock(_lock))
                {
                    return _dict.Count;
                }
            }
        }

        public virtual bool Contains(KeyValuePair<TKey, TValue> item)
        {
            using (new ReadLock(_lock))
            {
                return _dict.Contains(item);
            }
        }

        /// <summary>
        /// If the key already exists, the pair is dropped without error and the stored value is
        /// kept, whereas Dictionary.Add would throw ArgumentException. Use Merge or the indexer to
        /// overwrite.
        /// </summary>
        public virtual void Add(KeyValuePair<TKey, TValue> item)
        {
            using (new WriteLock(_lock))
            {
                if (!_dict.ContainsKey(item.Key))
                    _dict.Add(item);
            }
        }

        /// <summary>
        /// Same rule as above: Add("a", 2) after Add("a", 1) keeps the value 1.
        /// </summary>
        public virtual void Add(TKey key, TValue value)
        {
            using (new WriteLock(_lock))
            {
                if (!_dict.ContainsKey(key))
                    _dict.Add(key, value);
            }
        }

        /// <summary>
        /// Through ICollection&lt;KeyValuePair&gt;, the entry is removed only when both the key and
        /// the value match. A key with a different value returns false.
        /// </summary>
        public virtual bool Remove(KeyValuePair<TKey, TValue> item)
        {
            using (new WriteLock(_lock))
            {
                if (_dict.ContainsKey(item.Key))
                    return _dict.Remove(item);
                return false;
            }
        }

        /// <summary>
        /// Returns false when the key is absent, instead of reaching the inner Remove.
        /// </summary>
        public virtual bool Remove(TKey key)
        {
            using (new WriteLock(_lock))
            {
                if (_dict.ContainsKey(key))
                    return _dict.Remove(key);
                return false;
            }
        }

        public virtual void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            using (new ReadLock(_lock))
            {
                _dict.CopyTo(array, arrayIndex);
            }
        }

        public virtual bool IsReadOnly
        {
            get
            {
                using (new ReadLock(_lock))
                {
                    return _dict.IsReadOnly;
                }
            }
        }

        /// <summary>
        /// The enumerator holds a read lock until it is disposed, so Add, Remove or Merge calls
        /// from other threads wait until enumeration ends.
        /// </summary>
        public virtual IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            using (new ReadLock(_lock))
            {
                return new SafeEnumerator<KeyValuePair<TKey, TValue>>(_dict.GetEnumerator(), new ReadLock(_lock));
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The constructor takes the dictionary's read lock and then reads Keys, which enters the
        /// same lock again; the recursive policy permits this. Enumeration then runs over the
        /// copied keys without any lock.
        /// </summary>
        public sealed class KeyCollection
        {
            private ICollection<TKey> m_Keys;

            public KeyCollection(ThreadSafeDictionary<TKey, TValue> dict)
            {
                using (new ReadLock(dict._lock))
                {
                    m_Keys = dict.Keys;
                }
            }

            public IEnumerator<TKey> GetEnumerator()
            {
                return m_Keys.GetEnumerator();
            }
        }

        /// <summary>
        /// Holds a copy of the values taken at construction. Its Count is the size of that copy,
        /// not the dictionary's current Count.
        /// </summary>
        public sealed class ValueCollection
        {
            private ICollection<TValue> m_Values;

            public ValueCollection(ThreadSafeDictionary<TKey, TValue> dict)
            {
                using (new ReadLock(dict._lock))
                {
                    m_Values = dict.Values;
                }
            }

            public IEnumerator<TValue> GetEnumerator()
            {
                return m_Values.GetEnumerator();
            }

            public int Count
            {
                get { return m_Values.Count; }
            }
        }
    }

    /// <summary>
    /// Base for the using-scoped lock helpers: each subclass acquires in its constructor, so the
    /// lock is held from construction, and Dispose must release exactly what the constructor took.
    /// </summary>
    public abstract class BaseLock : IDisposable
    {
        protected ReaderWriterLockSlim _Locks;

        public BaseLock(ReaderWriterLockSlim locks)
        {
            _Locks = locks;
        }

        public abstract void Dispose();
    }

    public class ReadLock : BaseLock
    {
        public ReadLock(ReaderWriterLockSlim locks) : base(locks)
        {
            Locks.GetReadLock(_Locks);
        }

        public override void Dispose()
        {
            Locks.ReleaseReadLock(_Locks);
        }
    }

    public class ReadOnlyLock : BaseLock
    {
        public ReadOnlyLock(ReaderWriterLockSlim locks) : base(locks)
        {
            Locks.GetReadOnlyLock(_Locks);
        }

        public override void Dispose()
        {
            Locks.ReleaseReadOnlyLock(_Locks);
        }
    }

    /// <summary>
    /// Every member above that changes a collection takes this lock, and so do the queue's Peek and
    /// ToArray.
    /// </summary>
    public class WriteLock : BaseLock
    {
        public WriteLock(ReaderWriterLockSlim locks) : base(locks)
        {
            Locks.GetWriteLock(_Locks);
        }

        public override void Dispose()
        {
            Locks.ReleaseWriteLock(_Locks);
        }
    }
}
