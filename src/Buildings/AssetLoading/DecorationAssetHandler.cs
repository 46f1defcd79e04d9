/*
 * Imports a decoration. The shared building import runs first, then animation is built from the
 * surrogate's submeshes and sounds. Last, a DecorationRecipe is registered with no research
 * reference and the surrogate's Hidden flag.
 */
using QuateRel.AssetLoading;
using QuateRel.Tools.Builder;

namespace QuateRel.Buildings.AssetLoading
{
    public class DecorationAssetHandler : AssetHandler
    {
        #region Properties

        public override string Extension => "decoration";

        #endregion

        #region Methods

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportBuilding<DecorationAssetSurrogate, Decoration, BuildingSharedData>(assetInfo, out var assetSurrogate, out var asset, out var sharedData);
            AssetHandlerHelper.AddAnimation(asset, assetSurrogate.Submeshes, assetSurrogate.Sounds);
            AssetHandlerHelper.RegisterBuildingRecipe<DecorationRecipe>(asset, null, assetSurrogate.Hidden);
            return asset;
        }

        #endregion
    }
}
