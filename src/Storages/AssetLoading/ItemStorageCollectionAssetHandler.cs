/*
 * Imports a plain storage collection, creating and registering one item storage for each item
 * resolved from the file's items and item groups. The heap handler derives from this class and
 * replaces Import.
 */
using QuateRel.AssetLoading;

namespace QuateRel.Storages.AssetLoading
{
    public class ItemStorageCollectionAssetHandler : StorageCollectionAssetHandler
    {
        public override string Extension => "storages";

        protected internal override object Import(AssetInfo assetInfo)
        {
            var surrogate = LoadData<StorageCollectionAssetSurrogate>(assetInfo);
            foreach (var (item, itemInfo, defaultItemInfo) in GetItems(surrogate.ItemGroups, surrogate.Items))
            {
                var storage = CreateStorage<ItemStorage, StorageSharedData>(assetInfo, surrogate, item, itemInfo,
                    defaultItemInfo, out var sharedData);

                LazyManager<StorageManager>.Current.Register(storage);
            }

            return null;
        }
    }
}
