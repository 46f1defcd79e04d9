/*
 * Holds the change list of edited mesh variants. Its height is set every frame from the space left
 * above the palette editor window, and the list is shown only while it has items.
 */
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.AssetEditing
{
    public class AssetPaintToolUIContent : PrefabView
    {
        private RectTransform _changeListTransform;
        private AssetPaintToolUIChangeListView _changeListView;

        public void Initialize()
        {
            _changeListTransform = Find("ChangeList");
            _changeListView = this.Find<AssetPaintToolUIChangeListView>("ChangeList/ListView");
            _changeListView.Initialize();
        }

        public void SetAvailableHeightAbovePaletteEditorWindow(int availableHeight)
        {
            // Pins the list 10 units below the top edge, with the remaining height as its size.
            _changeListTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 10f, availableHeight);
            // A hidden list view runs no updates of its own, so its changes are looked up from here.
            if (!_changeListTransform.gameObject.activeSelf)
            {
                _changeListView.InvalidateChanges();
            }
            _changeListTransform.SetActiveFast(_changeListView.HasItems);
        }
    }
}
