/*
 * Supplies VehicleDepotBuilderTool with the roads of a road depot recipe, their spawn and despawn
 * connection indices, and the road handler's track for each road.
 */
using QuateRel.Buildings;
using QuateRel.Tracks;

namespace QuateRel.Tools.Builder
{
    public class RoadDepotBuilderTool : VehicleDepotBuilderTool
    {
        protected RoadDepotRecipe Recipe
        {
            get => (RoadDepotRecipe)base.Recipe;
            set => base.Recipe = value;
        }

        public RoadDepotBuilderTool(RoadDepotRecipe recipe)
            : base(recipe)
        {
        }

        /// <summary>
        /// Each recipe track must be a RoadDepotRecipeRoad, or the cast throws; null means the road
        /// has no such connection.
        /// </summary>
        protected override int? GetDespawnConnectionIndex(BuildingRecipeTrack trackRecipe)
        {
            return ((RoadDepotRecipe.RoadDepotRecipeRoad)trackRecipe).DespawnConnectionIndex;
        }

        protected override BuildingRecipeTrack[] GetRecipes()
        {
            return Recipe.Roads;
        }

        protected override int? GetSpawnConnectionIndex(BuildingRecipeTrack trackRecipe)
        {
            return ((RoadDepotRecipe.RoadDepotRecipeRoad)trackRecipe).SpawnConnectionIndex;
        }

        protected override Track GetTrack(BuildingRecipeTrack trackRecipe)
        {
            return RoadHandler.GetTrack(((BuildingRecipeRoad)trackRecipe));
        }
    }
}
