/*
 * Imports a conveyor connector and registers two recipes for it: one for the asset as loaded, and
 * one for an "input" copy. After the first registration, the asset is cloned under the same parent
 * with the same name. The surrogate's conveyors then have their IsFlipped flags inverted, and the
 * second recipe is registered for the clone. Only the original asset is returned to the loader.
 */
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;
using Object = UnityEngine.Object;

namespace QuateRel.Buildings.AssetLoading
{
    public class ConveyorConnectorAssetHandler : AssetHandler
    {
        #region Properties

        public override string Extension => "conveyorconnector";

        #endregion
        #region Methods

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportBuilding<ConveyorConnectorAssetSurrogate, ConveyorConnector, BuildingSharedData>(assetInfo, out var assetSurrogate, out var asset, out var sharedData);
            AssetHandlerHelper.AddClippingPlanes(asset, assetSurrogate.ClippingPlanes, true);
            AssetHandlerHelper.RegisterConveyorBuildingRecipe<ConveyorConnectorRecipe>(asset, assetSurrogate.ResearchUri, assetSurrogate.Hidden, assetSurrogate.Conveyors);
            // The clone shares the original's parent so it sits beside it.
            var oppositeConveyorConnector = Object.Instantiate(asset, asset.transform.parent);

            oppositeConveyorConnector.name = asset.name;
            // The clone shows the "input" livery, which the surrogate fills from a legacy second
            // mesh when one is given.
            oppositeConveyorConnector.LiveryName = "input";

            foreach (var conveyor in assetSurrogate.Conveyors)
            {
                // Flips each conveyor object in place, so the surrogate's conveyors remain flipped
                // after this method returns.
                conveyor.IsFlipped = !conveyor.IsFlipped;
            }
            AssetHandlerHelper.RegisterConveyorBuildingRecipe<ConveyorConnectorRecipe>(oppositeConveyorConnector, assetSurrogate.ResearchUri, assetSurrogate.Hidden, assetSurrogate.Conveyors);
            return asset;
        }

        #endregion
    }
}
