namespace QuateRel.VoxelRaycasting.Strategies
{
    /// <summary>
    /// Stops at the first ground voxel (terrain or water surface) along the ray.
    /// </summary>
    public class VoxelPositionStrategy : IVoxelRaycastStrategy<Xyz>
    {
        public static VoxelPositionStrategy Instance { get; } = new VoxelPositionStrategy();

        public VoxelRaycastResult<Xyz> GetResult(Xyz xyz, Xyz face)
        {
            return StrategyHelper.IsGround(xyz) ? new VoxelRaycastResult<Xyz>(xyz) : VoxelRaycastResult<Xyz>.Miss;
        }
    }
}
