/*
 * Extends the shared building data with a capacity value.
 */
using JetBrains.Annotations;

namespace QuateRel
{
    public class HouseSharedData: QuateRel.Buildings.BuildingSharedData
    {
        public int Capacity { get; set; }
    }
}
