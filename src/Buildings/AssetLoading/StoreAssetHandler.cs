using QuateRel.AssetLoading;

namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// Imports ".store" assets. Stores are spawned by cities (see CityStoreSpawnInfo), so no
    /// build recipe is registered.
    /// </summary>
    public class StoreAssetHandler : AssetHandler
    {
        public override string Extension => "store";

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportBuilding<BuildingAssetSurrogate, Store, StoreSharedData>(assetInfo, out _, out var store, out _);
            return store;
        }
    }
}
