/*
 * Describes one road piece by asset URI, road type, position, building rotation and a Handle flag.
 */
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class RoadInfoSurrogate
    {
        public bool Handle { get; set; }
        public Xyz Position { get; set; }

        public RoadType RoadType { get; set; }

        public BuildingRotation Rotation { get; set; }

        public string Uri { get; set; }
    }
}
