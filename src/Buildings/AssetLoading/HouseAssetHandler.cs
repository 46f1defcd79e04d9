using QuateRel.AssetLoading;

namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// Imports ".house" assets. Houses are spawned by cities (see CityBuildingSpawnInfo), so no
    /// build recipe is registered.
    /// </summary>
    public class HouseAssetHandler : AssetHandler
    {
        public override string Extension => "house";

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportBuilding<HouseAssetSurrogate, House, HouseSharedData>(assetInfo, out var surrogate, out var house, out var sharedData);
            sharedData.Capacity = surrogate.Capacity;
            return house;
        }
    }
}
