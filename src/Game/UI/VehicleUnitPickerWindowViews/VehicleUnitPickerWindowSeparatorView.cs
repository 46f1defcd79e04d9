/*
 * Draws a separator entry. Initialize finds the Text and Icon children; binding shows the label
 * and a chevron, and a click asks the entry to toggle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowSeparatorView : VehicleUnitPickerWindowItemViewBase<VehicleUnitPickerWindowSeparator>, IPointerClickHandler
    {
        private Text _icon;
        private VehicleUnitPickerWindowSeparator _item;
        private Text _text;

        public void Initialize()
        {
            _text = this.Find<Text>("Text");
            _icon = this.Find<Text>("Icon");
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _item.Toggle();
        }

        public override void Release()
        {
            base.Release();
            _item = null;
        }

        /// <summary>
        /// The chevron is chosen at bind time: pointing right when collapsed and down when
        /// expanded.
        /// </summary>
        protected override void SetItem(VehicleUnitPickerWindowSeparator item)
        {
            _item = item;
            SetText(_text, item.Text, null);
            SetText(_icon, item.Collapsed ? Fa.Solid.ChevronRight : Fa.Solid.ChevronDown, null);
        }
    }
}
