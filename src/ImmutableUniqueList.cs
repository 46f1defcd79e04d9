/*
 * Read-only struct wrapper over a UniqueList that forwards count, indexing, lookup and enumeration
 * and exposes no mutating members. ToList builds a new List from the wrapped list's array.
 */
using System.Collections.Generic;

namespace QuateRel
{
    public readonly struct ImmutableUniqueList<T>
    {
        private readonly UniqueList<T> _uniqueList;

        public ImmutableUniqueList(UniqueList<T> list) => _uniqueList = list;

        public int Count => _uniqueList.Count;

        public T this[int index] => _uniqueList[index];

        public bool Contains(T item) => _uniqueList.Contains(item);

        public List<T>.Enumerator GetEnumerator() => _uniqueList.GetEnumerator();

        public int IndexOf(T item) => _uniqueList.IndexOf(item);

        public List<T> ToList() => new List<T>(_uniqueList.ToArray());
    }
}
