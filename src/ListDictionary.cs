/*
 * Pairs a Dictionary with a key list that records insertion order. Sort reorders only that list,
 * and GetKeys returns a snapshot in the list's order. ToList returns the dictionary's own pairs
 * instead, so its order ignores both insertion and sorting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateRel
{
    public class ListDictionary<TKey, TValue>
    {
        private readonly List<TKey> _keys = new();
        private readonly Dictionary<TKey, TValue> _keyToValue = new();

        public int Count => _keyToValue.Count;

        public TValue this[TKey key]
        {
            get => _keyToValue[key];

            set
            {
                // A new key is appended once. Overwriting an existing key keeps its position in
                // the list.
                if (!_keyToValue.ContainsKey(key))
                {
                    _keys.Add(key);
                }

                _keyToValue[key] = value;
            }
        }

        public void Add(TKey key, TValue value)
        {
            // For an existing key the list is left alone and Dictionary.Add then throws, so the
            // list and the dictionary stay consistent.
            if (!_keyToValue.ContainsKey(key))
            {
                _keys.Add(key);
            }

            _keyToValue.Add(key, value);
        }

        public void Clear()
        {
            _keyToValue.Clear();
            _keys.Clear();
        }

        public ImmutableList<TKey> GetKeys()
        {
            return _keys.ToImmutableList();
        }

        public void Sort(Comparison<TKey> comparison)
        {
            _keys.Sort(comparison);
        }

        public List<KeyValuePair<TKey, TValue>> ToList()
        {
            // These pairs follow the dictionary's enumeration order, not the order in _keys.
            return _keyToValue.ToList();
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _keyToValue.TryGetValue(key, out value);
        }
    }
}
