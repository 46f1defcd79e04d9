using System;
using UnityEngine;

namespace QuateRel.UI
{
    /// <summary>
    /// Lets a context menu be attached from the control's side: button.For(behavior, setup).
    /// </summary>
    public static class ContextMenuExtensions
    {
        public static ContextMenuTarget For(this Component target, PickerBehavior behavior, Action<ContextMenu> setupAction)
        {
            return ContextMenu.For(target, behavior, setupAction);
        }
    }
}
