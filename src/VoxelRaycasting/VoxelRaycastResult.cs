namespace QuateRel.VoxelRaycasting
{
    /// <summary>
    /// What a raycast strategy reports for one voxel: a hit with its value, or a miss. The
    /// default value is a miss, which is what the raycaster returns when nothing is hit.
    /// </summary>
    public readonly struct VoxelRaycastResult<T>
    {
        public VoxelRaycastResult(T result)
        {
            Result = result;
            IsSuccess = true;
        }

        public static VoxelRaycastResult<T> Miss => default;

        public bool IsSuccess { get; }

        public T Result { get; }
    }
}
