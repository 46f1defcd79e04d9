using System;

namespace QuateRel.UI.Controls
{
    /// <summary>
    /// A source with no items, so a list without a source can still be asked for its count. A
    /// struct, so its default value is ready to use.
    /// </summary>
    public struct EmptyItemSource<T> : IItemSource<T>
    {
        public int Count => 0;

        public T this[int index] => throw new ArgumentOutOfRangeException(nameof(index));

        public bool Contains(T item)
        {
            return false;
        }

        public int IndexOf(T item)
        {
            return -1;
        }
    }
}
