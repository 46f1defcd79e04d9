/*
 * Typed view of a building recipe's roads that carry depot connection indices.
 */
using QuateRel.Buildings;

namespace QuateRel.Tools.Builder
{
    public class RoadDepotRecipe : BuildingRecipe
    {
        public RoadDepotRecipeRoad[] Roads
        {
            // Casts the stored array back; this works only if it was set through this property as
            // a RoadDepotRecipeRoad array.
            get => (RoadDepotRecipeRoad[])base.Roads;

            set
            {
                BuildingRecipeRoad[] roads = value;
                base.Roads = roads;
            }
        }

        public class RoadDepotRecipeRoad : BuildingRecipeRoad
        {
            public int? SpawnConnectionIndex { get; set; }

            public int? DespawnConnectionIndex { get; set; }
        }
    }
}
