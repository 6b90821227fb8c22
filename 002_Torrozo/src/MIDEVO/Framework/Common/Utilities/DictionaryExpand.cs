/*
 * Adds an extension method that merges one dictionary's entries into another and keeps the
 * existing entry whenever a key collides.
 */
namespace MIDEVO.Framework.Common.Utilities
{
    using System;
    using System.Collections.Generic;

    public static class DictionaryExpand
    {
        public static void AddRange<T, S>(this Dictionary<T, S> source, Dictionary<T, S> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("Collection is null");
            }
            foreach (var item in collection)
            {
                // Existing keys keep their value. For example, merging {a:2} into {a:1} leaves a
                // at 1.
                if (!source.ContainsKey(item.Key))
                {
                    source.Add(item.Key, item.Value);
                }
            }
        }
    }
}
