namespace QuateRel.VoxelRaycasting.Strategies
{
    /// <summary>
    /// Stops at the first ground voxel and reports it with the face the ray entered through.
    /// </summary>
    public class FaceStrategy : IVoxelRaycastStrategy<XyzNormal>
    {
        public static FaceStrategy Instance { get; } = new FaceStrategy();

        public VoxelRaycastResult<XyzNormal> GetResult(Xyz xyz, Xyz face)
        {
            return StrategyHelper.IsGround(xyz) ? new VoxelRaycastResult<XyzNormal>(new XyzNormal(xyz, face)) : VoxelRaycastResult<XyzNormal>.Miss;
        }
    }
}
