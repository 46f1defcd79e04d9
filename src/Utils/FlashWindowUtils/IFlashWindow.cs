/*
 * Window flashing control: flash once, a counted number of times, start, stop.
 */
using JetBrains.Annotations;

namespace QuateRel.Utils.FlashWindowUtils;

[PublicAPI]
public interface IFlashWindow
{
    bool Flash();

    bool Flash(uint count);

    bool Start();

    bool Stop();
}
