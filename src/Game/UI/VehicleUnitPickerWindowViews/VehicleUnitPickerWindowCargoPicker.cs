/*
 * A button that opens a grid item picker to choose a cargo filter. It keeps the chosen item in
 * Value, shows that item's name or a default label, and reports changes to the onValueChanged
 * callback. The open picker is tracked so that closing the frame closes it too.
 */
using System;
using static QuateRel.Game.UI.GridPicker;
using QuateRel.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowCargoPicker : MonoBehaviour, IFrameCloseHandler
    {
        public Text Text;
        private Action<Item> _onValueChanged;
        private Func<Item> _resetValueProvider;
        private GridPickerEx _picker;

        public Item Value { get; private set; }

        public void Initialize(Action<Item> onValueChanged, Func<Item> resetValueProvider)
        {
            _onValueChanged = onValueChanged;
            _resetValueProvider = resetValueProvider;

            Invalidate();
        }

        public void OnClick()
        {
            var picker = GridPickerHelper.PickItem(null, OnItemPicked, Value);
            // Clears the reference when the picker closes, so OnFrameClose does not try to close a
            // picker that is already gone.
            picker.Closed += () => _picker = null;

            _picker = picker;
        }

        void IFrameCloseHandler.OnFrameClose()
        {
            _picker?.Close();
        }

        public void ResetValue()
        {
            // Only updates the label; _onValueChanged is not called on reset.
            Value = _resetValueProvider();
            Invalidate();
        }

        private void OnItemPicked(Item item)
        {
            // Picking the item that is already selected clears the filter. The comparison is by
            // reference.
            Value = ReferenceEquals(item, Value) ? null : item;
            _onValueChanged(Value);
            Invalidate();
        }

        private void Invalidate()
        {
            Text.text = Value != null ? (string) Value.DisplayName : S.FilterByCargo.ToString();
        }
    }
}
