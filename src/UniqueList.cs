using System.Collections.Generic;

namespace QuateRel
{
    /// <summary>
    /// An ordered list that holds each item at most once. Add of an item already present does
    /// nothing and returns false. An index map keeps Contains, IndexOf and QuickRemove constant
    /// time.
    /// </summary>
    public class UniqueList<T>
    {
        private readonly List<T> _items = new List<T>();
        private readonly Dictionary<T, int> _indices = new Dictionary<T, int>();

        public int Count => _items.Count;

        public T this[int index] => _items[index];

        public bool Add(T item)
        {
            if (_indices.ContainsKey(item))
            {
                return false;
            }

            _indices.Add(item, _items.Count);
            _items.Add(item);
            return true;
        }

        /// <summary>
        /// Adds each item that is not in the list yet, in order.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        public bool Contains(T item)
        {
            return _indices.ContainsKey(item);
        }

        public int IndexOf(T item)
        {
            return _indices.TryGetValue(item, out var index) ? index : -1;
        }

        /// <summary>
        /// Moves the last item into the removed item's slot, so the order of the remaining items
        /// changes.
        /// </summary>
        public bool QuickRemove(T item)
        {
            if (!_indices.TryGetValue(item, out var index))
            {
                return false;
            }

            _indices.Remove(item);
            var lastIndex = _items.Count - 1;
            if (index != lastIndex)
            {
                var last = _items[lastIndex];
                _items[index] = last;
                _indices[last] = index;
            }

            _items.RemoveAt(lastIndex);
            return true;
        }

        /// <summary>
        /// Removes the item at the index by moving the last item into its slot.
        /// </summary>
        public void QuickRemoveAt(int index)
        {
            QuickRemove(_items[index]);
        }

        /// <summary>
        /// An item picked at random; the list must not be empty.
        /// </summary>
        public T Random(QuickRandom random)
        {
            return _items[random.RangeInt(0, _items.Count)];
        }

        /// <summary>
        /// Removes an item picked at random and returns it; the list must not be empty. The last
        /// item takes the removed item's slot.
        /// </summary>
        public T PopRandom(QuickRandom random)
        {
            var index = random.RangeInt(0, _items.Count);
            var item = _items[index];
            QuickRemoveAt(index);
            return item;
        }

        /// <summary>
        /// Sorts the items in place with the comparer.
        /// </summary>
        public void Sort(IComparer<T> comparer)
        {
            _items.Sort(comparer);
            for (var i = 0; i < _items.Count; i++)
            {
                _indices[_items[i]] = i;
            }
        }

        public void Clear()
        {
            _items.Clear();
            _indices.Clear();
        }

        public T[] ToArray()
        {
            return _items.ToArray();
        }

        /// <summary>
        /// A copy of the items.
        /// </summary>
        public List<T> ToList()
        {
            return new List<T>(_items);
        }

        /// <summary>
        /// A read-only view; changes to this list show through it.
        /// </summary>
        public ImmutableList<T> ToImmutableList()
        {
            return new ImmutableList<T>(_items);
        }

        public ImmutableUniqueList<T> ToImmutableUniqueList()
        {
            return new ImmutableUniqueList<T>(this);
        }

        public List<T>.Enumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
