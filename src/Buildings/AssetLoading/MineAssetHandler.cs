using QuateRel.AssetLoading;
using QuateRel.Tools.Builder;

namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// Imports ".mine" assets: a building with mining speed and deposit rules, its animation, and
    /// a mine build recipe.
    /// </summary>
    public class MineAssetHandler : AssetHandler
    {
        public override string Extension => "mine";

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportBuilding<MineAssetSurrogate, Mine, MineSharedData>(assetInfo, out var surrogate, out var mine, out var sharedData);
            sharedData.Duration = surrogate.Duration ?? 1f;
            sharedData.RequiresDeposit = surrogate.RequiresDeposit ?? true;
            sharedData.Spacing = surrogate.Spacing ?? 0;
            AssetHandlerHelper.AddAnimation(mine, surrogate.Submeshes, surrogate.Sounds);
            AssetHandlerHelper.RegisterBuildingRecipe<MineRecipe>(mine, surrogate.ResearchUri, surrogate.Hidden);
            return mine;
        }
    }
}
