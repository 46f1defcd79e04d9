/*
 * Draws one storage option in a grid picker with an item icon, a selection marker and a capacity
 * tooltip, and fades it through the button tint. When the grid has a selection, unselected items
 * rest at 0.55 alpha and the selected one at full alpha; with no selection, all items rest at full
 * alpha.
 */
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class StorageGridPickerItem 
        : GridPickerExItem<Storage>
    {
        private const float DefaultAlpha = 0.55f;
        private UnityEngine.UI.Button _button;
        private bool _selected;

        public override void Initialize(Storage storage, bool selected)
        {
            this._selected = selected;
            this.transform.Find<UnityEngine.UI.RawImage>("Thumb")
                .SetSpriteAndResizeHorizontally(LazyManager<IconRenderer>.Current.GetRawItemIcon(storage.Item));
            this.transform.Find("Selected").SetActive(selected);
            this._button = this.transform.GetComponent<UnityEngine.UI.Button>();
            this._button.onClick.AddListener((UnityEngine.Events.UnityAction)(() =>  
                this.RaiseSelectedEvent() 
            ));
            this.SetAlpha(this.GetDefaultAlpha());
            QuateRel.UI.Tooltip.For(this.transform, StringHelper.FormatCountString((string)storage.Item.DisplayName, storage.Capacity))
                .LockBelow(-40f);
        }

        /// <summary>
        /// With no selection, hovering the grid dims unselected items to 0.55 and keeps selected
        /// ones at full. When a selection exists, the resting alpha already applies, so nothing
        /// changes.
        /// </summary>
        public override void OnPointerEnterGrid()
        {
            if (this.GridPicker.HasSelection)
                return;
            this.SetAlpha(this._selected ? 1f : DefaultAlpha);
        }

        public override void OnPointerExitGrid()
        {
            this.SetAlpha(this.GetDefaultAlpha());
        }

        private float GetDefaultAlpha()
        {
            return !this.GridPicker.HasSelection || this._selected ? 1f : DefaultAlpha;
        }

        private void SetAlpha(float alpha)
        {
            // The alpha is carried in a white tint passed to the button's colours.
            this._button.SetColors(new UnityEngine.Color(1f, 1f, 1f, alpha));
        }
    }
}
