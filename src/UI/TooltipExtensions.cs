using System;
using UnityEngine;

namespace QuateRel.UI
{
    /// <summary>
    /// Lets a tooltip be attached from the control's side: button.For("text").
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
