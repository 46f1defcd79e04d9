/*
 * Shows a lab's overview tab, which swaps between two resource lists. While the lab has an
 * uncompleted research, it shows the money and items needed per day against what is on hand.
 * Otherwise it shows the money and the items reachable from the lab's enabled storage sources.
 * Initialize builds one view per item in both lists up front, and later refreshes only toggle and
 * update those views. Invalidate runs every frame and is forced from Initialize and OnSelect. Its
 * cached flag and research make container visibility and button colors change only when they
 * differ.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Researches;
using QuateRel.UI;
using QuateRel.UI.Controls;
using Math = System.Math;

namespace QuateRel.Game.UI {
    public class LabWindowOverviewTab : MonoBehaviour, IWindowTabSelectHandler {
        /// <summary>
        /// Items in RecipeManager order, filled once in Initialize; both refresh loops walk this
        /// list, so the views keep that order.
        /// </summary>
        private readonly List<Item> _allItems = new List<Item>();
        private readonly Dictionary<Item, int> _availableItems = new Dictionary<Item, int>();
        private readonly Dictionary<Item, ProgressResourceView> _itemToProgressResourceView = new Dictionary<Item, ProgressResourceView>();
        /// <summary>
        /// Scratch map of the current research's per-day item counts, rebuilt on each
        /// required-resources refresh.
        /// </summary>
        private readonly Dictionary<Item, int> _itemToRequiredCount = new Dictionary<Item, int>();
        private readonly Dictionary<Item, ResourceView> _itemToResourceView = new Dictionary<Item, ResourceView>();
        private Transform _availableResourcesItems;
        private Transform _availableResourcesItemsContainer;
        private Lab _lab;
        private Research _labResearch;
        /// <summary>
        /// Last value seen by Invalidate; a change flips which list container is visible.
        /// </summary>
        private bool _labResearchInProgress;
        private ProgressResourceView _moneyProgressResourceView;

        private ResourceView _moneyResourceView;
        private Transform _requiredResourcesItems;
        private Transform _requiredResourcesItemsContainer;
        private Button _selectResearchButton;
        private Text _selectResearchButtonText;
        private Transform _separator;

        public void Initialize(Lab lab) {
            _lab = lab;
            _labResearch = lab.Research;

            transform.Find<LabWindowOverviewTabHeader>("Container/Header").Initialize(lab);

            _separator = transform.Find("Container/Separator");
            _selectResearchButton = transform.Find<Button>("Container/SelectResearchButton");
            // The lambda reads lab.Research at click time, so the picker opens on whatever
            // research is current then.
            _selectResearchButton.onClick.AddListener(() => ResearchPickerWindow.ShowUnique(lab, lab.Research));
            _selectResearchButtonText = _selectResearchButton.transform.Find<Text>("Text");

            _requiredResourcesItemsContainer = transform.Find("Container/Resources/Required");
            _requiredResourcesItems = _requiredResourcesItemsContainer.Find<ScrollRect>("ScrollView").content;
            _availableResourcesItemsContainer = transform.Find("Container/Resources/Available");
            _availableResourcesItems = _availableResourcesItemsContainer.Find<ScrollRect>("ScrollView").content;

            // The money views are instantiated before the item loop, so each is the first child of
            // its list.
            _moneyResourceView = Instantiate(R.Game.UI.ResourceView, _availableResourcesItems);

            _moneyProgressResourceView = Instantiate(R.Game.UI.ProgressResourceView, _requiredResourcesItems);
            _moneyProgressResourceView.Initialize(UIFormat.Money.Symbol);
            _moneyProgressResourceView.Format = ProgressResourceView.ValueFormat.Money;

            transform.Find<Text>("Container/SelectResearchButton/Text").text = S.LabStartNewResearch;
            transform.Find<Text>("Container/Resources/Available/Label").text = S.AvailableItems.ToUpper();
            transform.Find<Text>("Container/Resources/Required/Label").text = S.ResearchRequiredItems.ToUpper();

            // Every item gets a hidden required view and a shown available view; the forced
            // Invalidate below settles which are visible.
            foreach (var item in Manager<RecipeManager>.Current.GetOrderedItems()) {
                var requiredResource = Instantiate(R.Game.UI.ProgressResourceView, _requiredResourcesItems);
                requiredResource.Initialize(item);
                requiredResource.SetActive(false);

                var availableResource = Instantiate(R.Game.UI.ResourceView, _availableResourcesItems);
                availableResource.ShowItem(item);

                _allItems.Add(item);
                _itemToProgressResourceView.Add(item, requiredResource);
                _itemToResourceView.Add(item, availableResource);
            }

            // Forced so the containers and button colors get set even while the in-progress flag
            // still holds its default.
            Invalidate(true);
        }

        public void OnSelect() {
            Invalidate(true);
        }

        protected void Update() {
            Invalidate(false);
        }

        /// <summary>
        /// Adds into itemToCount instead of replacing, summing across sources: two enabled storage
        /// buildings holding 5 and 3 of one item give 8. Sources disabled for this lab, or whose
        /// building is not a StorageNetworkBuilding, are skipped. Callers clear the map first.
        /// </summary>
        private void GetAvailableItems(Dictionary<Item, int> itemToCount) {
            var sourceNodes = LazyManager<StorageNetworkManager>.Current.GetSourceNodes(_lab);
            for (var i = 0; i < sourceNodes.Count; i++) {
                var node = sourceNodes[i];
                if (!LazyManager<StorageNetworkManager>.Current.GetIsEnabled(node, _lab)) {
                    continue;
                }

                var sourceBuilding = node.Building as StorageNetworkBuilding;
                if (sourceBuilding == null) {
                    continue;
                }

                var itemCounts = new List<CargoGroup>();
                sourceBuilding.GetAvailableItems(itemCounts);
                foreach (var itemCount in itemCounts) {
                    // An absent key leaves currentCount at 0, so the first source's count is
                    // stored as is.
                    itemToCount.TryGetValue(itemCount.Item, out var currentCount);
                    itemToCount[itemCount.Item] = currentCount + itemCount.Count;
                }
            }
        }

        private void Invalidate(bool force) {
            // In progress means a research is assigned and ResearchManager does not report it
            // completed. The Set result is used as a change flag, and force makes the rest run as
            // if everything changed.
            var hasStateChanged = Helper.Set(ref _labResearchInProgress, _lab.Research != null && !LazyManager<ResearchManager>.Current.IsCompleted(_lab.Research)) || force;
            if (hasStateChanged) {
                _availableResourcesItemsContainer.SetActive(!_labResearchInProgress);
                _requiredResourcesItemsContainer.SetActive(_labResearchInProgress);
            }

            if (_labResearchInProgress) {
                var researchChanged = Helper.Set(ref _labResearch, _lab.Research) || force;
                // Required views refresh every frame, but their values jump immediately only when
                // the state or research has just changed.
                InvalidateRequiredResources(hasStateChanged || researchChanged);
            }
            else if (hasStateChanged || TimeHelper.OncePerTime(1)) {
                InvalidateAvailableResources();
            }

            if (hasStateChanged) {
                // A running research gets the default button colors; otherwise the positive set is
                // used.
                ButtonColor buttonColor = _labResearchInProgress ? UIColors.Solid.PrimaryActionButton.Default : UIColors.Solid.PrimaryActionButton.Positive;
                _separator.SetActive(_labResearchInProgress);
                _selectResearchButton.targetGraphic.color = buttonColor.Background;
                _selectResearchButtonText.color = buttonColor.Foreground;
            }
        }

        private void InvalidateAvailableResources() {
            _moneyResourceView.ShowPrice(Math.Max(0, Company.Current.Money));
            _availableItems.Clear();
            GetAvailableItems(_availableItems);
            for (var i = 0; i < _allItems.Count; i++) {
                var item = _allItems[i];
                var resourceView = _itemToResourceView[item];
                // Items absent from the totals, or with a count of 0 or less, are hidden.
                var available = _availableItems.TryGetValue(item, out var count) && count > 0;
                resourceView.gameObject.SetActive(available);
                if (available) {
                    resourceView.ShowItem(item, count);
                }
            }
        }

        private void InvalidateRequiredResources(bool immediate) {
            var pricePerDay = _lab.Research.PricePerDay;
            _moneyProgressResourceView.MaxValue = pricePerDay;
            // The money bar is capped at the daily price. With PricePerDay 500, money 200 shows
            // 200 of 500, money 900 shows 500, and negative money shows 0.
            _moneyProgressResourceView.SetValue(Math.Min(Math.Max(Company.Current.Money, 0), pricePerDay), immediate);
            _itemToRequiredCount.Clear();
            var itemsPerDay = _lab.Research.GetItemsPerDay();
            for (var i = 0; i < itemsPerDay.Count; i++) {
                // Dictionary.Add throws if GetItemsPerDay lists one item twice.
                _itemToRequiredCount.Add(itemsPerDay[i].Item, itemsPerDay[i].Count);
            }

            for (var i = 0; i < _allItems.Count; i++) {
                var item = _allItems[i];
                var resourceView = _itemToProgressResourceView[item];
                if (_itemToRequiredCount.TryGetValue(item, out var count)) {
                    resourceView.MaxValue = count;
                    // Progress is the required count minus what the lab still lacks, capped at the
                    // required count: count 10 with 3 left shows 7, and a negative left value
                    // shows 10.
                    resourceView.SetValue(Mathf.Min(count - _lab.GetRequiredCountLeft(item), count), immediate);
                    resourceView.SetActive(true);
                }
                else {
                    // Items this research does not need are hidden.
                    resourceView.SetActive(false);
                }
            }
        }
    }
}
