/*
 * Lists three mine states; Idle is 0 and so the default.
 */
namespace QuateRel.Buildings
{
    public enum MineState
    {
        Idle,
        Mining,
        WaitingForStorage
    }
}
