/*
 * Describes one building variant a city may spawn: the asset and livery, the city status and local
 * density ranges it fits, a base probability weight, the spacing given to the proximity check, and
 * a tag matched against the biome's tags. Values are set in the constructor, and the setters are
 * private.
 */
using QuateRel.Buildings;

namespace QuateRel.Cities
{
    public class CityBuildingSpawnInfo
    {
        public const string DefaultTag = "default_buildings";

        public CityBuildingSpawnInfo(Building building, string liveryName, float minStatus, float maxStatus, float minDensity, float maxDensity, float probability, int spacing, string tag)
        {
            Building = building;
            LiveryName = liveryName;
            MinStatus = minStatus;
            MaxStatus = maxStatus;
            MinDensity = minDensity;
            MaxDensity = maxDensity;
            Probability = probability;
            Spacing = spacing;
            Tag = tag;
        }

        public Building Building { get; private set; }

        public string LiveryName { get; private set; }

        public float MaxDensity { get; private set; }

        public float MaxStatus { get; private set; }

        public float MinDensity { get; private set; }

        public float MinStatus { get; private set; }

        public float Probability { get; private set; }

        public int Spacing { get; private set; }

        public string Tag { get; private set; }
    }
}
