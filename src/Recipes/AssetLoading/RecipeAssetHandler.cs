/*
 * Turns one recipe asset into a Recipe: the surrogate is read from the asset data, then items, the
 * target and the optional research are resolved through the current AssetLibrary. GetItems builds
 * both item arrays the same way, filling a missing index and a missing probability with defaults.
 */
using QuateRel.AssetLoading;
using QuateRel.Researches;

namespace QuateRel.Recipes.AssetLoading
{
    /// <summary>
    /// Imports ".recipe" assets. Items, the target and the research are looked up by URI, so they
    /// must be registered before recipes.
    /// </summary>
    public class RecipeAssetHandler : AssetHandler
    {
        public override string Extension => "recipe";

        protected internal override object Import(AssetInfo assetInfo)
        {
            var surrogate = LoadData<RecipeAssetSurrogate>(assetInfo);
            var recipe = new Recipe
            {
                AssetId = assetInfo.Id,
                DisplayName = assetInfo.GetDisplayNameOrKey(),
                Duration = surrogate.Duration,
                InputItems = GetItems(surrogate.InputItems),
                OutputItems = GetItems(surrogate.OutputItems),
                Target = Manager<AssetLibrary>.Current.Get<RecipeTarget>(surrogate.TargetUri)
            };

            // Research is the only optional link: a null ResearchUri leaves it unset, while the
            // target is always looked up.
            if (surrogate.ResearchUri != null)
            {
                recipe.Research = Manager<AssetLibrary>.Current.Get<Research>(surrogate.ResearchUri);
            }

            return recipe;
        }

        private static RecipeItem[] GetItems(RecipeAssetSurrogate.ItemInfo[] infos)
        {
            if (infos == null)
            {
                // A missing list becomes an empty array, so InputItems and OutputItems are never
                // null here.
                return new RecipeItem[0];
            }

            var result = new RecipeItem[infos.Length];
            for (var i = 0; i < infos.Length; i++)
            {
                var info = infos[i];
                // Entries [A, B with Index 5] give indices 0 and 5; a null Probability gives 1.
                result[i] = new RecipeItem
                {
                    Count = info.Count,
                    Index = info.Index ?? i,
                    Item = Manager<AssetLibrary>.Current.Get<Item>(info.Uri),
                    Probability = info.Probability ?? 1f
                };
            }

            return result;
        }
    }
}
