/*
 * A rail description for a vehicle depot, adding optional spawn and despawn connection indexes.
 */
namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class VehicleDepotRailInfoSurrogate : RailInfoSurrogate
    {
        public int? DespawnConnectionIndex { get; set; }

        public int? SpawnConnectionIndex { get; set; }
    }
}
