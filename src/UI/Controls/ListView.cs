/*
 * A virtualizing scroll list: it lays every item out as an integer rect in content space, but
 * keeps views only for items whose rect overlaps the viewport, recycling views per concrete item
 * type. Changes raise a dirty level. While it is set, each Update starts a coroutine that calls
 * Rebuild at the end of the frame. Rebuild recomputes rects if needed, then LayoutViews releases
 * off-screen views and attaches views to visible items, then the scrollbars are synced. Scroll
 * position is kept normalized per axis and becomes pixels through the scroll range (content size
 * minus viewport size). ScrollTo and BringIntoView wait until nothing is dirty before reading
 * rects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.UI.Controls {
    [RequireComponent(typeof(RectMask2D))]
    public abstract class ListView<TItem, TItemView> : UIBehaviour, IScrollHandler, ILayoutElement, IDragHandler
        where TItemView : IListItemView<TItem> {
        /// <summary>
        /// Current item-to-view mapping for visible items, always changed together with _viewToItem
        /// so the two stay inverse.
        /// </summary>
        private readonly Dictionary<TItem, TItemView> _itemToView = new Dictionary<TItem, TItemView>();
        /// <summary>
        /// One pool per concrete runtime type of item, created on first use by GetPool.
        /// </summary>
        private readonly Dictionary<System.Type, ItemViewPool> _pools = new Dictionary<System.Type, ItemViewPool>();
        /// <summary>
        /// Item rects in content pixels with padding already applied, y growing downward from the
        /// top. Items must be distinct, since RebuildRects uses Dictionary.Add, which throws on a
        /// duplicate key.
        /// </summary>
        private readonly Dictionary<TItem, RectInt> _rects = new Dictionary<TItem, RectInt>();
        /// <summary>
        /// Views released during the current LayoutViews pass, grouped by item type, so newly
        /// visible items of that type reuse them before the pool is touched. Emptied at the end of
        /// each pass.
        /// </summary>
        private readonly LazyDictionary<System.Type, List<TItemView>> _releasedViews =
            new LazyDictionary<System.Type, List<TItemView>>();

        /// <summary>
        /// Visible items that still need a view, paired with their rect already translated into
        /// viewport coordinates.
        /// </summary>
        private readonly List<(TItem item, Rect rect)> _requestedViews = new List<(TItem item, Rect rect)>();

        /// <summary>
        /// Scratch list so views can be released after enumerating _viewToItem; removing from a
        /// Dictionary while enumerating it would throw.
        /// </summary>
        private readonly List<(TItem item, TItemView view)>
            _viewsToRelease = new List<(TItem item, TItemView view)>();

        private readonly Dictionary<TItemView, TItem> _viewToItem = new Dictionary<TItemView, TItem>();

        /// <summary>
        /// Laid-out content size including padding; drives the scroll range, scrollbar sizes and
        /// the reported preferred height.
        /// </summary>
        private Vector2Int _contentSize;
        /// <summary>
        /// Highest pending amount of work. Only SetDirty raises it, and only ClearDirty at the end
        /// of Rebuild resets it.
        /// </summary>
        private DirtyLevel _dirty;
        /// <summary>
        /// Last seen rect size, so rects are rebuilt only on a real size change.
        /// </summary>
        private Vector2 _lastRectTransformDimensions;
        /// <summary>
        /// Set when content size changes while a preferred height is reported; Rebuild then
        /// requests another layout pass instead of updating scrollbars.
        /// </summary>
        private bool _layoutRebuilderDirty;
        /// <summary>
        /// One-shot request from RefreshItems to keep the pixel offset, not the normalized scroll,
        /// across the next rect rebuild.
        /// </summary>
        private bool _preserveAbsoluteScrollPosition;
        [SerializeField] private RectOffset _padding = new RectOffset();

        [SerializeField] private bool _providePreferredHeight;
        /// <summary>
        /// Never null: SetItemSource substitutes an empty source for null.
        /// </summary>
        private IItemSource<TItem> _items = default(EmptyItemSource<TItem>);
        private RectTransform _rectTransform;
        /// <summary>
        /// Normalized scroll per axis in 0..1 (index 0 is x, 1 is y).
        /// </summary>
        private Vector2 _scroll;
        [SerializeField] private Scrollbar _scrollbarX;
        [SerializeField] private Scrollbar _scrollbarY;
        [SerializeField] private int _spacing;

        protected abstract TItemView CreateItemView(System.Type concreteItemType);

        protected abstract int GetItemViewHeight(TItem item);

        /// <summary>
        /// Each padding setter acts only on a real change and just marks rects dirty; the new
        /// layout appears on the next Rebuild.
        /// </summary>
        public int PaddingBottom {
            get => _padding.bottom;
            set {
                if (_padding.bottom != value) {
                    _padding.bottom = value;
                    SetDirty(DirtyLevel.RebuildRects);
                }
            }
        }

        public int PaddingLeft {
            get => _padding.left;
            set {
                if (_padding.left != value) {
                    _padding.left = value;
                    SetDirty(DirtyLevel.RebuildRects);
                }
            }
        }

        public int PaddingRight {
            get => _padding.right;
            set {
                if (_padding.right != value) {
                    _padding.right = value;
                    SetDirty(DirtyLevel.RebuildRects);
                }
            }
        }

        public int PaddingTop {
            get => _padding.top;
            set {
                if (_padding.top != value) {
                    _padding.top = value;
                    SetDirty(DirtyLevel.RebuildRects);
                }
            }
        }

        /// <summary>
        /// The layout rebuilder is also notified because preferredHeight reads this flag directly.
        /// </summary>
        public bool ProvidePreferredHeight {
            get => _providePreferredHeight;
            set {
                if (Helper.Set(ref _providePreferredHeight, value)) {
                    SetDirty(DirtyLevel.RebuildRects);
                    LayoutRebuilder.MarkLayoutForRebuild(RectTransform);
                }
            }
        }

        public int Spacing {
            get => _spacing;
            set {
                if (Helper.Set(ref _spacing, value)) {
                    SetDirty(DirtyLevel.RebuildRects);
                }
            }
        }

        float ILayoutElement.flexibleHeight => -1f;
        float ILayoutElement.flexibleWidth => -1f;
        int ILayoutElement.layoutPriority => 0;
        float ILayoutElement.minHeight => -1f;
        float ILayoutElement.minWidth => -1f;

        /// <summary>
        /// When enabled, a parent layout can size the list to its full content height; otherwise -1
        /// is reported like the other sizes.
        /// </summary>
        float ILayoutElement.preferredHeight => _providePreferredHeight ? _contentSize.y : -1f;

        float ILayoutElement.preferredWidth => -1f;
        private RectTransform RectTransform => _rectTransform ?? (_rectTransform = (RectTransform)transform);

        /// <summary>
        /// Applies the same padding on all four sides.
        /// </summary>
        public void BringIntoView(TItem item, int padding) {
            BringIntoView(item, (padding, padding, padding, padding));
        }

        public void BringIntoView(TItem item, (int left, int right, int top, int bottom) padding) {
            // Deferred through a coroutine so the item's rect reflects any pending rebuild.
            StartCoroutine(BringIntoViewDelayed(item, padding));
        }

        void ILayoutElement.CalculateLayoutInputHorizontal() {}

        void ILayoutElement.CalculateLayoutInputVertical() {}

        /// <summary>
        /// Pixel offset equals scroll range times normalized scroll. Example: content height 1000,
        /// viewport 400, _scroll.y 0.5 gives y offset 300.
        /// </summary>
        public Vector2 GetViewportOffset() {
            return (GetScrollRange() * _scroll).Round();
        }

        /// <summary>
        /// Only left-button drags scroll. X is negated and y is not, so content follows the
        /// pointer: dragging up (positive delta y) raises the y offset, because content y grows
        /// downward.
        /// </summary>
        void IDragHandler.OnDrag(PointerEventData eventData) {
            if (eventData.button == PointerEventData.InputButton.Left) {
                Scroll(-eventData.delta.x, 0);
                Scroll(+eventData.delta.y, 1);
            }
        }

        /// <summary>
        /// Each wheel unit is 30 pixels. Example: scrollDelta.y of 1 gives delta -30, which scrolls
        /// toward the top unless the setting inverts it.
        /// </summary>
        void IScrollHandler.OnScroll(PointerEventData eventData) {
            var scrollStrength = 30f;
            var delta = -eventData.scrollDelta.y * scrollStrength;
            if (Manager<Settings>.Current.InvertScrollDirection) {
                delta = -delta;
            }

            Scroll(delta);
        }

        /// <summary>
        /// RefreshItems is the highest dirty level, so Rebuild redoes rects and views and calls
        /// SetItem again on every kept view. An inactive list keeps the flag until it is rebuilt
        /// later.
        /// </summary>
        public void RefreshItems(bool preserveAbsoluteScrollPosition = false) {
            _preserveAbsoluteScrollPosition = preserveAbsoluteScrollPosition;
            SetDirty(DirtyLevel.RefreshItems);
            if (IsActive()) {
                Rebuild();
            }
        }

        public void ScrollTo(TItem item, int padding) {
            ScrollTo(item, (padding, padding));
        }

        /// <summary>
        /// The padding is subtracted from the item's top-left corner, so the item ends up padding.x
        /// and padding.y inside the viewport origin.
        /// </summary>
        public void ScrollTo(TItem item, (int x, int y) padding = default) {
            StartCoroutine(ScrollToDelayed(item, padding));
        }

        /// <summary>
        /// Nothing is marked dirty here; call RefreshItems to lay out and show the new source.
        /// </summary>
        public void SetItemSource(IItemSource<TItem> itemSource) {
            _items = itemSource ?? default(EmptyItemSource<TItem>);
        }

        public void SetItemSource(List<TItem> list) {
            SetItemSource(new ListItemSource<TItem>(list));
        }

        public void SetItemSource(UniqueList<TItem> uniqueList) {
            SetItemSource(new UniqueListItemSource<TItem>(uniqueList));
        }

        /// <summary>
        /// The value is clamped to 0..1, and values approximately equal to the current one are
        /// ignored, so repeated scrollbar callbacks don't trigger relayout.
        /// </summary>
        public void SetScroll(float t, int axis) {
            t = Mathf.Clamp01(t);
            if (Mathf.Approximately(_scroll[axis], t)) {
                return;
            }

            _scroll[axis] = t;
            SetDirty(DirtyLevel.LayoutViews);
        }

        /// <summary>
        /// Converts pixels back to the normalized form. An axis with no scroll range gets 0.
        /// Example: y range 600, offset 150 gives 0.25. Offsets past the range end up clamped by
        /// SetScroll.
        /// </summary>
        public void SetViewportOffset(Vector2 offset) {
            var scrollRange = GetScrollRange();
            SetScroll(scrollRange.x > 0f ? offset.x / scrollRange.x : 0f, 0);
            SetScroll(scrollRange.y > 0f ? offset.y / scrollRange.y : 0f, 1);
        }

        public bool TryGetItemView(TItem item, out TItemView itemView) {
            return _itemToView.TryGetValue(item, out itemView);
        }

        protected int GetAvailableWidth() {
            // The rect width is rounded to whole pixels, then left plus right padding is
            // subtracted.
            return Mathf.RoundToInt(RectTransform.rect.width) - _padding.horizontal;
        }

        /// <summary>
        /// The default full width makes RebuildRects place one item per row; an override returning
        /// narrower widths produces a wrapped grid.
        /// </summary>
        protected virtual int GetItemViewWidth(TItem item) {
            return GetAvailableWidth();
        }

        protected override void OnDisable() {
            // Detaches the scrollbar listeners that OnEnable adds, so re-enabling does not stack
            // duplicates.
            if (_scrollbarX != null) {
                _scrollbarX.onValueChanged.RemoveAllListeners();
            }

            if (_scrollbarY != null) {
                _scrollbarY.onValueChanged.RemoveAllListeners();
            }

            LayoutRebuilder.MarkLayoutForRebuild(RectTransform);
        }

        protected override void OnEnable() {
            // Rects are rebuilt on enable because size or items may have changed while disabled.
            SetDirty(DirtyLevel.RebuildRects);
            SetLayoutRebuilderDirty();
            if (_scrollbarX != null) {
                _scrollbarX.onValueChanged.AddListener(t => SetScroll(t, 0));
            }

            if (_scrollbarY != null) {
                _scrollbarY.onValueChanged.AddListener(t => SetScroll(t, 1));
            }
        }

        protected override void OnRectTransformDimensionsChange() {
            if (Helper.Set(ref _lastRectTransformDimensions, RectTransform.rect.size)) {
                SetDirty(DirtyLevel.RebuildRects);
            }
        }

        protected virtual void OnUpdate() {}

        protected void SetDirty(DirtyLevel dirtyLevel) {
            // Keeps the maximum, so a lower request never downgrades pending work. Rebuild's >=
            // checks make each level include the work of lower ones.
            _dirty = (DirtyLevel) Mathf.Max((int) _dirty, (int) dirtyLevel);
        }

        /// <summary>
        /// The rect is relative to the viewport; insetting from the parent's left and top edges
        /// places the view at that offset with that size.
        /// </summary>
        private static void PositionView(TItemView view, Rect rect) {
            var rectTransform = (RectTransform) view.GetRectTransform().transform;
            rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, rect.x, rect.width);
            rectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, rect.y, rect.height);
        }

        /// <summary>
        /// Does nothing if the item has no rect (not in the current source). On each axis, an item
        /// cut off at the start is aligned to the start minus padding, and one cut off at the end
        /// is aligned to the end plus padding. Example: viewport height 400 at offset 100, item
        /// spanning y 550–600, padding.bottom 10 gives target y 600-400+10=210.
        /// </summary>
        private IEnumerator BringIntoViewDelayed(TItem item, (int left, int right, int top, int bottom) padding) {
            yield return WaitForRebuild();
            if (!_rects.TryGetValue(item, out var rect)) {
                yield break;
            }

            var scrollPosition = GetViewportOffset();
            var size = RectTransform.rect.size;
            var itemRect = rect.ToRect();
            if (itemRect.yMin < scrollPosition.y || itemRect.yMax > scrollPosition.y + size.y ||
                itemRect.xMin < scrollPosition.x || itemRect.xMax > scrollPosition.x + size.x) {
                var targetPosition = scrollPosition;
                if (itemRect.yMin < scrollPosition.y) {
                    targetPosition.y = itemRect.yMin - padding.top;
                }
                else if (itemRect.yMax > scrollPosition.y + size.y) {
                    targetPosition.y = itemRect.yMax - size.y + padding.bottom;
                }

                if (itemRect.xMin < scrollPosition.x) {
                    targetPosition.x = itemRect.xMin - padding.left;
                }
                else if (itemRect.xMax > scrollPosition.x + size.x) {
                    targetPosition.x = itemRect.xMax - size.x + padding.right;
                }

                SetViewportOffset(targetPosition);
            }
        }

        private void ClearDirty() {
            _dirty = DirtyLevel.None;
        }

        private ItemViewPool GetPool(System.Type type) {
            // The factory captures the type, so each pool only creates views for its own item
            // type.
            return _pools.TryGetValue(type, out var pool)
                ? pool
                : _pools[type] = new ItemViewPool(transform, () => CreateItemView(type));
        }

        private float GetScrollRange(int axis) {
            // Zero when the content fits in the viewport on that axis, which disables scrolling
            // there.
            return Mathf.Max(0f, _contentSize[axis] - RectTransform.rect.size[axis]);
        }

        private Vector2 GetScrollRange() {
            return new Vector2(GetScrollRange(0), GetScrollRange(1));
        }

        private void LateUpdate() {
            // Only items that currently have a view get OnLateUpdate, in item-source order.
            for (var i = 0; i < _items.Count; ++i) {
                var item = _items[i];
                if (TryGetItemView(item, out var view)) {
                    view.OnLateUpdate();
                }
            }
        }

        /// <summary>
        /// On refresh, first releases views whose item left the source. Then each item is either
        /// positioned, queued for a view, or released by overlap with the viewport. Queued items
        /// get views, preferring views released in this pass. Leftover released views return to
        /// their pools.
        /// </summary>
        private void LayoutViews() {
            var refresh = _dirty >= DirtyLevel.RefreshItems;
            if (refresh) {
                // Removed items are collected first because ReleaseView removes entries from
                // _viewToItem.
                foreach (var (view, item) in _viewToItem) {
                    if (!_items.Contains(item)) {
                        _viewsToRelease.Add((item, view));
                    }
                }

                foreach (var (item, view) in _viewsToRelease) {
                    ReleaseView(view);
                    _releasedViews[item.GetType()].Add(view);
                }

                _viewsToRelease.Clear();
            }

            var itemCount = _items.Count;
            var viewportOffset = GetViewportOffset();
            var viewport = new Rect(viewportOffset, RectTransform.rect.size);
            for (var i = 0; i < itemCount; i++) {
                var item = _items[i];
                // Needs rects for every current item; any path that changes items sets at least
                // RebuildRects, so RebuildRects runs before this.
                var rect = _rects[item];
                var found = TryGetItemView(item, out var view);
                // The overlap test is in content coordinates, then the rect is shifted by the
                // viewport offset into view-local coordinates.
                if (rect.ToRect().Overlaps(viewport)) {
                    var rect1 = new Rect((Vector2) rect.position - viewportOffset, rect.size);
                    if (found) {
                        PositionView(view, rect1);
                        // Existing views are rebound only on refresh, since item data may have
                        // changed without the item moving.
                        if (refresh) {
                            view.SetItem(item);
                        }
                    }
                    else {
                        _requestedViews.Add((item, rect1));
                    }
                }
                else if (found) {
                    ReleaseView(view);
                    _releasedViews[item.GetType()].Add(view);
                }
            }

            foreach (var (item, rect) in _requestedViews) {
                var type = item.GetType();
                // A view released earlier in this pass for the same type is reused before a new
                // one is taken from the pool.
                var view = _releasedViews[type].PopOrDefault() ?? GetPool(type).Take();
                view.SetItem(item);
                _itemToView[item] = view;
                _viewToItem[view] = item;
                PositionView(view, rect);
            }

            // Views not reused in this pass go back to their pools, which deactivate and release
            // them.
            foreach (var type in _releasedViews.Keys) {
                var pool = _pools[type];
                foreach (var view in _releasedViews[type]) {
                    pool.Release(view);
                }
            }

            _requestedViews.Clear();
            _releasedViews.Clear();
        }

        /// <summary>
        /// Order matters: rects before views, because LayoutViews reads _rects, and views before
        /// scrollbars, so scrollbars reflect the new content size.
        /// </summary>
        private void Rebuild() {
            if (_dirty >= DirtyLevel.RebuildRects) {
                // Normalized scroll maps to a different pixel offset once content size changes.
                // Example: offset 300 at range 600 is 0.5; if range becomes 1200 it would jump to
                // 600, so the offset is re-applied as 0.25.
                if (_preserveAbsoluteScrollPosition) {
                    var viewportOffset = GetViewportOffset();
                    RebuildRects();
                    SetViewportOffset(viewportOffset);
                    _preserveAbsoluteScrollPosition = false;
                }
                else {
                    RebuildRects();
                }

                LayoutViews();
                if (_layoutRebuilderDirty) {
                    // Layout might change after the layout rebuilder rebuilds layout, so we mark it here as dirty again.
                    LayoutRebuilder.MarkLayoutForRebuild(RectTransform);
                    _layoutRebuilderDirty = false;
                }
                else {
                    // Scrollbars are synced only when no further layout pass was requested this
                    // time.
                    UpdateScrollbars();
                }
            }
            else if (_dirty >= DirtyLevel.LayoutViews) {
                LayoutViews();
                UpdateScrollbars();
            }

            // Clearing lets any WaitForRebuild coroutines continue on their next step.
            ClearDirty();
        }

        private IEnumerator RebuildDelayed() {
            // Waiting for end of frame lets several changes in one frame be handled together;
            // coroutines started later that frame find nothing dirty and do nothing.
            yield return new WaitForEndOfFrame();
            Rebuild();
        }

        private void RebuildRects() {
            RebuildRects(out var contentSize);
            // Only a changed content size can alter the preferred height, so only then is a layout
            // pass requested.
            if (Helper.Set(ref _contentSize, contentSize)) {
                SetLayoutRebuilderDirty();
            }
        }

        /// <summary>
        /// Flow layout: items go left to right and wrap to a new row, which starts at the current
        /// content bottom plus spacing. Example: available width 300, item width 100, spacing 10: x
        /// positions 0 and 110, then 220+100 exceeds 300, so the third item wraps. With height 50
        /// it lands at y 60.
        /// </summary>
        private void RebuildRects(out Vector2Int contentSize) {
            _rects.Clear();
            if (_items.Count == 0) {
                contentSize = new Vector2Int(0, 0);
                return;
            }

            contentSize = default;
            var x = 0;
            var y = 0;
            var availableWidth = GetAvailableWidth();
            for (var i = 0; i < _items.Count; i++) {
                var item = _items[i];
                var width = GetItemViewWidth(item);
                var height = GetItemViewHeight(item);
                if (x + width > availableWidth) {
                    x = 0;
                    y = contentSize.y + _spacing;
                }

                var rect = new RectInt(x + _padding.left, y + _padding.top, width, height);
                _rects.Add(key: item, value: rect);
                // The content extent is tracked without padding; padding is added once at the end.
                contentSize = Vector2Int.Max(contentSize, new Vector2Int(x + width, y + height));
                x += width + _spacing;
            }

            contentSize = contentSize + new Vector2Int(_padding.horizontal, _padding.vertical);
        }

        private void ReleaseView(TItemView view) {
            // The view must be mapped; both directions of the mapping are removed together.
            _itemToView.Remove(_viewToItem[view]);
            _viewToItem.Remove(view);
        }

        private void Scroll(float delta) {
            if (Mathf.Approximately(delta, 0f)) {
                return;
            }

            // Holding either Alt key turns wheel scrolling horizontal.
            var alt = Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt);
            Scroll(delta, alt ? 0 : 1);
        }

        /// <summary>
        /// Converts a pixel delta to normalized scroll. Example: range 600 and delta 30 add 0.05.
        /// It does nothing when the content fits.
        /// </summary>
        private void Scroll(float delta, int axis) {
            if (Mathf.Approximately(delta, 0f)) {
                return;
            }

            var scrollRange = GetScrollRange(axis);
            if (scrollRange > 0f) {
                SetScroll(_scroll[axis] + delta / scrollRange, axis);
            }
        }

        private IEnumerator ScrollToDelayed(TItem item, (int x, int y) padding) {
            yield return WaitForRebuild();
            if (_rects.TryGetValue(item, out var rect)) {
                // Puts the item's top-left corner at the viewport origin, offset by the padding.
                SetViewportOffset((Vector2) rect.position - new Vector2(padding.x, padding.y));
            }
        }

        private void SetLayoutRebuilderDirty() {
            if (_providePreferredHeight) {
                _layoutRebuilderDirty = true;
            }
        }

        private void Update() {
            // A coroutine is started every frame while anything is dirty.
            if (_dirty != DirtyLevel.None) {
                StartCoroutine(RebuildDelayed());
            }

            OnUpdate();
        }

        /// <summary>
        /// The bar size is the visible fraction of the content. The bar is hidden when the content
        /// fits, and otherwise moved last among siblings so it draws above the item views.
        /// </summary>
        private void UpdateScrollbar(Scrollbar scrollbar, int axis) {
            if (scrollbar == null) {
                return;
            }

            var contentSize = _contentSize[axis];
            var viewportSize = RectTransform.rect.size[axis];
            var scroll = _scroll[axis];
            if (contentSize > 0) {
                scrollbar.size = Mathf.Clamp01(viewportSize / contentSize);
            }

            scrollbar.value = scroll;
            var scrollable = contentSize > viewportSize;
            scrollbar.gameObject.SetActive(scrollable);
            if (scrollable) {
                scrollbar.transform.SetAsLastSibling();
            }
        }

        private void UpdateScrollbars() {
            UpdateScrollbar(_scrollbarX, 0);
            UpdateScrollbar(_scrollbarY, 1);
        }

        /// <summary>
        /// Polls each frame until a rebuild has cleared the dirty level. With preferred height on,
        /// it forces a canvas update and waits one more frame so the parent layout has applied the
        /// new size.
        /// </summary>
        private IEnumerator WaitForRebuild() {
            while (_dirty != DirtyLevel.None) {
                yield return null;
            }

            if (_providePreferredHeight) {
                Canvas.ForceUpdateCanvases();
                yield return null;
            }
        }

        /// <summary>
        /// Ordered so that higher values imply all work of lower ones.
        /// </summary>
        protected enum DirtyLevel {
            None = 0,
            LayoutViews = 1,
            RebuildRects = 2,
            RefreshItems = 3
        }

        /// <summary>
        /// New views are parented under the list. Taking a view activates it; releasing one
        /// deactivates it and calls its Release.
        /// </summary>
        private class ItemViewPool : PoolBase<TItemView> {
            private readonly Transform _parent;
            private readonly System.Func<TItemView> _viewFactory;

            public ItemViewPool(Transform parent, System.Func<TItemView> viewFactory) : base(0) {
                _parent = parent;
                _viewFactory = viewFactory;
            }

            protected override TItemView CreateItem() {
                var view = _viewFactory();
                // Passing worldPositionStays false keeps the view's local layout values instead of
                // preserving its world position.
                view.GetRectTransform().SetParent(_parent.transform, worldPositionStays: false);
                return view;
            }

            protected override void OnRelease(TItemView item) {
                item.GetRectTransform().SetActiveFast(false);
                item.Release();
            }

            protected override void OnTake(TItemView item) {
                item.GetRectTransform().SetActiveFast(true);
            }
        }
    }
}
