/*
 * Callbacks fired when an element enters or leaves a scroll viewport.
 */
namespace QuateRel.UI.Controls;

public interface IScrollRectViewportAware
{
    void OnInsideViewport();
    
    void OnOutsideViewport();
}
