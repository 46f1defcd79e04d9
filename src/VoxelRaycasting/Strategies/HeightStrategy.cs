namespace QuateRel.VoxelRaycasting.Strategies
{
    /// <summary>
    /// Stops where the ray passes through the layer of cells at Height, whatever is there.
    /// </summary>
    public class HeightStrategy : IVoxelRaycastStrategy<Xyz>
    {
        public static HeightStrategy Instance { get; } = new HeightStrategy();

        public int Height { get; set; }

        public VoxelRaycastResult<Xyz> GetResult(Xyz xyz, Xyz face)
        {
            return xyz.Y == Height ? new VoxelRaycastResult<Xyz>(xyz) : VoxelRaycastResult<Xyz>.Miss;
        }
    }
}
