using QuateRel.AssetLoading;

namespace QuateRel.Recipes.AssetLoading
{
    /// <summary>
    /// Imports ".recipetarget" assets. A target carries only its id: devices and recipes name it
    /// to find each other.
    /// </summary>
    public class RecipeTargetAssetHandler : AssetHandler
    {
        public override string Extension => "recipetarget";

        protected internal override object Import(AssetInfo assetInfo)
        {
            return new RecipeTarget { AssetId = assetInfo.Id };
        }
    }
}
