/*
 * Adds an extension that sets a demand indicator's tooltip to a bold profit percentage, colored
 * between the theme's min and max profit colors.
 */
using UnityEngine;
using QuateRel.Theming;

namespace QuateRel.Game.UI
{
    public static class DemandIndicatorHelper
    {
        public static void SetProfitTooltip(this DemandIndicator indicator, float profit)
        {
            // Lerp clamps profit to 0..1, so 0.5 gives the midpoint color and anything above 1
            // uses the max color.
            Color color = Color.Lerp(LazyManager<ThemeManager>.Current.Theme.GetColor("MinProfitTooltipText"),
                LazyManager<ThemeManager>.Current.Theme.GetColor("MaxProfitTooltipText"), profit);
            string text = StringHelper.ToPercentString(profit);
            string tooltip =
                string.Format(S.NProfit,
                    "<color=#" + ColorHelper.ToHexString(color) + "><b>" + text + "</b></color>");
            indicator.SetAdditionalInfo(tooltip);
        }
    }
}
