/*
 * Picker target for context menus that opens on a right click, and also on a left click when
 * ShowOnAnyButton is set; any other button never opens it.
 */
using UnityEngine.EventSystems;

namespace QuateRel.UI
{
    public class ContextMenuTarget : PickerTarget<ContextMenu>
    {
        public bool ShowOnAnyButton { get; set; }
        
        protected override bool ShouldShow(PointerEventData eventData)
        {
            return eventData.button == PointerEventData.InputButton.Right 
                || (ShowOnAnyButton && eventData.button == PointerEventData.InputButton.Left);
        }
    }
}
