using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.VoxelRaycasting.Strategies
{
    /// <summary>
    /// Finds the first building of type T along the ray. A building with a mesh collider counts
    /// only where the ray really meets that collider, unless IgnoreMeshColliders is set. Reaching
    /// the ground ends the search with no building.
    /// </summary>
    public class BuildingStrategy<T> : IVoxelRaycastStrategy<T>
        where T : Building
    {
        public static BuildingStrategy<T> Instance { get; } = new BuildingStrategy<T>();

        public bool IgnoreMeshColliders { get; set; }

        public Ray Ray { get; set; }

        public VoxelRaycastResult<T> GetResult(Xyz xyz, Xyz face)
        {
            var building = StrategyHelper.FindBuilding<T>(xyz, Ray, IgnoreMeshColliders);
            if (building != null)
            {
                return new VoxelRaycastResult<T>(building);
            }

            return StrategyHelper.IsGround(xyz) ? new VoxelRaycastResult<T>(null) : VoxelRaycastResult<T>.Miss;
        }
    }
}
