/*
 * Declares the string an item offers for settings window filtering.
 */
namespace QuateRel.Game.UI
{
    public interface ISettingsWindowFilterableItem
    {
        string GetFilterString();
    }
}
