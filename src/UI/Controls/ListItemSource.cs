using System;
using System.Collections.Generic;

namespace QuateRel.UI.Controls
{
    /// <summary>
    /// Adapts a List to IItemSource by delegating every member. No copy is made, so changes to the
    /// list show through directly.
    /// </summary>
    public class ListItemSource<T> : IItemSource<T>
    {
        public ListItemSource(List<T> list)
        {
            _list = list ?? throw new ArgumentNullException(nameof(list));
        }

        public int Count => _list.Count;

        public T this[int index] => _list[index];

        public bool Contains(T item)
        {
            return _list.Contains(item);
        }

        public int IndexOf(T item)
        {
            return _list.IndexOf(item);
        }

        private readonly List<T> _list;
    }
}
