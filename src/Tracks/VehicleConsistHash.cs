namespace QuateRel.Tracks
{
    public struct VehicleConsistHash
    {
    }
}
