using System;
using System.Collections.Generic;
using QuateRel.UI.Controls;

namespace QuateRel.AssetEditing
{
    /// <summary>
    /// List of the meshes whose palette was edited with the paint tool and not yet saved, each
    /// row offering save and revert. It follows the tool's changes twice a second.
    /// </summary>
    public class AssetPaintToolUIChangeListView : ListView<MeshVariantReference, AssetPaintToolUIChangeListItem>
    {
        /// <summary>
        /// Row height in UI units; it must match the AssetPaintToolUIChangeListItem prefab.
        /// </summary>
        private const int ItemHeight = 28;

        private readonly List<MeshVariantReference> _changes = new List<MeshVariantReference>();
        private readonly List<MeshVariantReference> _scratch = new List<MeshVariantReference>();

        public bool HasItems => _changes.Count > 0;

        public void Initialize()
        {
            SetItemSource(_changes);
            InvalidateChanges();
        }

        protected override AssetPaintToolUIChangeListItem CreateItemView(Type concreteItemType)
        {
            var item = Instantiate(R.AssetEditing.AssetPaintToolUI.AssetPaintToolUIChangeListItem);
            item.Initialize();
            return item;
        }

        protected override int GetItemViewHeight(MeshVariantReference item)
        {
            return ItemHeight;
        }

        protected override void OnUpdate()
        {
            if (TimeHelper.OncePerUnscaledTime(0.5))
            {
                InvalidateChanges();
            }
        }

        /// <summary>
        /// The list is refreshed only when the set of changes differs from the one shown.
        /// </summary>
        public void InvalidateChanges()
        {
            _scratch.Clear();
            LazyManager<AssetPaintToolManager>.Current.GetChanges(_scratch);
            if (IsSame(_scratch, _changes))
            {
                return;
            }
            _changes.Clear();
            _changes.AddRange(_scratch);
            RefreshItems(true);
        }

        private static bool IsSame(List<MeshVariantReference> a, List<MeshVariantReference> b)
        {
            if (a.Count != b.Count)
            {
                return false;
            }
            for (var i = 0; i < a.Count; i++)
            {
                if (!Equals(a[i], b[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
