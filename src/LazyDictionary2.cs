using System;
using System.Collections.Generic;

namespace QuateRel
{
    /// <summary>
    /// LazyDictionary with two keys: the indexer creates the value for a missing key
    /// combination on first read, stores it and returns it. The value comes from ValueFactory;
    /// without one, TValue's parameterless constructor is used. Count covers every stored
    /// combination.
    /// </summary>
    public class LazyDictionary2<TKey1, TKey2, TValue>
    {
        private readonly Dictionary<(TKey1, TKey2), TValue> _dictionary = new Dictionary<(TKey1, TKey2), TValue>();

        public Func<TKey1, TKey2, TValue> ValueFactory { get; set; }

        public int Count => _dictionary.Count;

        public TValue this[TKey1 key1, TKey2 key2]
        {
            get
            {
                var key = (key1, key2);
                if (!_dictionary.TryGetValue(key, out var value))
                {
                    value = ValueFactory != null ? ValueFactory(key1, key2) : Activator.CreateInstance<TValue>();
                    _dictionary.Add(key, value);
                }

                return value;
            }
        }
    }
}
