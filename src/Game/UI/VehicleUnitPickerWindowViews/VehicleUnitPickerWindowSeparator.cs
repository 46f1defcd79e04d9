/*
 * A list entry that heads a group in the picker. It carries display text and hands a toggle
 * request to its callback. Its collapsed flag is read and written in the shared toggle-state
 * manager under its key, so the state outlives this object.
 */
using System;
using QuateRel.Game.UI.ModernUI;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowSeparator : VehicleUnitPickerWindowItemBase
    {
        private readonly string _key;
        private readonly Action<VehicleUnitPickerWindowSeparator> _onToggle;

        public VehicleUnitPickerWindowSeparator(string key, Action<VehicleUnitPickerWindowSeparator> onToggle)
        {
            _key = key;
            _onToggle = onToggle;
        }

        public bool Collapsed
        {
            get => LazyManager<ToggleStateManager>.Current.Get(_key);
            set => LazyManager<ToggleStateManager>.Current.Set(_key, value);
        }

        public string Text { get; set; }

        public void Toggle()
        {
            _onToggle?.Invoke(this);
        }
    }
}
