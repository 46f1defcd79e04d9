/*
 * Deserialized form of a plain or passenger storage collection: item-group and item URIs mapped to
 * optional capacity and hidden settings.
 */
using System.Collections.Generic;

namespace QuateRel.Storages.AssetLoading
{
    public class StorageCollectionAssetSurrogate : StorageCollectionAssetSurrogateBase
    {
        public Dictionary<string, ItemInfo> ItemGroups { get; set; }
        public Dictionary<string, ItemInfo> Items { get; set; }

        public class ItemInfo : ItemInfoBase
        {
        }
    }
}
