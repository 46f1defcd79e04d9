/*
 * Imports a passenger storage collection the same way as plain item storages. The difference is
 * that ForcedWithRoutes is set on each storage before it is registered.
 */
using QuateRel.AssetLoading;

namespace QuateRel.Storages.AssetLoading
{
    public class PassengerStorageCollectionAssetHandler : StorageCollectionAssetHandler
    {
        public override string Extension => "passengerstorages";

        protected internal override object Import(AssetInfo assetInfo)
        {
            var surrogate = LoadData<StorageCollectionAssetSurrogate>(assetInfo);
            foreach (var (item, itemInfo, defaultItemInfo) in GetItems(surrogate.ItemGroups, surrogate.Items))
            {
                var headQueue = CreateStorage<ItemStorage, StorageSharedData>(assetInfo, surrogate, item, itemInfo,
                    defaultItemInfo, out var sharedData);
                headQueue.ForcedWithRoutes = true;
                LazyManager<StorageManager>.Current.Register(headQueue);
            }

            return null;
        }
    }
}
