using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleEditorWindowViews
{
    /// <summary>
    /// Figures of the vehicle being put together in the editor's footer: top speed (warned when
    /// its power cannot reach it fully loaded), power and weight. The editor calls Invalidate after
    /// each change to the units.
    /// </summary>
    public class SummaryView : MonoBehaviour
    {
        private readonly List<SummaryViewItem> _items = new List<SummaryViewItem>();
        private Vehicle _vehicle;

        public void Initialize(Vehicle vehicle)
        {
            _vehicle = vehicle;
            _items.Clear();
            transform.Clear(true);

            AddItem(S.MaxSpeed,
                () => $"{UIFormat.Units.FormatVelocity(_vehicle.VelocityLimit)} {UIFormat.Units.VelocityUnits}",
                () => _vehicle.MaxWeightEstimatedVelocityLimit < _vehicle.VelocityLimit ? (string)S.MaxSpeedCantBeReachedDueToLackOfPower : null);
            AddItem(S.MaxPower,
                () => $"{UIFormat.Power.FormatPower(_vehicle.Power)} {UIFormat.Power.PowerUnits}",
                null);
            AddItem(S.Weight,
                () => $"{UIFormat.Units.FormatWeight(_vehicle.Weight)} {UIFormat.Units.WeightUnits}",
                null);

            Invalidate();
        }

        public void Invalidate()
        {
            foreach (var item in _items)
            {
                item.Invalidate();
            }
        }

        private void AddItem(DisplayString label, Func<string> valueProvider, Func<string> warningProvider)
        {
            var item = Instantiate(R.Game.UI.VehicleEditorWindow.SummaryItem, transform);
            item.Initialize(label, valueProvider, warningProvider);
            _items.Add(item);
        }
    }
}
