using QuateRel.AssetLoading;
using QuateRel.Tools.Builder;

namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// Imports ".headquarters" assets. Without a level list the headquarters gets five levels on
    /// its default livery. Level N defaults to a company value of 1,000,000 × 4^(N-2) (level 1 is
    /// free) and a demand price bonus of 10% per level.
    /// </summary>
    public class HeadquartersAssetHandler : AssetHandler
    {
        /// <summary>
        /// Levels a headquarters gets when its asset lists none.
        /// </summary>
        private const int DefaultLevelCount = 5;

        public override string Extension => "headquarters";

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportBuilding<HeadquartersAssetSurrogate, Headquarters, HeadquartersSharedData>(assetInfo, out var surrogate, out var building, out var sharedData);

            var levels = surrogate.Levels;
            if (levels == null || levels.Length == 0)
            {
                levels = new HeadquartersAssetSurrogate.LevelInfo[DefaultLevelCount];
                for (var i = 0; i < levels.Length; i++)
                {
                    levels[i] = new HeadquartersAssetSurrogate.LevelInfo();
                }
            }

            for (var i = 0; i < levels.Length; i++)
            {
                var level = levels[i];
                sharedData.Levels.Add(new HeadquartersLevel
                {
                    CompanyValue = level.CompanyValue ?? (i == 0 ? 0 : 1000000 * System.Math.Pow(4, i - 1)),
                    DemandPriceMultiplier = level.DemandPriceMultiplier ?? 1f + 0.1f * (i + 1),
                    LiveryName = level.Livery ?? (i == 0 ? BuildingLiveryCollection.DefaultName : null)
                });
            }

            AssetHandlerHelper.RegisterBuildingRecipe<HeadquartersRecipe>(building, null, surrogate.Hidden);
            return building;
        }
    }
}
