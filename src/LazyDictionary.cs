using System;
using System.Collections.Generic;

namespace QuateRel
{
    /// <summary>
    /// A dictionary whose indexer creates the value for a missing key on first read, stores it
    /// and returns it. The value comes from ValueFactory; without one, TValue's parameterless
    /// constructor is used. Setting a key replaces its value.
    /// </summary>
    public class LazyDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

        public LazyDictionary()
        {
        }

        public LazyDictionary(Func<TKey, TValue> valueFactory)
        {
            ValueFactory = valueFactory;
        }

        public Func<TKey, TValue> ValueFactory { get; set; }

        public int Count => _dictionary.Count;

        public Dictionary<TKey, TValue>.KeyCollection Keys => _dictionary.Keys;

        public Dictionary<TKey, TValue>.ValueCollection Values => _dictionary.Values;

        public TValue this[TKey key]
        {
            get
            {
                if (!_dictionary.TryGetValue(key, out var value))
                {
                    value = ValueFactory != null ? ValueFactory(key) : Activator.CreateInstance<TValue>();
                    _dictionary.Add(key, value);
                }

                return value;
            }
            set
            {
                _dictionary[key] = value;
            }
        }

        /// <summary>
        /// Looks the key up without creating a value for it.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// Forgets the key's value, so the next read creates a new one.
        /// </summary>
        public bool Remove(TKey key)
        {
            return _dictionary.Remove(key);
        }

        public void Clear()
        {
            _dictionary.Clear();
        }
    }
}
