/*
 * Hides tab content either by deactivating it or hiding it.
 */
namespace QuateRel.UI.Controls;

public enum TabContentHideMode
{
    Deactivate,
    Hide
}
