using System;
using QuateRel.Game.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI
{
    /// <summary>
    /// The builder window's list: item cards flow in rows, separators span the whole width. Card
    /// sizes follow the window's view type (full cards or compact tiles).
    /// </summary>
    public class BuilderWindowListView : ListView<BuilderWindowItemBase, BuilderWindowItemViewBase>
    {
        /// <summary>
        /// Sizes in UI units; they must match the BuilderWindowItem and BuilderWindowSeparator
        /// prefabs, or rows overlap or leave gaps.
        /// </summary>
        private const int CompactItemHeight = 64;
        private const int CompactItemWidth = 64;
        private const int FullItemHeight = 150;
        private const int FullItemWidth = 120;
        private const int SeparatorHeight = 32;

        private BuilderWindowBase _window;

        public void Initialize(BuilderWindowBase window)
        {
            _window = window ?? throw new ArgumentNullException(nameof(window));
        }

        protected override BuilderWindowItemViewBase CreateItemView(Type concreteItemType)
        {
            if (concreteItemType == typeof(BuilderWindowItem))
            {
                var itemView = Instantiate(R.Game.UI.BuilderWindow.BuilderWindowItem);
                itemView.Initialize(_window);
                return itemView;
            }

            if (concreteItemType == typeof(BuilderWindowSeparator))
            {
                var separatorView = Instantiate(R.Game.UI.BuilderWindow.BuilderWindowSeparator);
                separatorView.Initialize();
                return separatorView;
            }

            throw new ArgumentOutOfRangeException(nameof(concreteItemType), concreteItemType, null);
        }

        protected override int GetItemViewHeight(BuilderWindowItemBase item)
        {
            if (item is BuilderWindowItem)
            {
                return _window.ViewType == BuilderWindowViewType.Compact ? CompactItemHeight : FullItemHeight;
            }
            return SeparatorHeight;
        }

        protected override int GetItemViewWidth(BuilderWindowItemBase item)
        {
            if (item is BuilderWindowItem)
            {
                return _window.ViewType == BuilderWindowViewType.Compact ? CompactItemWidth : FullItemWidth;
            }
            return GetAvailableWidth();
        }
    }
}
