namespace QuateRel.Game.UI
{
    public class DirectionWarningIndicatorManager : LazyManager<DirectionWarningIndicatorManager>
    {
    }
}
