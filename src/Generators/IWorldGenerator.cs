/*
 * Declares a generator that computes voxels, coldness and snowness at Xyz points, and biome,
 * colors, original height and plainness at Xz columns, plus hooks for chunk decoration, cache
 * clearing and settings.
 */
using UnityEngine;

namespace QuateRel.Generators
{
    public interface IWorldGenerator
    {
        void ClearCache();

        float ComputeColdness(Xyz xyz);

        float ComputeSnowness(Xyz xyz);

        Voxel ComputeVoxel(Xyz xyz);

        void Decorate(Chunk chunk);

        Biome GetBiome(Xz xz);

        Color32 GetBodyColor(Xz xz);

        Color32 GetCoverColor(Xz xz);

        int GetOriginalHeight(Xz xz);

        bool IsPlain(Xz xz);

        void OnGameSettingsInitialized();
    }
}
