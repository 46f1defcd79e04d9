/*
 * Callback for a window tab being deselected.
 */
namespace QuateRel.UI.Controls;

public interface IWindowTabDeselectHandler
{
    void OnDeselect();
}
