/*
 * Supplies VehicleDepotBuilderTool with the rails of a rail depot recipe, their spawn and despawn
 * connection indices, and the rail handler's track for each rail.
 */
using QuateRel.Buildings;
using QuateRel.Tracks;

namespace QuateRel.Tools.Builder
{
    public class RailDepotBuilderTool : VehicleDepotBuilderTool
    {
        protected RailDepotRecipe Recipe
        {
            get => (RailDepotRecipe)base.Recipe;
            set => base.Recipe = value;
        }

        public RailDepotBuilderTool(RailDepotRecipe recipe)
            : base(recipe)
        {
        }

        /// <summary>
        /// Each recipe track must be a RailDepotRecipeRail, or the cast throws; null means the rail
        /// has no such connection.
        /// </summary>
        protected override int? GetDespawnConnectionIndex(BuildingRecipeTrack trackRecipe)
        {
            return ((RailDepotRecipe.RailDepotRecipeRail)trackRecipe).DespawnConnectionIndex;
        }

        protected override BuildingRecipeTrack[] GetRecipes()
        {
            return Recipe.Rails;
        }

        protected override int? GetSpawnConnectionIndex(BuildingRecipeTrack trackRecipe)
        {
            return ((RailDepotRecipe.RailDepotRecipeRail)trackRecipe).SpawnConnectionIndex;
        }

        protected override Track GetTrack(BuildingRecipeTrack trackRecipe)
        {
            return RailHandler.GetTrack(((BuildingRecipeRail)trackRecipe));
        }
    }
}
