/*
 * Lists two stats ranges, Last30Days at 0 and Lifetime at 1.
 */
namespace QuateRel.Game.UI
{
    public enum StatsTimespan
    {
        Last30Days,
        Lifetime
    }
}
