/*
 * List row view that is bound to an item, updated, and released.
 */
using UnityEngine;

namespace QuateRel.UI.Controls;

public interface IListItemView<TItem>
{
    RectTransform GetRectTransform();

    void OnLateUpdate();

    void Release();

    void SetItem(TItem item);
}
