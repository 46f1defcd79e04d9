using System;
using UnityEngine;

namespace QuateRel.UI
{
    /// <summary>
    /// The extension form of Tooltip.For, so a component can be given its tooltip in place:
    /// button.For("Remove").
    /// </summary>
    public static class TooltipExtensions
    {
        public static TooltipTarget For(this Component target, string text, float? delay = null)
        {
            return Tooltip.For(target, text, delay);
        }

        public static TooltipTarget For(this Component target, Func<string> dynamicText, float? delay = null)
        {
            return Tooltip.For(target, dynamicText, delay);
        }
    }
}
