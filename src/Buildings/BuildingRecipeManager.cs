/*
 * Registry of building recipes, kept in registration order and indexed by the building's asset id.
 * Register adds every recipe to the list, but TryAdd keeps only the first recipe per asset id for
 * lookups. Get throws on an unknown id, while TryGet returns false instead.
 */
using System.Collections.Generic;

namespace QuateRel.Buildings
{
    public class BuildingRecipeManager : LazyManager<BuildingRecipeManager>
    {
        private readonly Dictionary<int, BuildingRecipe> _assetIdToRecipe = new Dictionary<int, BuildingRecipe>();
        private readonly List<BuildingRecipe> _items = new List<BuildingRecipe>();

        public BuildingRecipe Get(int assetId)
        {
            return _assetIdToRecipe[assetId];
        }

        public ImmutableList<BuildingRecipe> GetAll()
        {
            return _items.ToImmutableList();
        }

        public void Register(BuildingRecipe recipe)
        {
            _items.Add(recipe);
            var assetId = recipe.Building.SharedData.AssetId;
            _assetIdToRecipe.TryAdd(assetId, recipe);
        }

        public bool TryGet(int assetId, out BuildingRecipe recipe)
        {
            return _assetIdToRecipe.TryGetValue(assetId, out recipe);
        }
    }
}
