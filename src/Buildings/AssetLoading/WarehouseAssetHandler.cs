/*
 * Turns a warehouse asset into a Warehouse building. The helper builds the building from its
 * surrogate; the surrogate's animation is then added and a storage network recipe registered,
 * passing on the research URI and hidden flag.
 */
using QuateRel.AssetLoading;
using QuateRel.Tools.Builder;

namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// Imports ".warehouse" assets; warehouses are built with the storage network building tool.
    /// </summary>
    public class WarehouseAssetHandler : AssetHandler
    {
        /// <summary>
        /// Given without the leading dot.
        /// </summary>
        public override string Extension => "warehouse";

        protected internal override object Import(AssetInfo assetInfo)
        {
            // Fills surrogate and warehouse and discards the third out value, the shared data.
            // Both later steps need the warehouse, so this call must come first.
            AssetHandlerHelper.ImportBuilding<WarehouseAssetSurrogate, Warehouse, BuildingSharedData>(assetInfo, out var surrogate, out var warehouse, out _);
            AssetHandlerHelper.AddAnimation(warehouse, surrogate.Submeshes, surrogate.Sounds);
            AssetHandlerHelper.RegisterBuildingRecipe<StorageNetworkBuildingRecipe>(warehouse, surrogate.ResearchUri, surrogate.Hidden);
            return warehouse;
        }
    }
}
