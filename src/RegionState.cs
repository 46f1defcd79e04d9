/*
 * Lists three region states; Locked and Hiden alias Hidden, value 0.
 */
namespace QuateRel
{
    public enum RegionState
    {
        Hidden,
        Visible,
        Unlocked,
        Locked = Hidden,
        Hiden = Hidden,
    }
}
