/*
 * Shared-data type for stores, read back through Store.SharedData; it adds nothing to
 * BuildingSharedData.
 */
using QuateRel.Buildings.AssetLoading;
using QuateRel.UI;

namespace QuateRel.Buildings
{
    public class StoreSharedData : BuildingSharedData
    {
    }
}
