using QuateRel.AssetLoading;

namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// Imports ".plant" assets. Plants have no build recipe: biomes place them and the plant tool
    /// picks them from the biome's plant list.
    /// </summary>
    public class PlantAssetHandler : AssetHandler
    {
        public override string Extension => "plant";

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportBuilding<PlantAssetSurrogate, Plant, PlantSharedData>(assetInfo, out var surrogate, out var plant, out var sharedData);
            sharedData.MinScale = surrogate.MinScale ?? 0.8f;
            sharedData.MaxScale = surrogate.MaxScale ?? 1.2f;
            sharedData.GrowSpeed = surrogate.GrowSpeed ?? 1f;
            return plant;
        }
    }
}
