/*
 * Lists the two builder window views, Compact at 0 and Full at 1.
 */
namespace QuateRel.Game.UI
{
    public enum BuilderWindowViewType
    {
        Compact,
        Full,
    }
}
