/*
 * Adds no members; gives storage network tools their own recipe type.
 */
using QuateRel.Buildings;

namespace QuateRel.Tools.Builder
{
    public class StorageNetworkBuildingRecipe : BuildingRecipe
    {
    }
}
