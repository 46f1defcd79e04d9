using System.Collections.Generic;

namespace QuateRel
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Adds the value to the count kept under the key, starting from 0 for a new key, and
        /// returns the new count.
        /// </summary>
        public static int AddValue<TKey>(this Dictionary<TKey, int> dictionary, TKey key, int value)
        {
            dictionary.TryGetValue(key, out var current);
            current += value;
            dictionary[key] = current;
            return current;
        }
    }
}
