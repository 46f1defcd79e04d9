/*
 * Shows and edits a vehicle type's money threshold, which the replacement manager holds.
 * Initialize displays the current value and builds a dropdown with three fixed choices. Picking
 * one writes it back to the manager and updates the label, while the caret text fades with the
 * button's highlight state.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.UI;
using QuateRel.UI.Controls;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.Game.UI.VehicleReplacement
{
    public class VehicleReplacementWindowPageThresholdPicker : MonoBehaviour
    {
        public ButtonEx Button;
        public Text CaretText;
        public Text ValueText;

        private VehicleType _vehicleType;

        public void Initialize(VehicleType vehicleType)
        {
            _vehicleType = vehicleType;
            InvalidateValueText(LazyManager<VehicleReplacementManager>.Current.GetMoneyThreshold(_vehicleType));
            ContextMenu.For(Button, PickerBehavior.DropdownToLeft, menu =>
            {
                DropdownItem(menu, 1.0f);
                DropdownItem(menu, 1.5f);
                DropdownItem(menu, 2.0f);
            });
            Button.StateTransition += OnButtonStateTransition;
        }

        private string GetValueText(float value) => value.ToPercentString();

        private void InvalidateValueText(float value) => ValueText.text = GetValueText(value);

        private void OnButtonStateTransition(ButtonEx.SelectionStateEx state, bool instant)
        {
            // The caret stays at 0.3 alpha unless the button is highlighted, and fades over 0.1 or
            // at once when the transition is instant.
            float normalAlpha = 0.3f;
            float highlightAlpha = 1;
            var alpha = state == ButtonEx.SelectionStateEx.Highlighted ? highlightAlpha : normalAlpha;
            CaretText.CrossFadeAlpha(alpha, instant ? 0 : 0.1f, true);
        }

        private void OnValueChanged(float value)
        {
            LazyManager<VehicleReplacementManager>.Current.SetMoneyThreshold(_vehicleType, value);
            InvalidateValueText(value);
        }

        /// <summary>
        /// Each menu entry captures its own value, so choosing 1.5 calls OnValueChanged(1.5).
        /// </summary>
        private void DropdownItem(ContextMenu menu, float value) =>
            menu.AddItem(GetValueText(value), () => OnValueChanged(value));
    }
}
