namespace QuateRel
{
    public class VoxelSelection : VoxelSelectionBase
    {
    }
}
