/*
 * Imports a conveyor filter. The shared building import runs first, then clipping planes are
 * added. Last, a ConveyorOperatorRecipe is registered with the filter's research reference, Hidden
 * flag and conveyor layout.
 */
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Buildings.AssetLoading
{
    public class ConveyorFilterAssetHandler : AssetHandler
    {
        #region Properties

        public override string Extension => "conveyorfilter";

        #endregion
        #region Methods

        protected internal override object Import(AssetInfo assetInfo)
        {
             AssetHandlerHelper.ImportBuilding<ConveyorFilterAssetSurrogate, ConveyorFilter, BuildingSharedData>(assetInfo, out var assetSurrogate, out var asset, out var sharedData);
            // Same call and flag as the connector handler uses for its clipping planes.
            AssetHandlerHelper.AddClippingPlanes(asset, assetSurrogate.ClippingPlanes, true);
            AssetHandlerHelper.RegisterConveyorBuildingRecipe<ConveyorOperatorRecipe>(asset, assetSurrogate.ResearchUri, assetSurrogate.Hidden, assetSurrogate.Conveyors);
            return asset;
        }

        #endregion
    }
}
