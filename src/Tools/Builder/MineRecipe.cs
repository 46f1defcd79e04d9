/*
 * Adds no members; gives mine tools their own recipe type.
 */
using QuateRel.Buildings;

namespace QuateRel.Tools.Builder
{
    public class MineRecipe : StorageNetworkBuildingRecipe
    {
    }
}
