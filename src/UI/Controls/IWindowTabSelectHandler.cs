/*
 * Callback for a window tab being selected.
 */
namespace QuateRel.UI.Controls;

public interface IWindowTabSelectHandler
{
    void OnSelect();
}
