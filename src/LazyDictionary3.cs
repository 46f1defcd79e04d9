using System;
using System.Collections.Generic;

namespace QuateRel
{
    /// <summary>
    /// LazyDictionary with three keys: the indexer creates the value for a missing key
    /// combination on first read, stores it and returns it. The value comes from ValueFactory;
    /// without one, TValue's parameterless constructor is used. Count and Values cover every
    /// stored combination.
    /// </summary>
    public class LazyDictionary3<TKey1, TKey2, TKey3, TValue>
    {
        private readonly Dictionary<(TKey1, TKey2, TKey3), TValue> _dictionary = new Dictionary<(TKey1, TKey2, TKey3), TValue>();

        public Func<TKey1, TKey2, TKey3, TValue> ValueFactory { get; set; }

        public int Count => _dictionary.Count;

        public Dictionary<(TKey1, TKey2, TKey3), TValue>.ValueCollection Values => _dictionary.Values;

        public TValue this[TKey1 key1, TKey2 key2, TKey3 key3]
        {
            get
            {
                var key = (key1, key2, key3);
                if (!_dictionary.TryGetValue(key, out var value))
                {
                    value = ValueFactory != null ? ValueFactory(key1, key2, key3) : Activator.CreateInstance<TValue>();
                    _dictionary.Add(key, value);
                }

                return value;
            }
        }
    }
}
