using System;

namespace Torrozo.Core.RT.DataCenter
{
    /// <summary>
    /// Publishes values by key ("module.name") and reads them back.
    /// </summary>
    public static class DATA
    {
        public static void Subscribe(string key, Func<object> getter, SubscriptionAttribute.FLAG flag = SubscriptionAttribute.FLAG.SaveDB)
        {
            DataManager.Instance.Subscribe(key, getter, flag);
        }

        public static void Subscribe(string module, string name, Func<object> getter, SubscriptionAttribute.FLAG flag = SubscriptionAttribute.FLAG.SaveDB)
        {
            Subscribe($"{module}.{name}", getter, flag);
        }

        /// <summary>
        /// The key's current value; null for a key nobody published.
        /// </summary>
        public static object Poll(string key)
        {
            return DataManager.Instance.Poll(key);
        }
    }
}
