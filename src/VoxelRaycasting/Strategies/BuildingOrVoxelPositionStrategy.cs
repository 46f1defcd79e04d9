using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.VoxelRaycasting.Strategies
{
    /// <summary>
    /// Stops at the first building of type T or the first ground voxel along the ray, giving the
    /// cell and the building (null when the ground was hit).
    /// </summary>
    public class BuildingOrVoxelPositionStrategy<T> : IVoxelRaycastStrategy<BuildingVoxel<T>>
        where T : Building
    {
        public static BuildingOrVoxelPositionStrategy<T> Instance { get; } = new BuildingOrVoxelPositionStrategy<T>();

        public bool IgnoreMeshColliders { get; set; }

        public Ray Ray { get; set; }

        public VoxelRaycastResult<BuildingVoxel<T>> GetResult(Xyz xyz, Xyz face)
        {
            var building = StrategyHelper.FindBuilding<T>(xyz, Ray, IgnoreMeshColliders);
            if (building != null || StrategyHelper.IsGround(xyz))
            {
                return new VoxelRaycastResult<BuildingVoxel<T>>(new BuildingVoxel<T>(building, xyz));
            }

            return VoxelRaycastResult<BuildingVoxel<T>>.Miss;
        }
    }
}
