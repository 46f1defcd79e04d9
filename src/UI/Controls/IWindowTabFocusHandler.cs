/*
 * Callback for a window tab gaining focus.
 */
namespace QuateRel.UI.Controls;

public interface IWindowTabFocusHandler
{
    void OnFocus();
}
