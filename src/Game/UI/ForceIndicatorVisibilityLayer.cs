/*
 * Lists indicator visibility layers; NotSet is 0 and so the default.
 */
namespace QuateRel.Game.UI
{
    public enum ForceIndicatorVisibilityLayer
    {
        NotSet,
        StorageIndicators,
    }
}
