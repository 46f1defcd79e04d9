namespace QuateRel.Buildings
{
    public struct StorageBuildingSibling
    {
    }
}
