/*
 * Callback raised when a frame closes.
 */
namespace QuateRel.UI;

public interface IFrameCloseHandler
{
    void OnFrameClose();
}
