namespace QuateRel.Tracks
{
    public abstract class VehicleDepot : QuateRel.Buildings.StorageNetworkBuilding
    {
    }
}
