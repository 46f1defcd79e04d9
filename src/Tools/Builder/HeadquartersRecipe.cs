/*
 * Adds no members; gives headquarters tools their own recipe type.
 */
using QuateRel.Buildings;

namespace QuateRel.Tools.Builder
{
    public class HeadquartersRecipe : BuildingRecipe
    {
    }
}
