using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Column of category buttons beside a builder window's list. Clicking a category shows only
    /// its items; clicking it again shows all. With a single category there is nothing to choose,
    /// so the sidebar hides.
    /// </summary>
    public class BuilderWindowSidebar : MonoBehaviour
    {
        private readonly List<BuilderWindowSidebarItem> _items = new List<BuilderWindowSidebarItem>();
        private readonly List<BuilderWindowSidebarItemView> _views = new List<BuilderWindowSidebarItemView>();
        private BuilderWindowBase _window;

        public bool HasItems => _items.Count > 1;

        public AssetCategory SelectedCategory { get; private set; }

        public void Initialize(BuilderWindowBase window)
        {
            _window = window;
        }

        /// <summary>
        /// Rebuilds the buttons from the window's categories. A selected category that is gone is
        /// dropped, so the list does not stay filtered by it.
        /// </summary>
        public void Invalidate()
        {
            _items.Clear();
            var selectedFound = false;
            foreach (var (category, icon) in _window.Categories)
            {
                var selected = category == SelectedCategory;
                selectedFound |= selected;
                _items.Add(new BuilderWindowSidebarItem(category, icon)
                {
                    Enabled = _window.IsAssetCategoryEnabled(category),
                    Selected = selected
                });
            }

            if (SelectedCategory != null && !selectedFound)
            {
                SelectedCategory = null;
                _window.OnAssetCategoryChanged();
                return;
            }

            InvalidateViews();
        }

        public void Toggle(BuilderWindowSidebarItem item)
        {
            SelectedCategory = item.Selected ? null : item.Category;
            _window.OnAssetCategoryChanged();
        }

        private void InvalidateViews()
        {
            gameObject.SetActive(HasItems);

            // Views are reused; extra ones are hidden rather than destroyed.
            while (_views.Count < _items.Count)
            {
                var view = Instantiate(R.Game.UI.BuilderWindow.BuilderWindowSidebarItem, transform);
                view.Initialize(this);
                _views.Add(view);
            }

            for (var i = 0; i < _views.Count; i++)
            {
                var visible = i < _items.Count;
                _views[i].gameObject.SetActive(visible);
                if (visible)
                {
                    _views[i].SetItem(_items[i]);
                }
            }
        }
    }
}
