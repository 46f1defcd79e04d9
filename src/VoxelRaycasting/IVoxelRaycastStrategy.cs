/*
 * Turns an Xyz position and face into a typed voxel raycast result.
 */
namespace QuateRel.VoxelRaycasting;

public interface IVoxelRaycastStrategy<T>
{
    VoxelRaycastResult<T> GetResult(Xyz xyz, Xyz face);
}
