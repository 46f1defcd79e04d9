namespace QuateRel
{
    public abstract class VoxelSelectionBase
    {
    }
}
