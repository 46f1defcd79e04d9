/*
 * Shows a compact summary of a vehicle's cargo in a depot list row: up to three distinct item
 * icons, a count/capacity label when exactly one item is carried, and a "+N" label when more than
 * three are carried. Initialize finds the child objects and renders once. Update then calls
 * Invalidate every frame, which rebuilds only when the hash from GetVersion changes. That hash
 * covers the vehicle and each unit's refit flag, stored count, capacity and item id. After each
 * rebuild the tooltip is attached again with the same storage list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel;
using QuateRel.Recipes;
using QuateRel.Tracks;

namespace QuateRel.Game.UI
{
    public class DepotWindowVehicleListItemStoragesView : MonoBehaviour
    {
        /// <summary>
        /// Maximum number of item icons created. Distinct items beyond it are summarized, so 5
        /// distinct items give 3 icons and the label "+2".
        /// </summary>
        private const int OverflowLimit = 3;

        private Text _capacityOverflowText;
        private Transform _capacityOverflowTextContainer;
        private Transform _capacityValueContainer;
        private Text _capacityValueText;
        private Transform _itemsContainer;
        private Vehicle _vehicle;
        /// <summary>
        /// Last value from GetVersion. Invalidate returns early when Helper.Set reports no change,
        /// so it starts without a stored value.
        /// </summary>
        private int? _version;

        public void Initialize(Vehicle vehicle)
        {
            _vehicle = vehicle;
            _itemsContainer = transform.Find("ItemsContainer");
            _capacityValueContainer = transform.Find("CapacityValueContainer");
            _capacityValueText = transform.Find<Text>("CapacityValueContainer/Text");
            _capacityOverflowTextContainer = transform.Find("OverflowCountTextContainer");
            _capacityOverflowText = transform.Find<Text>("OverflowCountTextContainer/Text");
            Invalidate();
        }

        public void Invalidate()
        {
            // This early return keeps the per-frame Update cheap: only the hash is computed until
            // cargo or units change.
            if (!Helper.Set(ref _version, GetVersion(_vehicle)))
            {
                return;
            }
            // Old icons are removed before new ones are instantiated, so repeated rebuilds do not
            // stack icons.
            _itemsContainer.Clear();

            // Units without storage are skipped, so a vehicle with no cargo units ends up with no
            // items and the view shows neither icons nor counts.
            var storages = _vehicle.Units.ToList().Select(x => x.Storage).Where(x => x != null).ToList();
            // Two wagons carrying the same item yield one icon. Storages with no item drop out of
            // items but stay in storages for the sums and the tooltip.
            var items = storages.Select(x => x.Item).Where(x => x != null).Distinct().ToList();

            foreach (var item in items.Take(OverflowLimit))
            {
                var image = Object.Instantiate(
                    R.Game.UI.DepotWindow.DepotWindowVehicleListItemStoragesViewItem,
                    _itemsContainer);

                var rawSprite = LazyManager<IconRenderer>.Current.GetRawItemIcon(item);
                image.SetSprite(rawSprite);

                var layoutElement = image.GetComponent<LayoutElement>();
                // Keeps the sprite's aspect ratio at the layout's preferred height. For example, a
                // height of 32 with a 128x64 pixel sprite gives a scale of 0.5 and a width of 64.
                var scale = layoutElement.preferredHeight / rawSprite.PixelRect.height;
                layoutElement.preferredWidth = rawSprite.PixelRect.width * scale;
            }

            // With no items both labels are hidden; the GameObject's own active state is left as
            // it is in this branch.
            if (items.Count == 0)
            {
                _capacityValueContainer.SetActive(false);
                _capacityOverflowTextContainer.SetActive(false);
            }
            else
            {
                if (items.Count == 1)
                {
                    gameObject.SetActive(true);
                    _capacityOverflowTextContainer.SetActive(false);
                    _capacityValueContainer.SetActive(true);

                    var item = items[0];
                    // Count and capacity are summed over every storage holding the item, so wagons
                    // at 10/40 and 25/40 show "35/80".
                    var count = storages.Where(x => x.Item == item).Sum(x => x.Count);
                    var capacity = storages.Where(x => x.Item == item).Sum(x => x.Capacity);
                    _capacityValueText.text = $"{count}/{capacity}";
                }
                else
                {
                    gameObject.SetActive(true);
                    _capacityValueContainer.SetActive(false);

                    // Four distinct items show "+1". Exactly two or three show icons only, with no
                    // label.
                    if (items.Count > OverflowLimit)
                    {
                        _capacityOverflowTextContainer.SetActive(true);
                        _capacityOverflowText.text = $"+{items.Count - OverflowLimit}";
                    }
                    else
                    {
                        _capacityOverflowTextContainer.SetActive(false);
                    }
                }
            }

            SetupTooltip(storages);
        }

        protected void Update()
        {
            Invalidate();
        }

        /// <summary>
        /// Starts from the vehicle's hash and folds in each unit's refit flag, count, capacity and
        /// item asset id by multiply-and-add. Units without storage add zeros, and the
        /// multiplication wraps in the default unchecked context. Unit order matters, so reordering
        /// units also changes the result.
        /// </summary>
        private int GetVersion(Vehicle vehicle)
        {
            var version = vehicle.GetHashCode();
            for (int i = 0; i < vehicle.Units.Count; i++)
            {
                var unit = vehicle.Units[i];
                version = version * -1521134295 + (unit.Refitable ? 1 : 0);
                version = version * -1521134295 + (unit.Storage?.Count ?? 0);
                version = version * -1521134295 + (unit.Storage?.Capacity ?? 0);
                version = version * -1521134295 + (unit.Storage?.Item?.AssetId ?? 0);
            }
            return version;
        }

        private void SetupTooltip(List<Storage> storages)
        {
            QuateRel.Game.UI.VehicleUnitPickerWindowViews.DepotWindowVehicleListItemStoragesViewTooltip.For(this, storages);
        }
    }
}
