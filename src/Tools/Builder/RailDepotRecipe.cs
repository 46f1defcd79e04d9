/*
 * Typed view of a building recipe's rails that carry depot connection indices.
 */
using QuateRel.Buildings;

namespace QuateRel.Tools.Builder
{
    public class RailDepotRecipe : BuildingRecipe
    {
        public RailDepotRecipeRail[] Rails
        {
            // Casts the stored array back; this works only if it was set through this property as
            // a RailDepotRecipeRail array.
            get => (RailDepotRecipeRail[])base.Rails;

            set
            {
                BuildingRecipeRail[] rails = value;
                base.Rails = rails;
            }
        }

        public class RailDepotRecipeRail : BuildingRecipeRail
        {
            public int? SpawnConnectionIndex { get; set; }

            public int? DespawnConnectionIndex { get; set; }
        }
    }
}
