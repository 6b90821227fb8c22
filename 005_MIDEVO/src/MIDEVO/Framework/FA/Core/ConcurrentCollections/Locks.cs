/*
 * Wraps the read, upgradeable-read and write modes of a ReaderWriterLockSlim in paired take and
 * release calls. Each release first checks that the calling thread holds that mode, so a release
 * after a skipped or failed take returns quietly instead of throwing.
 */
using System.Threading;

namespace MIDEVO.Framework.FA.Core.ConcurrentCollections
{
    /// <summary>
    /// Takes and releases the read, upgradeable-read and write modes of a ReaderWriterLockSlim;
    /// a release of a mode not held does nothing.
    /// </summary>
    public static class Locks
    {
        /// <summary>
        /// The policy decides whether a thread that already holds a mode may enter again; under
        /// NoRecursion a re-entry throws.
        /// </summary>
        public static ReaderWriterLockSlim GetLockInstance(LockRecursionPolicy policy)
        {
            return new ReaderWriterLockSlim(policy);
        }

        public static void GetReadLock(ReaderWriterLockSlim locks)
        {
            locks.EnterReadLock();
        }

        /// <summary>
        /// Despite its name, this takes the upgradeable mode: only one thread can hold it at a
        /// time, though plain readers may run beside it.
        /// </summary>
        public static void GetReadOnlyLock(ReaderWriterLockSlim locks)
        {
            locks.EnterUpgradeableReadLock();
        }

        public static void GetWriteLock(ReaderWriterLockSlim locks)
        {
            locks.EnterWriteLock();
        }

        public static void ReleaseReadLock(ReaderWriterLockSlim locks)
        {
            if (locks.IsReadLockHeld)
                locks.ExitReadLock();
        }

        public static void ReleaseReadOnlyLock(ReaderWriterLockSlim locks)
        {
            if (locks.IsUpgradeableReadLockHeld)
                locks.ExitUpgradeableReadLock();
        }

        public static void ReleaseWriteLock(ReaderWriterLockSlim locks)
        {
            if (locks.IsWriteLockHeld)
                locks.ExitWriteLock();
        }
    }
}
