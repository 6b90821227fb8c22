/*
 * Keeps each published key with its getter and recording flag under one lock. Subscribing a key
 * again replaces its earlier getter. Poll looks the getter up under the lock and calls it outside.
 * GetDBRecorderList takes a snapshot of the SaveDB keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrozo.Core.Util;

namespace Torrozo.Core.RT.DataCenter
{
    /// <summary>
    /// Holds each published key with its getter and how it is recorded.
    /// </summary>
    public class DataManager : Singleton<DataManager>
    {
        private readonly Dictionary<string, Tuple<Func<object>, SubscriptionAttribute.FLAG>> _items =
            new Dictionary<string, Tuple<Func<object>, SubscriptionAttribute.FLAG>>();
        private readonly object _locker = new object();

        public void Subscribe(string key, Func<object> getter, SubscriptionAttribute.FLAG flag)
        {
            lock (_locker)
                _items[key] = Tuple.Create(getter, flag);
        }

        public object Poll(string key)
        {
            Func<object> getter;
            lock (_locker)
            {
                if (!_items.TryGetValue(key, out var item))
                    return null;
                getter = item.Item1;
            }
            // The getter runs outside the lock, so a slow getter does not hold up other
            // subscriptions and polls.
            return getter();
        }

        /// <summary>
        /// The keys to record in the database, with their getters.
        /// </summary>
        public Dictionary<string, Func<object>> GetDBRecorderList()
        {
            // The result is a new dictionary, so callers can iterate it while other keys are being
            // subscribed.
            lock (_locker)
                return _items.Where(x => x.Value.Item2 == SubscriptionAttribute.FLAG.SaveDB)
                    .ToDictionary(x => x.Key, x => x.Value.Item1);
        }
    }
}
