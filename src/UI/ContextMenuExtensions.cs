using System;
using UnityEngine;

namespace QuateRel.UI
{
    /// <summary>
    /// The extension form of ContextMenu.For, so a button can be given its dropdown in place:
    /// moreButton.For(PickerBehavior.OverlayToLeft, SetupMenu).
    /// </summary>
    public static class ContextMenuExtensions
    {
        public static ContextMenuTarget For(this Component target, PickerBehavior behavior, Action<ContextMenu> setupAction)
        {
            return ContextMenu.For(target, behavior, setupAction);
        }
    }
}
