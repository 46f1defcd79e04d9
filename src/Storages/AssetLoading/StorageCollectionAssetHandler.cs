/*
 * Shared helpers for storage collection importers. GetItems resolves the file's item and
 * item-group URIs into items paired with their own settings and their group settings.
 * CreateStorage builds a storage and its shared data for one such pair. Settings fall back from
 * item to group to collection, capacity can also be capped by a weight limit, and times are
 * clamped and scaled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;

namespace QuateRel.Storages.AssetLoading
{
    public abstract class StorageCollectionAssetHandler : AssetHandler
    {
        /// <summary>
        /// The storage holds the same sharedData object that is handed out, so callers can fill
        /// subclass fields afterwards.
        /// </summary>
        protected TStorage CreateStorage<TStorage, TSharedData>(
            AssetInfo assetInfo,
            StorageCollectionAssetSurrogateBase surrogate,
            Item item,
            StorageCollectionAssetSurrogateBase.ItemInfoBase itemInfo,
            StorageCollectionAssetSurrogateBase.ItemInfoBase itemGroupInfo,
            out TSharedData sharedData) where TSharedData : StorageSharedData, new() where TStorage : Storage, new()
        {
            var storage = new TStorage();
            // Per-item values win over group values, which win over collection values; Hidden
            // defaults to false.
            sharedData = new TSharedData
            {
                AssetId = assetInfo.Id,
                TargetAssetId = Manager<AssetLibrary>.Current.GetAssetId(surrogate.TargetUri),
                Item = item,
                Capacity = GetCapacity(itemInfo?.Capacity ?? itemGroupInfo?.Capacity ?? surrogate.Capacity,
                    surrogate.MaxWeight, item),
                LoadingTime = GetTime(surrogate.LoadingTime, surrogate.LoadingTimeMultiplier),
                UnloadingTime = GetTime(surrogate.UnloadingTime, surrogate.UnloadingTimeMultiplier),
                IsHidden = itemInfo?.Hidden ?? itemGroupInfo?.Hidden ?? false
            };

            storage.SharedData = sharedData;
            return storage;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated item, so an item resolved twice from Items, or
        /// reached through two groups, fails the import. Each item appears once in the result:
        /// Items entries first, then group-only items. A missing own or group info is null.
        /// </summary>
        protected List<(Item, TItemInfo, TItemInfo)> GetItems<TItemInfo>(
            Dictionary<string, TItemInfo> itemGroupUriToItemInfo,
            Dictionary<string, TItemInfo> itemUriToItemInfo) where TItemInfo : StorageCollectionAssetSurrogateBase.ItemInfoBase
        {
            var itemToItemInfo = new Dictionary<Item, TItemInfo>();
            if (itemUriToItemInfo != null)
            {
                foreach (var (uri, itemInfo) in itemUriToItemInfo)
                    itemToItemInfo.Add(Manager<AssetLibrary>.Current.Get<Item>(uri), itemInfo);
            }

            var itemToItemGroupInfo = new Dictionary<Item, TItemInfo>();
            if (itemGroupUriToItemInfo != null)
            {
                foreach (var (uri, itemInfo) in itemGroupUriToItemInfo)
                {
                    var items = LazyManager<ItemGroupManager>.Current.GetItems(
                        Manager<AssetLibrary>.Current.Get<ItemGroup>(uri));
                    for (var index = 0; index < items.Count; index++)
                    {
                        var item = items[index];
                        itemToItemGroupInfo.Add(item, itemInfo);
                    }
                }
            }

            return itemToItemInfo.Keys.Union(itemToItemGroupInfo.Keys).Select(key =>
                (key,
                    itemToItemInfo.TryGetValue(key, out var itemInfo) ? itemInfo : default,
                    itemToItemGroupInfo.TryGetValue(key, out var itemGroupInfo) ? itemGroupInfo : default)).ToList();
        }

        /// <summary>
        /// The limit is the weight times 1000 divided by the item weight, rounded up, and the
        /// smaller of that and capacity is used. For example, MaxWeight 2.5 with item weight 300
        /// gives ceil(8.33) = 9, so capacity 10 becomes 9. With neither value set, the result is 0.
        /// </summary>
        private int GetCapacity(int? capacity, float? maxWeight, Item item)
        {
            int? maxWeightCapacity = maxWeight == null
                ? null
                : Mathf.CeilToInt(maxWeight.Value * 1000 / item.Weight);

            return capacity.HasValue
                ? maxWeightCapacity.HasValue
                    ? Mathf.Min(maxWeightCapacity.Value, capacity.Value)
                    : capacity.Value
                : maxWeightCapacity ?? 0;
        }

        /// <summary>
        /// A missing time becomes 0.5 and a missing multiplier becomes 1, and negatives become 0.
        /// For example, time 2 with multiplier 0.5 gives 1.
        /// </summary>
        private float GetTime(float? value, float? multiplier)
        {
            return Mathf.Max(value ?? 0.5f, 0) * Mathf.Max(multiplier ?? 1, 0);
        }
    }
}
