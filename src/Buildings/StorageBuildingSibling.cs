namespace QuateRel.Buildings
{
    /// <summary>
    /// A storage network building near another one, with the horizontal gap between their
    /// footprints.
    /// </summary>
    public struct StorageBuildingSibling
    {
        public StorageBuildingSibling(StorageNetworkBuilding building, float distance)
        {
            Building = building;
            Distance = distance;
        }

        public StorageNetworkBuilding Building { get; }

        public float Distance { get; }
    }
}
