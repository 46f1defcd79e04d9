/*
 * Depot data adding the list of road pieces a road depot places, with one recipe entry each.
 */
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class RoadDepotAssetSurrogate : VehicleDepotAssetSurrogate
    {
        public VehicleDepotRoadInfoSurrogate[] Roads { get; set; }
    }
}
