using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// One row per unit of the vehicle in the details tab. The rows are rebuilt when the vehicle's
    /// units change, and the old rows are told so they drop their handlers; so are the rows of a
    /// closed window (they may never have been active, so their own OnDestroy doesn't run).
    /// </summary>
    public class VehicleWindowDetailsTabBody : MonoBehaviour
    {
        private readonly List<VehicleWindowDetailsTabBodyItem> _items = new List<VehicleWindowDetailsTabBodyItem>();
        private int _unitsHash;
        private Vehicle _vehicle;

        public void Initialize(VehicleWindow window)
        {
            _vehicle = window.Vehicle;
            FillItems();
        }

        protected void Update()
        {
            if (_vehicle != null && _unitsHash != _vehicle.Consist.Hash.Units)
            {
                FillItems();
            }
        }

        protected void OnDestroy()
        {
            foreach (var item in _items)
            {
                item.OnRemove();
            }
        }

        private void FillItems()
        {
            foreach (var item in _items)
            {
                item.OnRemove();
            }
            _items.Clear();
            transform.Clear(true);

            _unitsHash = _vehicle.Consist.Hash.Units;
            var units = _vehicle.Units;
            for (var i = 0; i < units.Count; i++)
            {
                var item = Instantiate(R.Game.UI.VehicleWindow.DetailsTab.VehicleWindowDetailsTabBodyItem, transform);
                item.Initialize(i, units[i]);
                _items.Add(item);
            }
        }
    }
}
