/*
 * Exposes a UniqueList<T> as an IItemSource<T> by forwarding the count, the indexer, Contains and
 * IndexOf to the wrapped list.
 */
using System;

namespace QuateRel.UI.Controls
{
    public class UniqueListItemSource<T> : IItemSource<T>
    {
        public UniqueListItemSource(UniqueList<T> uniqueList)
        {
            _uniqueList = uniqueList;
        }

        public int Count => _uniqueList.Count;

        public T this[int index] => _uniqueList[index];

        /// <summary>
        /// The implicit conversion lets a UniqueList&lt;T&gt; be passed wherever this source type
        /// is expected.
        /// </summary>
        public static implicit operator UniqueListItemSource<T>(UniqueList<T> uniqueList)
        {
            return new UniqueListItemSource<T>(uniqueList);
        }

        public bool Contains(T item)
        {
            return _uniqueList.Contains(item);
        }

        public int IndexOf(T item)
        {
            return _uniqueList.IndexOf(item);
        }

        private readonly UniqueList<T> _uniqueList;
    }
}
