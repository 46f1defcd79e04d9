/*
 * Wraps an existing list in a read-only view. Count, indexing, search and enumeration pass
 * straight to the wrapped list, while ToArray and ToList return copies. The wrapper stores the
 * list it was given, not a copy, so changes made through the original list show through it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace QuateRel
{
    public readonly struct ImmutableList<T> : IEquatable<ImmutableList<T>>, IEnumerable<T>
    {
        private readonly IList<T> _list;

        public ImmutableList(IList<T> list)
        {
            // A null list is refused, so only default(ImmutableList<T>) has none, and its members
            // then fail when used.
            _list = list ?? throw new ArgumentNullException(nameof(list));
        }

        public int Count => _list.Count;

        public T this[int index] => _list[index];

        public static bool operator !=(ImmutableList<T> left, ImmutableList<T> right)
        {
            return !(left == right);
        }

        public static bool operator ==(ImmutableList<T> left, ImmutableList<T> right)
        {
            return left.Equals(right);
        }

        public bool Contains(T item)
        {
            return _list.Contains(item);
        }

        public override bool Equals(object obj)
        {
            return obj is ImmutableList<T> list && Equals(list);
        }

        public bool Equals(ImmutableList<T> other)
        {
            // This compares the wrapped list objects, not their contents; since List<T> does not
            // override Equals, two wrappers around it are equal only when they wrap the same
            // instance.
            return EqualityComparer<IList<T>>.Default.Equals(_list, other._list);
        }

        /// <summary>
        /// Walks the wrapped list itself, so changing the list during the walk throws as it would
        /// for the list.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override int GetHashCode()
        {
            return -595181494 + EqualityComparer<IList<T>>.Default.GetHashCode(_list);
        }

        public int IndexOf(T item)
        {
            return _list.IndexOf(item);
        }

        public T[] ToArray()
        {
            return _list.ToArray();
        }

        public List<T> ToList()
        {
            // Returns a new list, so changes to it do not reach the wrapped list.
            return new List<T>(_list);
        }
    }
}
