namespace QuateRel.Buildings
{
    public class StorageBuildingManager : LazyManager<StorageBuildingManager>
    {
    }
}
