/*
 * Imports a conveyor buffer. The shared building import produces the surrogate and the
 * ConveyorBuffer, then a ConveyorOperatorRecipe is registered from the surrogate's conveyor layout
 * and Hidden flag.
 */
using QuateRel.AssetLoading;

namespace QuateRel.Buildings.AssetLoading
{
    public class ConveyorBufferAssetHandler : AssetHandler
    {
        #region Properties

        public override string Extension => "conveyorbuffer";

        #endregion

        #region Methods

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportBuilding<ConveyorBufferAssetSurrogate, ConveyorBuffer, BuildingSharedData>(assetInfo, out var assetSurrogate, out var asset, out var sharedData);
            // Null is passed where the connector and filter handlers pass a ResearchUri. The
            // shared data from the import is not used.
            AssetHandlerHelper.RegisterConveyorBuildingRecipe<ConveyorOperatorRecipe>(asset, null, assetSurrogate.Hidden, assetSurrogate.Conveyors);
            return asset;
        }

        #endregion
    }
}
