/*
 * Exposes one WorldIndicator as the implementer's primary indicator.
 */
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public interface IPrimaryIndicatorProvider
    {
        WorldIndicator PrimaryIndicator { get; }
    }
}
