/*
 * Read-only indexed item list with count, lookup and membership checks.
 */
using QuateRel.Utils;

namespace QuateRel.UI.Controls;

public interface IItemSource<T>
{
    int Count { get; }

    T this[int index] { get; }

    bool Contains(T item);

    int IndexOf(T item);
}
