/*
 * Builds a Device from a "device" asset. A helper first creates the surrogate, the device and its
 * shared data. The surrogate's fields then resolve the recipe target through the current asset
 * library and attach animation, smokes and clipping planes to the device before it is returned.
 */
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Surrogates;
using QuateRel.Recipes;
using QuateRel.Tracks.Conveyors.AssetLoading;

namespace QuateRel.Buildings.AssetLoading
{
    public class DeviceAssetHandler : AssetHandler
    {
        public override string Extension => "device";

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportBuilding<DeviceAssetSurrogate, Device, DeviceSharedData>(assetInfo, out var assetSurrogate, out var device, out var sharedData);

            sharedData.RecipeTarget = Manager<AssetLibrary>.Current.Get<RecipeTarget>(assetSurrogate.RecipeTargetUri);

            AssetHandlerHelper.AddAnimation(device, assetSurrogate.Submeshes, assetSurrogate.Sounds);
            AssetHandlerHelper.AddSmokes(device, assetSurrogate.Smokes);

            AssetHandlerHelper.AddClippingPlanes(device, assetSurrogate.ClippingPlanes, true);
            // Registers a conveyor-operator recipe for the device, using the surrogate's research
            // URI, its Hidden flag and its conveyor list.
            AssetHandlerHelper.RegisterConveyorBuildingRecipe<ConveyorOperatorRecipe>(device, assetSurrogate.ResearchUri, assetSurrogate.Hidden, assetSurrogate.Conveyors);

            return device;
        }
    }
}
