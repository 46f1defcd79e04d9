/*
 * Builds a bold item name for notifications, appending a locked-by-region or locked-by-research
 * label from the item manager's availability flags, with the region check taken first.
 */
using QuateRel;
using QuateRel.Game;
using QuateRel.Localization;

namespace QuateRel.Cities;

public static class CityDemandHelper
{
    public static string GetItemName(Item item)
    {
        var text = item.DisplayName.ToString();
        LazyManager<ItemManager>.Current.IsAvailable(item, out var isAvailableByRegion, out var isAvailableByResearch);
        if (isAvailableByRegion)
        {
            text = $"{text} ({S.LockedByRegion})";
        }
        else if (isAvailableByResearch)
        {
            text = $"{text} ({S.LockedByResearch})";
        }

        return text.Boldify();
    }
}
