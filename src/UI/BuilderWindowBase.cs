/*
 * Hosts a filterable, sortable list of buildable items that subclasses supply through FillItems,
 * and turns a picked item into the active tool through CreateTool. InitializeFrame builds the UI
 * from a prefab, wires the toolbar and sidebar, and loads the items; a research change reloads
 * them. Toolbar, sidebar and separator changes call OnFiltersChanged, which rebuilds the visible
 * list, with a collapsible separator for superseded items, and then refreshes the sidebar. The
 * chosen asset is recorded with BuilderWindowManager, while OnUpdate rederives SelectedItem every
 * frame from the subclass's IsSelected and rebuilds per-item settings when IsSettingsDirty reports
 * a change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Researches;
using QuateRel.Tools.Remover;
using QuateRel.UI.Windows;

namespace QuateRel.UI
{
    public abstract class BuilderWindowBase : RichWindow
    {
        /// <summary>
        /// Every item from the last FillItems call, kept in the current sort order; filtering never
        /// removes anything from it and builds a separate list instead.
        /// </summary>
        private readonly List<BuilderWindowItem> _allItems = new List<BuilderWindowItem>();
        /// <summary>
        /// One entry per distinct item category, with items that have no category mapped to
        /// _otherCategory; the sidebar reads it through Categories.
        /// </summary>
        private readonly List<(AssetCategory Category, RawSprite Icon)> _categories =
            new List<(AssetCategory, RawSprite)>();
        /// <summary>
        /// Categories with at least one item that passes the text and pack filters, whatever the
        /// sidebar selection is; rebuilt on every OnFiltersChanged.
        /// </summary>
        private readonly HashSet<AssetCategory> _enabledCategories = new HashSet<AssetCategory>();
        /// <summary>
        /// Shared category object for items whose Category is null, so they group and filter
        /// together under one sidebar entry.
        /// </summary>
        private readonly AssetCategory _otherCategory = new AssetCategory {DisplayName = S.OtherCategory};
        /// <summary>
        /// Item count per pack, recomputed from _allItems and handed to the pack picker.
        /// </summary>
        private readonly Dictionary<AssetManagement.Pack, int> _packToAmount = new Dictionary<AssetManagement.Pack, int>();
        /// <summary>
        /// Separators are cached by key so that their Collapsed state survives list rebuilds.
        /// </summary>
        private readonly Dictionary<string, BuilderWindowSeparator> _separators = new Dictionary<string, BuilderWindowSeparator>();
        private readonly Dictionary<BuilderWindowSortingType, ItemComparer> _sortingComparers = new Dictionary<BuilderWindowSortingType, ItemComparer>();
        private Transform _content;
        private Panel _fakeHeaderCornersPanel;
        private BuilderWindowListView _listView;
        private Transform _placeholder;
        private Text _placeholderText;
        /// <summary>
        /// Last sidebar category seen by OnFiltersChanged, used to detect a switch of category.
        /// </summary>
        private AssetCategory _previousSelectedCategory;
        private AssetCategory _selectedCategory;
        private Transform _settingsContainer;
        private Game.UI.SettingsControl _settingsControl;
        private Transform _settingsSeparator;
        /// <summary>
        /// True when FillItems produced no items; while it is set, the nothing-researched text wins
        /// over the nothing-found text.
        /// </summary>
        private bool _showNothingResearchedPlaceholder;
        private BuilderWindowSidebar _sidebar;
        /// <summary>
        /// Tool created by the last Select; it is compared with the UI manager's tool so that a
        /// close or cancel affects only this window's own tool.
        /// </summary>
        private ITool _tool;
        private Game.UI.BuilderWindowToolbar _toolbar;

        public List<(AssetCategory Category, RawSprite Icon)> Categories => _categories;
        public BuilderWindowItem SelectedItem { get; private set; }
        public Game.UI.BuilderWindowViewType ViewType => _toolbar.State.ViewType;

        /// <summary>
        /// Sorting types handed to the toolbar during InitializeFrame.
        /// </summary>
        protected abstract BuilderWindowSortingType BuilderWindowSortingTypes { get; }

        /// <summary>
        /// Returns the live dictionary itself, which changes whenever the items are reloaded.
        /// </summary>
        public Dictionary<AssetManagement.Pack, int> GetPacksForPackPicker()
        {
            return _packToAmount;
        }

        public bool IsAssetCategoryEnabled(AssetCategory category)
        {
            return _enabledCategories.Contains(category);
        }

        public void OnAssetCategoryChanged()
        {
            OnFiltersChanged();
        }

        public void OnFiltersChanged()
        {
            // Matches compares the sanitized, lower-cased item name with the already sanitized
            // filter value; a null or empty name never matches.
            BuilderWindowFilterArgs filterArgs = _toolbar.GetFilterArgs();
            bool Matches(string s)
            {
                return !string.IsNullOrEmpty(s) && StringHelper.Sanitize(s).ToLower().Contains(filterArgs.SanitizedValue);
            }

            AssetCategory selectedCategory = _sidebar.SelectedCategory;
            _enabledCategories.Clear();

            var items = new List<BuilderWindowItem>();
            // An empty filter value lets every item pass the text test without calling Matches.
            bool noFilter = string.IsNullOrEmpty(filterArgs.FilteredValue);

            foreach (BuilderWindowItem item in _allItems)
            {
                bool isFilterMatch = noFilter || Matches(item.Name);
                AssetCategory category = item.Category ?? _otherCategory;
                // A null SelectedPacks means no pack restriction.
                if (isFilterMatch && filterArgs.SelectedPacks != null)
                {
                    isFilterMatch &= filterArgs.SelectedPacks.Contains(item.Pack);
                }

                // The category is recorded before the sidebar test, so every category with text
                // and pack matches stays enabled while another category is selected. Example: if
                // "rail" matches items in categories A and B and A is selected, both A and B are
                // enabled but only A's items are listed.
                if (isFilterMatch)
                {
                    _enabledCategories.Add(category);
                }

                if (isFilterMatch && selectedCategory != null)
                {
                    isFilterMatch &= category == selectedCategory;
                }

                if (isFilterMatch)
                {
                    items.Add(item);
                }
            }

            // The counts are written back into filterArgs; the total covers all loaded items, not
            // only those in the selected category.
            filterArgs.FilteredAmount = items.Count;
            filterArgs.TotalAmount = _allItems.Count;

            bool anyFound = items.Count > 0;
            ShowNothingFoundPlaceholder(!anyFound);

            // Flat source for the list view: for each group, an optional separator followed by the
            // group's items unless that separator is collapsed.
            var result = new List<BuilderWindowItemBase>();
            foreach (Group group in GetGroups(items))
            {
                if (group.Key != null)
                {
                    // The key is prefixed, for example "BuilderWindow.Superseded", and each
                    // separator is created once; its text is refreshed on every pass with the
                    // current count, so 3 items give "name (3)".
                    string key = "BuilderWindow." + group.Key;
                    if (!_separators.TryGetValue(key, out BuilderWindowSeparator separator))
                    {
                        separator = new BuilderWindowSeparator(key, group.OnToggle);
                        _separators.Add(key, separator);
                    }
                    separator.Text = $"{group.Name} ({group.Items.Count})";
                    result.Add(separator);

                    // A collapsed group keeps its header visible but adds none of its items.
                    if (separator.Collapsed)
                    {
                        continue;
                    }
                }

                foreach (BuilderWindowItem item in group.Items)
                {
                    result.Add(item);
                }
            }

            // Padding is 8 when the list starts or ends with a separator and 14 otherwise,
            // including when the list is empty.
            _listView.PaddingTop = result.FirstOrDefault() is BuilderWindowSeparator ? 8 : 14;
            _listView.PaddingBottom = result.LastOrDefault() is BuilderWindowSeparator ? 8 : 14;
            _listView.SetItemSource(result);
            _listView.RefreshItems(true);

            // Helper.Set stores the sidebar's category in _previousSelectedCategory; when it
            // reports true and something matched, the first listed item is selected and then
            // scrolled to on the next frame.
            if (Helper.Set(ref _previousSelectedCategory, _sidebar.SelectedCategory) && anyFound)
            {
                Select(result.OfType<BuilderWindowItem>().FirstOrDefault());
                StartCoroutine(ScrollToSelectedItemNextFrame());
            }

            InvalidateSidebar();
        }

        public void OnToolbarSortingChanged(Game.UI.BuilderWindowSortingArgs builderWindowSortingArgs)
        {
            // An unknown sorting type is ignored; otherwise _allItems is sorted in place and the
            // visible list is rebuilt from it.
            if (_sortingComparers.TryGetValue(builderWindowSortingArgs.BuilderWindowSortingType, out ItemComparer comparer))
            {
                SortItems(_allItems, comparer, builderWindowSortingArgs.BuilderWindowSortingOrder);
                OnFiltersChanged();
            }
        }

        public void OnToolbarViewChanged()
        {
            // Compact view uses a spacing of 8, full view a spacing of 12.
            _listView.Spacing = ViewType == Game.UI.BuilderWindowViewType.Compact ? 8 : 12;
            _listView.RefreshItems();
        }

        /// <summary>
        /// For a non-null item this does not set SelectedItem, which OnUpdate recomputes from
        /// IsSelected; it records the asset with BuilderWindowManager and makes a fresh tool from
        /// CreateTool the active UI tool. A null item only clears SelectedItem.
        /// </summary>
        public void Select(BuilderWindowItem item, bool bringIntoView = false)
        {
            if (item == null)
            {
                SelectedItem = null;
                return;
            }

            BuilderWindowManager.Current.SelectAsset(item.AssetId);
            UIManager.Current.SetTool(_tool = CreateTool(item));

            if (bringIntoView)
            {
                // Deferred by one frame, and the scroll happens only if SelectedItem is set at
                // that point.
                StartCoroutine(BringSelectedItemIntoViewNextFrame());
            }
        }

        private IEnumerator BringSelectedItemIntoViewNextFrame()
        {
            yield return null;

            if (SelectedItem != null)
            {
                _listView.BringIntoView(SelectedItem, 20);
            }
        }

        public override void Show()
        {
            base.Show();
            // Picks a previously chosen asset, or else the first item, each time the window is
            // shown.
            SelectDefaultItem();
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            Height = Constraint.FitContent(800);

            // Each part is looked up by its hierarchy path inside the instantiated content prefab.
            _content = Instantiate(R.Game.UI.BuilderWindow.BuilderWindowContent, ContentContainer).transform;
            _fakeHeaderCornersPanel = _content.Find<Panel>("Background/Panel/Panel");
            _placeholder = _content.Find("Wrapper/Body/Placeholder");
            _placeholderText = _content.Find<Text>("Wrapper/Body/Placeholder/Text");
            _placeholderText.text = S.BuilderWindowPlaceholder;

            _listView = _content.Find<BuilderWindowListView>("Wrapper/Body/ListView");
            _listView.Initialize(this);

            _settingsSeparator = _content.Find<Transform>("SettingsSeparator");
            _settingsContainer = _content.Find<Transform>("SettingsContainer");

            _settingsControl = new Game.UI.SettingsControl(_settingsContainer);
            // Settings stay hidden until OnUpdate finds content in the settings host.
            SetSettingsVisibility(false);

            // Both subscriptions are removed again in OnClose.
            ResearchManager.Current.Changed += OnResearchCompleted;
            UIManager.Current.ToolCancelled += OnToolCancelled;

            Title = GetTitle();
            // The toolbar and sidebar must exist before InvalidateItems runs, because it
            // invalidates both.
            InitializeToolbar(BuilderWindowSortingTypes);
            InvalidateItems();
        }

        protected internal override void OnClose()
        {
            base.OnClose();
            ResearchManager.Current.Changed -= OnResearchCompleted;
            UIManager.Current.ToolCancelled -= OnToolCancelled;
            // The active tool is cleared only if it is still the one this window created.
            if (UIManager.Current.Tool == _tool)
            {
                UIManager.Current.SetTool(null);
            }
            _tool = null;
        }

        protected virtual void InitializeSettings(Game.UI.SettingsControl settingsControl)
        {
        }

        protected void InitializeToolbar(Game.UI.BuilderWindowSortingType builderWindowSortingTypes = Game.UI.BuilderWindowSortingType.All)
        {
            // Packs are counted and the comparers registered before _toolbar.Initialize, which
            // receives this window.
            InvalidatePackToAmount();

            _sidebar = _content.Find<BuilderWindowSidebar>("Wrapper/Sidebar");
            _sidebar.Initialize(this);
            // The window's left margin is the negative of the wrapper's left padding.
            Margin.left = -_content.Find<HorizontalLayoutGroup>("Wrapper").padding.left;

            _toolbar = _content.Find<Game.UI.BuilderWindowToolbar>("Wrapper/Body/Toolbar");
            FillSortingComparers();
            _toolbar.Initialize(this, builderWindowSortingTypes);
        }

        protected abstract ITool CreateTool(BuilderWindowItem item);

        protected abstract void FillItems(List<BuilderWindowItem> result);

        protected abstract string GetTitle();

        /// <summary>
        /// The default reports nothing as selected, so SelectedItem stays null unless a subclass
        /// overrides this.
        /// </summary>
        protected virtual bool IsSelected(BuilderWindowItem item)
        {
            return false;
        }

        /// <summary>
        /// Subclasses return true to make OnUpdate clear and rebuild the settings controls.
        /// </summary>
        protected virtual bool IsSettingsDirty()
        {
            return false;
        }

        protected override void OnShow()
        {
            base.OnShow();

            StartCoroutine(ScrollToSelectedItemNextFrame());
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // SelectedItem is rederived every frame. Settings are rebuilt only while an item is
            // selected and marked dirty, and they are cleared when nothing is selected; visibility
            // follows whether the host has any children.
            SelectedItem = GetSelectedItem();
            if (SelectedItem != null)
            {
                if (IsSettingsDirty())
                {
                    if (_settingsControl.ContentHost.childCount > 0)
                    {
                        _settingsControl.ContentHost.Clear();
                    }
                    InitializeSettings(_settingsControl);
                }
            }
            else
            {
                if (_settingsControl.ContentHost.childCount > 0)
                {
                    _settingsControl.ContentHost.Clear();
                }
            }
            SetSettingsVisibility(_settingsControl.ContentHost.childCount > 0);

            // With the right-click-to-cancel setting on, a right click in the world closes the
            // window when nothing is selected, except while the object remover tool is active.
            if (Manager<Settings>.Current.RightMouseButtonClickToCancel && SelectedItem == null && UIManager.WorldRightMouseClick && !(UIManager.Tool is ObjectRemoverTool))
            {
                Close();
            }
        }

        private void FillSortingComparers()
        {
            // Each comparer supplies only the final key; ItemComparer.Compare applies the
            // superseded, favorite and Order keys first.
            _sortingComparers[BuilderWindowSortingType.ByName] = new ItemComparer((x, y) => x.Name.CompareTo(y.Name));
            _sortingComparers[BuilderWindowSortingType.ByPrice] = new ItemComparer((x, y) => x.Price.CompareTo(y.Price));
            // When both heights are zero the items are compared by Area, otherwise by Volume; an
            // item built without a size gets Xyz.Zero and so counts as flat.
            _sortingComparers[BuilderWindowSortingType.BySize] = new ItemComparer((x, y) =>
            {
                Comparer<int> c = Comparer<int>.Default;
                Xyz sx = x.Size;
                Xyz sy = y.Size;
                return sx.Y == 0 && sy.Y == 0
                    ? c.Compare(sx.Area, sy.Area)
                    : c.Compare(sx.Volume, sy.Volume);
            });
        }

        /// <summary>
        /// Superseded items get a keyed group that shows a separator, and the rest get an unkeyed
        /// group without one. GroupBy keeps the order in which keys first occur, so after a sort
        /// with ItemComparer the unkeyed group comes first.
        /// </summary>
        private List<Group> GetGroups(List<BuilderWindowItem> items)
        {
            return items.GroupBy(x => x.IsSuperseded)
                .Select(x => x.Key
                    ? new Group("Superseded", S.Superseded, ToggleSeparator, x.ToList())
                    : new Group(x.ToList()))
                .ToList();
        }

        /// <summary>
        /// Returns the first item the subclass reports as selected, scanning _allItems in order, or
        /// null.
        /// </summary>
        private BuilderWindowItem GetSelectedItem()
        {
            foreach (BuilderWindowItem item in _allItems)
            {
                if (IsSelected(item))
                {
                    return item;
                }
            }
            return null;
        }

        private void InvalidateCorners()
        {
            // Only the top-right corner is enabled when the sidebar has items; otherwise both top
            // corners are.
            _fakeHeaderCornersPanel.EnabledCorners = _sidebar.HasItems ? PanelCorners.TopRight : PanelCorners.TopLeft | PanelCorners.TopRight;
        }

        /// <summary>
        /// Reloads from the subclass: it replaces the items, rebuilds the categories and updates
        /// the placeholder, toolbar and corners, but does not itself call OnFiltersChanged.
        /// </summary>
        private void InvalidateItems()
        {
            _allItems.Clear();
            _categories.Clear();

            FillItems(_allItems);

            // Categories keep the order in which they first occur, except that the null category
            // moves last through the stable OrderBy on key == null; each takes the icon of its
            // group's last item.
            _categories.AddRange(_allItems.GroupBy(x => x.Category)
                .OrderBy(x => x.Key == null)
                .Select(x => (x.Key ?? _otherCategory, x.Last().Icon)));

            ToggleNothingResearchedPlaceholder(_allItems.Count == 0);

            InvalidateToolbarAndSidebar();
        }

        private void InvalidatePackToAmount()
        {
            _packToAmount.Clear();
            foreach (BuilderWindowItem item in _allItems)
            {
                // The first item of a pack stores 1, and each further item adds 1.
                _packToAmount[item.Pack] = _packToAmount.TryGetValue(item.Pack, out int amount) ? amount + 1 : 1;
            }
        }

        private void InvalidateSidebar()
        {
            _sidebar.Invalidate();
        }

        private void InvalidateToolbarAndSidebar()
        {
            InvalidatePackToAmount();
            // The toolbar is hidden while there are no items.
            _toolbar.SetActive(_allItems.Count > 0);
            _toolbar.Invalidate();
            InvalidateCorners();
        }

        private void OnResearchCompleted()
        {
            InvalidateItems();
        }

        private void OnToolCancelled(ITool tool)
        {
            // Only a cancellation of this window's own tool closes the window.
            if (tool == _tool)
            {
                Close();
            }
        }

        private IEnumerator ScrollToSelectedItemNextFrame()
        {
            yield return null;

            if (SelectedItem != null)
            {
                _listView.ScrollTo(SelectedItem, 20);
            }
        }

        /// <summary>
        /// Prefers an asset already chosen through BuilderWindowManager, scanning that list from
        /// the end so later entries win, and falls back to the first item. Does nothing when there
        /// are no items.
        /// </summary>
        private void SelectDefaultItem()
        {
            if (_allItems.Count == 0)
            {
                return;
            }

            ImmutableList<int> assetIds = BuilderWindowManager.Current.GetSelectedAssets();
            for (int i = assetIds.Count - 1; i >= 0; i--)
            {
                int assetId = assetIds[i];
                foreach (BuilderWindowItem item in _allItems)
                {
                    if (item.AssetId == assetId)
                    {
                        Select(item);
                        return;
                    }
                }
            }

            Select(_allItems[0]);
        }

        private void SetSettingsVisibility(bool visible)
        {
            _settingsSeparator.gameObject.SetActive(visible);
            _settingsContainer.gameObject.SetActive(visible);
        }

        private void ShowNothingFoundPlaceholder(bool show)
        {
            // The nothing-researched text takes precedence, and the placeholder stays visible
            // while that flag is set even when items are found.
            if (show && !_showNothingResearchedPlaceholder)
            {
                _placeholderText.text = S.NothingFound;
            }
            _placeholder.gameObject.SetActive(show || _showNothingResearchedPlaceholder);
        }

        private void SortItems(List<BuilderWindowItem> items, ItemComparer comparer, Game.UI.BuilderWindowSortingOrder builderWindowSortingOrder)
        {
            // Order is stored on the shared comparer before sorting, so the comparer keeps the
            // last direction used.
            comparer.Order = builderWindowSortingOrder;
            items.Sort(comparer);
        }

        private void ToggleNothingResearchedPlaceholder(bool show)
        {
            _showNothingResearchedPlaceholder = show;
            if (show)
            {
                _placeholderText.text = S.BuilderWindowPlaceholder;
            }
            _placeholder.gameObject.SetActive(show);
        }

        private void ToggleSeparator(BuilderWindowSeparator separator)
        {
            // The flag is flipped first, then the list is rebuilt so the group's items are added
            // or dropped; after expanding, the list scrolls so the separator sits at the top
            // padding.
            separator.Collapsed = !separator.Collapsed;
            OnFiltersChanged();

            if (!separator.Collapsed)
            {
                _listView.ScrollTo(separator, _listView.PaddingTop);
            }
        }

        /// <summary>
        /// Puts non-superseded items before superseded ones, favorites before the rest, then sorts
        /// by Order ascending, and only then by the supplied key. The direction reverses only that
        /// last key, so a descending price sort still keeps favorites first.
        /// </summary>
        public class ItemComparer : IComparer<BuilderWindowItem>
        {
            private readonly Func<BuilderWindowItem, BuilderWindowItem, int> _compare;

            public ItemComparer(Func<BuilderWindowItem, BuilderWindowItem, int> compare)
            {
                _compare = compare;
            }

            public Game.UI.BuilderWindowSortingOrder Order { get; set; }

            public int Compare(BuilderWindowItem x, BuilderWindowItem y)
            {
                // false sorts before true, so superseded items go last.
                int compare = x.IsSuperseded.CompareTo(y.IsSuperseded);
                if (compare != 0) return compare;

                // The arguments are swapped so that favorites (true) come first.
                compare = y.Favorite.CompareTo(x.Favorite);
                if (compare != 0) return compare;

                compare = x.Order.CompareTo(y.Order);
                if (compare != 0) return compare;

                return Order == Game.UI.BuilderWindowSortingOrder.Ascending ? _compare(x, y) : _compare(y, x);
            }
        }

        /// <summary>
        /// A group made with the one-argument constructor has a null Key, Name and OnToggle, and
        /// OnFiltersChanged then emits no separator for it.
        /// </summary>
        private readonly struct Group
        {
            public Group(List<BuilderWindowItem> items) : this()
            {
                Items = items;
            }

            public Group(string key, string name, Action<BuilderWindowSeparator> onToggle, List<BuilderWindowItem> items)
            {
                Key = key;
                Name = name;
                OnToggle = onToggle;
                Items = items;
            }

            public string Key { get; }
            public List<BuilderWindowItem> Items { get; }
            public string Name { get; }
            public Action<BuilderWindowSeparator> OnToggle { get; }
        }
    }
}
