/*
 * Double-checked locking: the outer check skips the lock once the instance exists. The inner check
 * keeps threads racing on first use from creating two.
 */
namespace Torrozo.Core.Util
{
    /// <summary>
    /// One shared instance of T, created on first use.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static readonly object _locker = new object();
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_locker)
                    {
                        if (_instance == null)
                            _instance = new T();
                    }
                }
                return _instance;
            }
        }
    }
}
