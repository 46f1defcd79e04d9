/*
 * Fills the tab's available and accepted item sections for a node. It merges the cargo offered
 * over enabled source links and the items accepted over enabled target links, sorts both, and
 * writes them into ResourceView children. Existing views are reused and surplus ones are hidden.
 * The working collections are instance fields shared by every caller and are emptied in finally
 * blocks, so each call starts empty even after an exception. Only _itemToLastTarget survives
 * between calls, so that repeated clicks cycle through destinations.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI.StorageNetworking
{
    public class StorageNetworkTabHelper : LazyManager<StorageNetworkTabHelper>
    {
        /// <summary>
        /// Accepted items with duplicates dropped, gathered from all enabled targets.
        /// </summary>
        private readonly UniqueList<Item> _acceptedItems = new UniqueList<Item>();

        private readonly List<CargoGroup> _availableItems = new List<CargoGroup>();

        /// <summary>
        /// Maps an item and route pair to its index in _availableItems, so AddOrCombine can merge
        /// with a lookup instead of a scan.
        /// </summary>
        private readonly Dictionary<(Item, CargoRoute), int> _availableItemsKeyToIndex = new Dictionary<(Item, CargoRoute), int>();

        /// <summary>
        /// The station located most recently for each item, used by TryLocate to advance to the
        /// next one.
        /// </summary>
        private readonly Dictionary<Item, VehicleStation> _itemToLastTarget = new Dictionary<Item, VehicleStation>();

        private readonly List<ResourceView> _resourceViews = new List<ResourceView>();

        /// <summary>
        /// Available items merged across routes, with the route set to null, so each item appears
        /// once.
        /// </summary>
        private readonly List<CargoGroup> _routelessAvailableItems = new List<CargoGroup>();

        private readonly Dictionary<(Item, CargoRoute), int> _routelessAvailableItemsKeyToIndex = new Dictionary<(Item, CargoRoute), int>();

        /// <summary>
        /// Scratch buffer that target nodes fill with their accepted items.
        /// </summary>
        private readonly List<Item> _tempAcceptedItems = new List<Item>();

        /// <summary>
        /// Scratch buffer that source nodes fill with their available cargo groups.
        /// </summary>
        private readonly List<CargoGroup> _tempAvailableItems = new List<CargoGroup>();

        /// <summary>
        /// Replaces the contents of the caller's lists instead of allocating new ones.
        /// </summary>
        public void InvalidateNodes(IStorageNetworkNode currentNode, List<IStorageNetworkNode> sourceNodes, List<IStorageNetworkNode> targetNodes)
        {
            sourceNodes.Clear();
            targetNodes.Clear();
            sourceNodes.AddRange(LazyManager<StorageNetworkManager>.Current.GetSourceNodes(currentNode));
            targetNodes.AddRange(LazyManager<StorageNetworkManager>.Current.GetTargetNodes(currentNode));
        }

        public void InvalidateSourcesAndTargets(IStorageNetworkNode currentNode, List<IStorageNetworkNode> sourceNodes, List<IStorageNetworkNode> targetNodes, Transform sourcesContainer, Transform sourcesItemsContainer, Transform targetsContainer, Transform targetsItemsContainer)
        {
            InvalidateSources(currentNode, sourceNodes, sourcesContainer, sourcesItemsContainer);
            InvalidateTargets(currentNode, targetNodes, targetsContainer, targetsItemsContainer);
        }

        /// <summary>
        /// Groups with the same item and route are merged into the first group's slot with Combine,
        /// keeping list order. For example, Coal on R1 and then Coal on R1 again gives one entry,
        /// while Coal on R2 adds a second entry.
        /// </summary>
        private static void AddOrCombine(List<CargoGroup> items, Dictionary<(Item, CargoRoute), int> keyToIndex, CargoGroup item)
        {
            var key = (item.Item, item.Route);
            if (keyToIndex.TryGetValue(key, out var index))
            {
                items[index] = items[index].Combine(item);
                return;
            }
            keyToIndex.Add(key, items.Count);
            items.Add(item);
        }

        /// <summary>
        /// Returns the existing view at index i. Past the end, it instantiates a new view under
        /// parent without adding it to resourceViews, and the next call finds it through
        /// GetComponentsInChildren.
        /// </summary>
        private ResourceView GetResourceView(List<ResourceView> resourceViews, int i, Transform parent)
        {
            if (i >= resourceViews.Count)
            {
                return Object.Instantiate(R.Game.UI.ResourceView, parent);
            }
            else
            {
                return resourceViews[i];
            }
        }

        private void InvalidateSources(IStorageNetworkNode currentNode, List<IStorageNetworkNode> sourceNodes, Transform sourcesContainer, Transform sourcesItemsContainer)
        {
            try
            {
                // Only sources whose link into currentNode is enabled contribute.
                foreach (var sourceNode in sourceNodes)
                {
                    if (LazyManager<StorageNetworkManager>.Current.GetIsEnabled(sourceNode, currentNode))
                    {
                        try
                        {
                            sourceNode.GetAvailableItems(_tempAvailableItems);
                            foreach (var item in _tempAvailableItems)
                            {
                                AddOrCombine(_availableItems, _availableItemsKeyToIndex, item);
                            }
                        }
                        finally
                        {
                            _tempAvailableItems.Clear();
                        }
                    }
                }
                // Second pass that drops the route, so each item carries the total over all
                // routes. _availableItems keeps the per-route split for the tooltip.
                foreach (var item in _availableItems)
                {
                    AddOrCombine(_routelessAvailableItems, _routelessAvailableItemsKeyToIndex, new CargoGroup(item.Item, null, item.Count, item.MinSpawnTime));
                }

                if (_routelessAvailableItems.Count > 0)
                {
                    sourcesContainer.SetActive(true);
                    // Includes inactive children so that views hidden last time are reused.
                    sourcesItemsContainer.GetComponentsInChildren(true, _resourceViews);
                    // Sorts by count descending, then by display name. For example, A:10, B:10 and
                    // C:3 come out as A, B, C.
                    _routelessAvailableItems.Sort((CargoGroup x, CargoGroup y) =>
                    {
                        if (x.Count == y.Count)
                        {
                            return x.Item.DisplayName.CompareTo(y.Item.DisplayName);
                        }
                        return y.Count.CompareTo(x.Count);
                    });
                    int i = 0;
                    for (; i < _routelessAvailableItems.Count; i++)
                    {
                        var routelessAvailableItem = _routelessAvailableItems[i];
                        var item = routelessAvailableItem.Item;
                        var count = routelessAvailableItem.Count;
                        var minSpawnTime = routelessAvailableItem.MinSpawnTime;
                        var resourceView = GetResourceView(_resourceViews, i, sourcesItemsContainer);
                        // Collects this item's per-route counts for the tooltip. The pooled list
                        // is returned when disposed.
                        using (var routedAvailableItem = PooledList<(CargoRoute Route, int Count)>.Take())
                        {
                            foreach (var availableItem in _availableItems)
                            {
                                if (availableItem.Item == item)
                                {
                                    routedAvailableItem.Add((availableItem.Route, availableItem.Count));
                                }
                            }
                            var cargoTooltip = LazyManager<CargoTooltipHelper>.Current.Get(item, routedAvailableItem, true, out var targets);
                            // The click action exists only when the tooltip helper reports target
                            // stations.
                            System.Action onEnterClick = targets == null ? null : () => TryLocate(item, targets);
                            resourceView.Show(null, null, LazyManager<IconRenderer>.Current.GetRawItemIcon(item), count.Simplify(), cargoTooltip, onEnterClick);
                            // The lifetime display needs both a positive minimum spawn time and a
                            // positive item lifetime.
                            if (minSpawnTime > 0 && item.Lifetime > 0)
                            {
                                resourceView.ShowLifetime(minSpawnTime, item.Lifetime);
                            }
                        }
                    }
                    // i continues from the number of items shown. Leftover views are deactivated,
                    // not destroyed.
                    for (; i < _resourceViews.Count; i++)
                    {
                        _resourceViews[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    sourcesContainer.SetActive(false);
                }
            }
            finally
            {
                // Cleared here so the next call, possibly for another tab, starts empty.
                _availableItems.Clear();
                _availableItemsKeyToIndex.Clear();
                _routelessAvailableItems.Clear();
                _routelessAvailableItemsKeyToIndex.Clear();
                _resourceViews.Clear();
            }
        }

        private void InvalidateTargets(IStorageNetworkNode currentNode, List<IStorageNetworkNode> targetNodes, Transform targetsContainer, Transform targetsItemsContainer)
        {
            try
            {
                foreach (var targetNode in targetNodes)
                {
                    // The direction is reversed from the sources pass: currentNode sends to
                    // targetNode.
                    if (LazyManager<StorageNetworkManager>.Current.GetIsEnabled(currentNode, targetNode))
                    {
                        try
                        {
                            targetNode.GetAcceptedItems(_tempAcceptedItems);
                            foreach (var acceptedItem in _tempAcceptedItems)
                            {
                                _acceptedItems.Add(acceptedItem);
                            }
                        }
                        finally
                        {
                            _tempAcceptedItems.Clear();
                        }
                    }
                }

                if (_acceptedItems.Count > 0)
                {
                    targetsContainer.SetActive(true);
                    targetsItemsContainer.GetComponentsInChildren(true, _resourceViews);
                    // Copies the set into a list so it can be sorted by display name.
                    var acceptedItems = _acceptedItems.ToList();
                    acceptedItems.Sort((Item x, Item y) => x.DisplayName.CompareTo(y.DisplayName));
                    int i = 0;
                    for (; i < acceptedItems.Count; i++)
                    {
                        var resourceView = GetResourceView(_resourceViews, i, targetsItemsContainer);
                        resourceView.ShowItem(acceptedItems[i]);
                    }
                    for (; i < _resourceViews.Count; i++)
                    {
                        _resourceViews[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    targetsContainer.SetActive(false);
                }
            }
            finally
            {
                _acceptedItems.Clear();
                _resourceViews.Clear();
            }
        }

        /// <summary>
        /// Expects a non-empty list. With no remembered station, or one no longer in the list, it
        /// picks targets[0]; otherwise it picks the next station, wrapping around. For example,
        /// with 3 targets and the last at index 2, the next is (2+1)%3 = 0.
        /// </summary>
        private void TryLocate(Item item, List<VehicleStation> targets)
        {
            _itemToLastTarget.TryGetValue(item, out var target);
            if (target == null)
            {
                target = targets[0];
            }
            else
            {
                var index = targets.IndexOf(target);
                target = index >= 0 ? targets[(index + 1) % targets.Count] : targets[0];
            }
            if (target != null)
            {
                target.Location.Locate();
            }
            _itemToLastTarget[item] = target;
        }
    }
}
