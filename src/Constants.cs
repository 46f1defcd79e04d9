namespace QuateRel
{
    /// <summary>
    /// World-wide constants of the voxel grid.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Small float margin used to keep a point on a cell boundary inside the lower cell when
        /// it is floored.
        /// </summary>
        public const float Epsilon = 0.0001f;

        /// <summary>
        /// Highest voxel cell of the world, in the (X, Y, Z) = (east, north, up) order the voxel
        /// raycaster reads it in: only the vertical axis Z is bounded, at the world's maximum
        /// height 31 (WorldManager.MaxHeight); the horizontal axes have no bound.
        /// </summary>
        public static readonly Xyz UpperBound = new Xyz(int.MaxValue, int.MaxValue, WorldManager.MaxHeight);
    }
}
