/*
 * Lists three lab states, with Idle at 0 as the default.
 */
namespace QuateRel.Researches
{
    public enum LabState
    {
        Idle,
        WaitingForResources,
        Researching
    }
}
