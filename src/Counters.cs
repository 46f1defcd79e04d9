/*
 * Holds public static int fields with no logic of their own. Every field starts at zero and keeps
 * its value for the program's lifetime, and any code may read, add to or reset it.
 */
namespace QuateRel
{
    public static class Counters
    {
        public static int Chunks;

        public static int Plants;

        public static int Remesh;

        public static int GetVoxel;

        public static int ComputeVoxelContents;

        public static int ComputeBiome;

        public static int ComputeResourceItemsStack;

        public static int ComputeHeightInternal;

        /// <summary>
        /// The fields from here through ChunkBuildingsList are named after building-list
        /// operations.
        /// </summary>
        public static int BuildingCount;

        public static int BuildingsList;

        public static int GetBuildings;

        public static int AddBuilding;

        public static int RemoveBuilding;

        public static int NonEmptyBuildingsList;

        public static int ContainsBuildingsExcept;

        public static int ContainsBuildingsExceptT;

        public static int ContainsBuildingsExceptT1T2;

        public static int GetBuildingT;

        public static int GetBuildingTByBuildingId;

        public static int RemoveAllBuildings;

        public static int RemoveBuildings;

        public static int RemoveBuildingsExcept;

        public static int InvalidateSliceChunk;

        public static int ChunkBuildingsList;

        public static int TintMaterialCacheCount;

        public static int ComputedBiomeCount;

        /// <summary>
        /// From here on, the format fields pair a Count with a CacheSize for each of seven
        /// quantities: velocity, weight, distance, long distance, area, long area and power.
        /// </summary>
        public static int FormatVelocityCount;

        public static int FormatVelocityCacheSize;

        public static int FormatWeightCount;

        public static int FormatWeightCacheSize;

        public static int FormatDistanceCount;

        public static int FormatDistanceCacheSize;

        public static int FormatLongDistanceCount;

        public static int FormatLongDistanceCacheSize;

        public static int FormatAreaCount;

        public static int FormatAreaCacheSize;

        public static int FormatLongAreaCount;

        public static int FormatLongAreaCacheSize;

        public static int FormatPowerCount;

        public static int FormatPowerCacheSize;

        public static int VehiclesCount;
    }
}
