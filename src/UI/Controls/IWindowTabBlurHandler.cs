/*
 * Callback for a window tab losing focus.
 */
namespace QuateRel.UI.Controls;

public interface IWindowTabBlurHandler
{
    void OnBlur();
}
