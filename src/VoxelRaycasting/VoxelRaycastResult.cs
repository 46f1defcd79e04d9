namespace QuateRel.VoxelRaycasting
{
    public struct VoxelRaycastResult<T>
    {
    }
}
