/*
 * Builds, filters, sorts and groups the vehicle recipes shown in the unit picker, and turns a
 * click into a result for the caller. Initialize must run first: it finds the child list view and
 * placeholder, stores the recipe type, depot, flip permission and callback, creates Filters with
 * OnFiltersChanged as its change callback, then builds the items and sizes the panel.
 * InvalidateItems makes one item per visible, unlocked recipe and ends by calling
 * OnFiltersChanged. OnFiltersChanged passes the surviving items to the list view under collapsible
 * separators. OnClose removes the screen-size listener that Initialize adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.Game.UI.ModernUI;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowPrimaryView : MonoBehaviour
    {
        /// <summary>
        /// Every item built by InvalidateItems, before any filtering; OnFiltersChanged hands the
        /// list view a filtered, sorted copy.
        /// </summary>
        private readonly List<VehicleUnitPickerWindowItem> _items = new List<VehicleUnitPickerWindowItem>();

        /// <summary>
        /// Separators are cached by their prefixed key, so each refresh reuses the same object; the
        /// collapsed state itself lives in the toggle-state manager under that key.
        /// </summary>
        private readonly Dictionary<string, VehicleUnitPickerWindowSeparator> _separators =
            new Dictionary<string, VehicleUnitPickerWindowSeparator>();

        private bool _allowFlip;
        private Action<VehicleUnitPickerWindow.VehicleUnitPickerWindowResult> _callback;
        private VehicleDepot _depot;

        private LayoutElement _layoutElement;

        private VehicleUnitPickerWindowListView _listView;

        private VehicleUnitPickerWindowPlaceholder _placeholder;
        private Type _vehicleRecipeType;

        public bool AllowNullCouplings { get; set; } = true;
        public FilterValues Filters { get; private set; }

        /// <summary>
        /// Gathers the recipe types, fuel types and reliability grades found across all items,
        /// filtered or not. A configurable recipe with a fuel type adds both Powered and Advanced
        /// here, although GetVehicleRecipeType would class it only as Advanced. A null reliability
        /// adds nothing.
        /// </summary>
        public (ISet<VehicleRecipeType> RecipeTypes, ISet<VehicleUnitType> FuelTypes, ISet<ReliabilityGrade>
            Reliability) GetRecipeTypes()
        {
            var recipeTypes = new HashSet<VehicleRecipeType>();
            var fuelTypes = new HashSet<VehicleUnitType>();
            var reliability = new HashSet<ReliabilityGrade>();
            foreach (var item in _items)
            {
                if (item.Recipe.Type == VehicleUnitType.None)
                {
                    recipeTypes.Add(VehicleRecipeType.Unpowered);
                }
                else
                {
                    recipeTypes.Add(VehicleRecipeType.Powered);
                    fuelTypes.Add(item.Recipe.Type);
                }

                if (item.Recipe.Configurable)
                {
                    recipeTypes.Add(VehicleRecipeType.Advanced);
                }

                if (item.Recipe.Reliability != null)
                {
                    reliability.Add(item.Recipe.Reliability.Value);
                }
            }

            return (recipeTypes, fuelTypes, reliability);
        }

        /// <summary>
        /// The child lookups and Filters must be set before InvalidateItems, because it ends in
        /// OnFiltersChanged, which uses _listView, _placeholder and Filters.
        /// </summary>
        public void Initialize(Type vehicleRecipeType, VehicleDepot depot, bool allowFlip,
            Action<VehicleUnitPickerWindow.VehicleUnitPickerWindowResult> callback, Action resetFiltersCallback)
        {
            _listView = transform.Find<VehicleUnitPickerWindowListView>("ListView");
            _layoutElement = transform.GetComponent<LayoutElement>();
            _placeholder = transform.Find<VehicleUnitPickerWindowPlaceholder>("Placeholder");
            _vehicleRecipeType = vehicleRecipeType;
            _depot = depot;
            _allowFlip = allowFlip;
            _callback = callback;

            Filters = new FilterValues(OnFiltersChanged);
            // The placeholder's reset clears every filter except the coupling ones, then lets the
            // caller update its own filter controls.
            _placeholder.Initialize(() =>
            {
                Filters.ClearButCoupling();
                resetFiltersCallback();
            });

            InvalidateItems();
            Resize();

            UIManager.Current.ScreenSizeChanged.AddListener(Resize);
        }

        /// <summary>
        /// Recipes that are hidden or locked are dropped. The superseded check runs against this
        /// same visible list, so only a recipe the player can see can supersede another.
        /// </summary>
        public void InvalidateItems()
        {
            _items.Clear();
            var recipes = LazyManager<VehicleRecipeManager>.Current.GetAll(_vehicleRecipeType)
                .ToList()
                .Where(x => !x.Hidden && x.IsUnlocked)
                .ToList();
            foreach (var recipe in recipes)
            {
                var matchesDepot = MatchesDepot(recipe);
                var item = new VehicleUnitPickerWindowItem(recipe, matchesDepot, IsSuperseded(recipe, recipes));
                item.Clicked += () =>
                {
                    // An item the depot can't serve is never picked; clicking it selects the depot
                    // in the toolbar instead.
                    if (!matchesDepot)
                    {
                        Toolbar.Current.SelectDepot(_depot);
                        return;
                    }

                    // Items that fail the coupling filter do nothing on click. The result carries
                    // the flip flag set by the last MatchesCoupling call and the current cargo
                    // filter.
                    if (item.MatchesCouplings)
                    {
                        _callback(new VehicleUnitPickerWindow.VehicleUnitPickerWindowResult
                        {
                            Recipe = recipe,
                            Flipped = item.FlippedOnly,
                            Item = Filters.Cargo,
                            LiveryName = item.LiveryName
                        });
                    }
                };
                _items.Add(item);
            }

            OnFiltersChanged();
        }

        /// <summary>
        /// Rebuilds the storages of the item for this recipe. Its capacity indicator is updated
        /// only if the list view currently has a view for it. An unknown recipe does nothing.
        /// </summary>
        public void OnBubbleUpStorage(VehicleRecipe recipe)
        {
            var item = _items.FirstOrDefault(x => x.Recipe == recipe);
            if (item != null)
            {
                item.RebuildStorages();
                if (_listView.TryGetItemView(item, out var view))
                {
                    ((VehicleUnitPickerWindowItemView)view).SetCapacityIndicator();
                }
            }
        }

        public void OnClose()
        {
            UIManager.Current.ScreenSizeChanged.RemoveListener(Resize);
        }

        /// <summary>
        /// Sorts non-superseded items first, because false sorts before true. Ties are broken by
        /// depot match first, then coupling match first, then the higher price first. For example,
        /// two items that match on all three flags, priced 500 and 300, come out in the order 500,
        /// 300.
        /// </summary>
        private static int CompareItems(VehicleUnitPickerWindowItem x, VehicleUnitPickerWindowItem y)
        {
            var result = x.IsSuperseded.CompareTo(y.IsSuperseded);
            if (result != 0)
            {
                return result;
            }

            result = y.MatchesDepot.CompareTo(x.MatchesDepot);
            if (result != 0)
            {
                return result;
            }

            result = y.MatchesCouplings.CompareTo(x.MatchesCouplings);
            if (result != 0)
            {
                return result;
            }

            return y.Recipe.Price.CompareTo(x.Recipe.Price);
        }

        /// <summary>
        /// With no cargo filter every item passes; otherwise the item needs a storage holding
        /// exactly that cargo.
        /// </summary>
        private bool FilterByCargo(VehicleUnitPickerWindowItem item)
        {
            if (Filters.Cargo == null)
            {
                return true;
            }

            return item.Storages.ToList().Any(x => x.Item == Filters.Cargo);
        }

        /// <summary>
        /// Only recipes that have a unit whose asset has storages must have at least one entry in
        /// Storages; recipes whose units have no storages always pass.
        /// </summary>
        private bool FilterByHasUnlockedStorages(VehicleUnitPickerWindowItem item)
        {
            if (item.Recipe.Sections.SelectMany(x => x.Units).Select(x => x.Unit.AssetId)
                .Any(x => LazyManager<StorageManager>.Current.HasStorages(x)))
            {
                return item.Storages.Count > 0;
            }

            return true;
        }

        /// <summary>
        /// An item passes only if its recipe type, fuel type and reliability (which may be null)
        /// are all enabled in Filters.
        /// </summary>
        private bool FilterByHideFlags(VehicleUnitPickerWindowItem item)
        {
            return Filters.IsVehicleRecipeTypeSet(GetVehicleRecipeType(item.Recipe)) &&
                   Filters.IsFuelTypeSet(item.Recipe.Type) && Filters.IsReliabilitySet(item.Recipe.Reliability);
        }

        /// <summary>
        /// In generation mode, items are grouped by generation, with the highest value first and
        /// ties ordered by average price, highest first. Otherwise they are split by the superseded
        /// flag: the current items form a keyless group with no separator, and the superseded items
        /// go under a "Superseded" separator. Groups keep their order of first appearance, so the
        /// sort places the keyless group first.
        /// </summary>
        private List<Group> GetGroups(List<VehicleUnitPickerWindowItem> items)
        {
            if (DebugSettings.VehicleUnitGenerations)
            {
                return items.GroupBy(x => x.Recipe.Generation)
                    .OrderByDescending(x => x.Key.Value)
                    .ThenByDescending(x => x.Sum(y => y.Recipe.Price) / x.Count())
                    .Select(x => new Group(x.Key.ToString(), x.Key.ToString(), ToggleSeparator, x.ToList()))
                    .ToList();
            }

            return items.GroupBy(x => x.IsSuperseded).Select(x =>
                    x.Key ? new Group("Superseded", S.Superseded, ToggleSeparator, x.ToList()) : new Group(x.ToList()))
                .ToList();
        }

        /// <summary>
        /// Configurable takes priority, so a powered configurable recipe counts as Advanced.
        /// </summary>
        private VehicleRecipeType GetVehicleRecipeType(VehicleRecipe recipe)
        {
            if (recipe.Configurable)
            {
                return VehicleRecipeType.Advanced;
            }

            if (recipe.Type != VehicleUnitType.None)
            {
                return VehicleRecipeType.Powered;
            }

            return VehicleRecipeType.Unpowered;
        }

        /// <summary>
        /// Generation mode turns supersession off, so items are grouped by generation instead.
        /// </summary>
        private bool IsSuperseded(VehicleRecipe recipe, List<VehicleRecipe> recipes)
        {
            if (DebugSettings.VehicleUnitGenerations)
            {
                return false;
            }

            return recipes.Any(x => recipe.Generation.IsSupersededBy(x.Generation));
        }

        /// <summary>
        /// Resets FlippedOnly on every call, so the flag only reflects the current filters. Filter
        /// Coupling1 is matched against the first unit of the first section, and Coupling2 against
        /// the last unit of the last section; a null side matches anything. Example: filter (A,
        /// null) and recipe ends (B, A). The direct check fails because A≠B. When flipping is
        /// allowed, A matches the far end, so the item matches with FlippedOnly set.
        /// </summary>
        private bool MatchesCoupling(VehicleUnitPickerWindowItem item)
        {
            var recipe = item.Recipe;
            item.FlippedOnly = false;
            var first1 = Filters.Coupling1;
            var first2 = Filters.Coupling2;
            if (first1 == null && first2 == null)
            {
                return AllowNullCouplings;
            }

            var first1b = recipe.Sections.First().Units.First();
            var first2b = recipe.Sections.Last().Units.Last();
            var second1 = first1b.Coupling1;
            var second2 = first2b.Coupling2;

            if ((first1 == null || first1 == second1) && (first2 == null || first2 == second2))
            {
                return true;
            }

            if (_allowFlip)
            {
                if ((first1 == null || first1 == second2) && (first2 == null || first2 == second1))
                {
                    item.FlippedOnly = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The debug setting bypasses the check, and with no depot every recipe counts as matching.
        /// </summary>
        private bool MatchesDepot(VehicleRecipe recipe)
        {
            if (DebugSettings.IgnoreDepotMatching)
            {
                return true;
            }

            return _depot?.CanServeVehicleRecipe(recipe) ?? true;
        }

        private void OnFiltersChanged()
        {
            var items = new List<VehicleUnitPickerWindowItem>();
            foreach (var item in _items)
            {
                // Items that fail the type, cargo or storage filters are left out. A coupling
                // mismatch does not remove an item; it is only marked through SetFilterInfo, and
                // the sort pushes it down.
                if (FilterByHideFlags(item) && FilterByCargo(item) && FilterByHasUnlockedStorages(item))
                {
                    item.SetFilterInfo(MatchesCoupling(item), Filters.Cargo);
                    items.Add(item);
                }
            }

            // The list is sorted before grouping, so both the group order and the order inside
            // each group follow CompareItems.
            items.Sort(CompareItems);

            var itemSource = new List<VehicleUnitPickerWindowItemBase>();
            foreach (var group in GetGroups(items))
            {
                if (group.Key != null)
                {
                    var key = "VehicleUnitPickerWindow." + group.Key;
                    if (!_separators.TryGetValue(key, out var separator))
                    {
                        separator = new VehicleUnitPickerWindowSeparator(key, group.OnToggle);
                        _separators.Add(key, separator);
                    }

                    // The count includes items hidden by collapsing, because group.Items is never
                    // trimmed.
                    separator.Text = $"{group.Name} ({group.Items.Count})";
                    itemSource.Add(separator);
                    // A collapsed group keeps its header in the list but skips its items.
                    if (separator.Collapsed)
                    {
                        continue;
                    }
                }

                foreach (var item in group.Items)
                {
                    itemSource.Add(item);
                }
            }

            // The padding shrinks from 14 to 8 when a separator sits at the top or bottom edge.
            _listView.PaddingTop = itemSource.FirstOrDefault() is VehicleUnitPickerWindowSeparator ? 8 : 14;
            _listView.PaddingBottom = itemSource.LastOrDefault() is VehicleUnitPickerWindowSeparator ? 8 : 14;
            _listView.SetItemSource(itemSource);
            _listView.RefreshItems(true);
            // The placeholder shows only when nothing is listed, not even a separator.
            _placeholder.SetActive(itemSource.Count == 0);
        }

        /// <summary>
        /// The width fits whole item columns inside 70% of the screen width. The height is 77% of
        /// the screen height, divided by the UI scale to give layout units.
        /// </summary>
        private void Resize()
        {
            var width = GridLayoutHelper.FitToWidth(VehicleUnitPickerWindowListView.ItemWidth,
                _listView.PaddingLeft + _listView.PaddingRight, _listView.Spacing, Screen.width * 0.7f,
                out _);
            _layoutElement.preferredWidth = width;
            _layoutElement.preferredHeight = 0.77f * Screen.height / UIManager.Current.Scale;
        }

        /// <summary>
        /// Flips the stored state and rebuilds the list. When a group is expanded, the view scrolls
        /// so its separator sits at the top padding.
        /// </summary>
        private void ToggleSeparator(VehicleUnitPickerWindowSeparator separator)
        {
            separator.Collapsed = !separator.Collapsed;
            OnFiltersChanged();
            if (!separator.Collapsed)
            {
                _listView.ScrollTo(separator, _listView.PaddingTop);
            }
        }

        /// <summary>
        /// A group with a null Key produces no separator; only the keyed constructor sets Key, Name
        /// and OnToggle.
        /// </summary>
        private readonly struct Group
        {
            public Group(List<VehicleUnitPickerWindowItem> items)
            {
                this = default(Group);
                this.Items = items;
            }

            public Group(string key, string name, Action<VehicleUnitPickerWindowSeparator> onToggle,
                List<VehicleUnitPickerWindowItem> items)
            {
                this.Key = key;
                this.Name = name;
                this.OnToggle = onToggle;
                this.Items = items;
            }

            public List<VehicleUnitPickerWindowItem> Items { get; }
            public string Key { get; }
            public string Name { get; }
            public Action<VehicleUnitPickerWindowSeparator> OnToggle { get; }
        }
    }
}
