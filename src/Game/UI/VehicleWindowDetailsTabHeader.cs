using UnityEngine;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Key figures of the vehicle at the top of the details tab: top speed (with a warning when
    /// the engines are too weak to reach it fully loaded), power and weight, in the player's
    /// units. Refreshed once a second.
    /// </summary>
    public class VehicleWindowDetailsTabHeader : MonoBehaviour
    {
        private readonly System.Collections.Generic.List<VehicleWindowDetailsTabHeaderItem> _items =
            new System.Collections.Generic.List<VehicleWindowDetailsTabHeaderItem>();
        private Vehicle _vehicle;

        public void Initialize(VehicleWindow window)
        {
            _vehicle = window.Vehicle;
            transform.Clear(true);
            _items.Clear();

            AddItem(S.MaxSpeed,
                () => UIFormat.Units.FormatVelocity(_vehicle.VelocityLimit),
                () => UIFormat.Units.VelocityUnits,
                () => IsSpeedLimitedByPower() ? (string)S.MaxSpeedCantBeReachedDueToLackOfPower : null,
                null,
                IsSpeedLimitedByPower);
            AddItem(S.MaxPower,
                () => UIFormat.Power.FormatPower(_vehicle.Power),
                () => UIFormat.Power.PowerUnits,
                null);
            AddItem(S.Weight,
                () => UIFormat.Units.FormatWeight(_vehicle.Weight),
                () => UIFormat.Units.WeightUnits,
                null);

            Invalidate();
        }

        protected void Update()
        {
            if (_vehicle != null && TimeHelper.OncePerUnscaledTime(1))
            {
                Invalidate();
            }
        }

        private void AddItem(string label, System.Func<string> valueProvider, System.Func<string> unitsProvider,
            System.Func<string> tooltipProvider, System.Func<Color> colorProvider = null, System.Func<bool> showWarningProvider = null)
        {
            var item = Instantiate(R.Game.UI.VehicleWindow.DetailsTab.VehicleWindowDetailsTabHeaderItem, transform);
            item.Initialize(label, valueProvider, unitsProvider, tooltipProvider, colorProvider, showWarningProvider);
            _items.Add(item);
        }

        private void Invalidate()
        {
            foreach (var item in _items)
            {
                item.Invalidate();
            }
        }

        /// <summary>
        /// Fully loaded, the vehicle's power only carries it to MaxWeightEstimatedVelocityLimit.
        /// </summary>
        private bool IsSpeedLimitedByPower()
        {
            return _vehicle.MaxWeightEstimatedVelocityLimit < _vehicle.VelocityLimit;
        }
    }
}
