/*
 * Shared unit data holding the two coupling offsets that CarUnit reads.
 */
namespace QuateRel.Tracks.Roads
{
    public class CarUnitSharedData : VehicleUnitSharedData
    {
        public float Coupling1Offset { get; set; }
        public float Coupling2Offset { get; set; }
    }
}
