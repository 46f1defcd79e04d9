/*
 * Maps each key to a list of values. A key's list is taken from a pool on its first Add, and Clear
 * returns every list to the pool at once.
 */
using System.Collections.Generic;

namespace QuateRel
{
    public class MultivalueDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, PooledList<TValue>> _dictionary = new Dictionary<TKey, PooledList<TValue>>();
        /// <summary>
        /// Shared result for absent keys. It is cleared on every miss, so anything a caller adds to
        /// it is lost at the next lookup of any absent key.
        /// </summary>
        private readonly List<TValue> _emptyList = new List<TValue>();

        /// <summary>
        /// Every pooled list handed out, so Clear can dispose them without walking the dictionary.
        /// </summary>
        private readonly List<PooledList<TValue>> _pooledLists = new List<PooledList<TValue>>();

        public List<TValue> this[TKey key]
        {
            get
            {
                if (_dictionary.TryGetValue(key, out var list))
                {
                    return list;
                }

                _emptyList.Clear();
                return _emptyList;
            }
        }

        public void Add(TKey key, TValue value)
        {
            if (!_dictionary.TryGetValue(key, out var list))
            {
                _pooledLists.Add(_dictionary[key] = list = PooledList<TValue>.Take());
            }

            list.Add(value);
        }

        public void Clear()
        {
            foreach (var value in _pooledLists)
            {
                value.Dispose();
            }

            _pooledLists.Clear();
            _dictionary.Clear();
        }
    }
}
