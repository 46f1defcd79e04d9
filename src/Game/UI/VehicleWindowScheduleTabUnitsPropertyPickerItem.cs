/*
 * Shows one vehicle unit as a row in the units picker: number, thumbnail, name, and a cargo area
 * holding either the stored item's icon or an automatic-cargo marker. If the unit is among the
 * task's available units, a click toggles it in the task's target set and fades the row between
 * full and dimmed alpha. Target indexes are positions in the available-units list, and a null
 * index list means all units are targeted. The cargo tooltip text is supplied lazily and refreshed
 * periodically from Update.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabUnitsPropertyPickerItem : MonoBehaviour
    {
        private Transform _cargoContainer;
        private TooltipTarget _cargoTooltipTarget;
        private Text _name;
        private UnitsTask _task;
        private RawImage _thumb;
        private List<int> _unitIndexes;
        private ImmutableList<VehicleUnit> _units;
        private VehicleUnit _vehicleUnit;

        public void Initialize(int index, VehicleUnit vehicleUnit,
            [NotNull] UnitsTask task,
            [NotNull] ImmutableList<VehicleUnit> units,
            List<int> unitIndexes)
        {
            _vehicleUnit = vehicleUnit;

            _task = task;
            _units = units;
            _unitIndexes = unitIndexes;

            // Displayed numbers are one-based, so index 0 shows #1.
            transform.Find<Text>("Number").text = $"#{index + 1}";

            SetupThumb();

            _name = transform.Find<Text>("Content/Name");
            _name.text = vehicleUnit.SharedData.DisplayName.ToUpper();

            _cargoContainer = transform.Find("Cargo");
            _cargoTooltipTarget = _cargoContainer.GetComponent<TooltipTarget>();

            Invalidate();

            if (_units.Contains(vehicleUnit))
            {
                // The initial state is set without animation; later toggles animate.
                SetItemAlpha(GetCurrentValue(vehicleUnit), false);

                GetComponent<Button>().onClick.AddListener(() =>
                {
                    var currentValue = GetCurrentValue(vehicleUnit);
                    ToggleItem(vehicleUnit, !currentValue);

                    var newValue = GetCurrentValue(vehicleUnit);
                    SetItemAlpha(newValue, true);
                });
            }
            else
            {
                SetItemAlpha(false, false);
            }
        }

        private static void SetAlpha(Graphic graphic, bool value, bool animated)
        {
            var duration = animated ? 0.1f : 0;
            // Selected rows get alpha 1 and others 0.3, and animated fades take 0.1 seconds.
            graphic.CrossFadeAlpha(value ? 1 : 0.3f, duration, true);
        }

        private bool GetCurrentValue(VehicleUnit unit)
        {
            // Null means every available unit is targeted, so any unit counts as selected.
            return _unitIndexes == null || _unitIndexes.Contains(_units.IndexOf(unit));
        }

        private string GetStorageTooltip(Storage storage)
        {
            // Falls back to the refitable-storage text when the storage is null.
            return storage?.GetTooltip() ?? StringHelper.FormatRefitableStorageString(_vehicleUnit);
        }

        private void Invalidate()
        {
            var showCargoContainer = _vehicleUnit.HasStorages();
            _cargoContainer.SetActive(showCargoContainer);

            var thumb = _cargoContainer.Find("Thumb");
            var auto = _cargoContainer.Find("Auto");

            // A unit with a set Storage shows that item's icon; a unit with storages but no
            // Storage set shows the auto marker instead.
            if (_vehicleUnit.Storage != null)
            {
                thumb.SetActive();
                auto.SetActive(false);

                thumb.GetComponent<RawImage>().SetSpriteAndResizeHorizontally(
                    LazyManager<IconRenderer>.Current.GetRawItemIcon(_vehicleUnit.Storage.Item));

                SetupTooltip(() => GetStorageTooltip(_vehicleUnit.Storage));
            }
            else if (showCargoContainer)
            {
                SetupTooltip(() => S.StorageAuto);
                thumb.SetActive(false);
                auto.SetActive();
            }
        }

        private void SetItemAlpha(bool value, bool animated)
        {
            SetAlpha(_name, value, animated);
            SetAlpha(_thumb, value, animated);
        }

        private void SetTargetUnitIndexes(UnitsTask task, [CanBeNull] List<int> unitIndexes)
        {
            _unitIndexes = unitIndexes;
            // The local field is updated too, so GetCurrentValue reflects the new state right
            // after the toggle.
            RouteHelper.PropagateSubTaskAction(task, t => t.SetTargetUnitIndexes(unitIndexes));
        }

        private void SetupThumb()
        {
            _thumb = transform.Find<RawImage>("ThumbWrapper/Thumb");

            var icon = LazyManager<IconRenderer>.Current.GetRawVehicleUnitIcon(
                new IconRenderer.VehicleUnitIconKey
                {
                    AssetId = _vehicleUnit.SharedData.AssetId,
                    Flipped = _vehicleUnit.Flipped,
                    Livery = _vehicleUnit.LiveryName
                }, 10, 28, out var aspectRatio);

            // The width is the icon's pixel height times the returned aspect ratio; for example, a
            // height of 20 with a ratio of 1.5 gives 30.
            _thumb.SetSpriteAndResize(icon, icon.PixelRect.height * aspectRatio);
        }

        private void SetupTooltip([NotNull] Func<string> textProvider)
        {
            _cargoTooltipTarget.DynamicText = textProvider;
            _cargoTooltipTarget.MaxTooltipWidth = null;
        }

        private void ToggleItem(VehicleUnit unit, bool value)
        {
            if (!value)
            {
                // Deselecting is refused when only one unit is targeted, so this toggle cannot
                // empty the target set.
                if (_task.GetTargetUnits().Count == 1) return;
            }

            var unitIndexes = _task.GetTargetUnitIndexesCopy();
            if (value)
            {
                var index = _units.IndexOf(unit);
                if (unitIndexes.Contains(index))
                {
                    throw new InvalidOperationException("Unit is already toggled.");
                }

                unitIndexes.Add(index);
                // Selecting the last missing unit collapses the list to null. For example, with
                // three available units and indexes [0, 1], adding 2 makes the count 3 and the
                // result null.
                if (unitIndexes.Count == _units.Count) unitIndexes = null;
            }
            else
            {
                // A null list is first expanded to every index, so with three units, deselecting
                // the second leaves [0, 2].
                if (unitIndexes == null) unitIndexes = Enumerable.Range(0, _units.Count).ToList();
                unitIndexes.Remove(_units.IndexOf(unit));
            }

            SetTargetUnitIndexes(_task, unitIndexes);
        }

        private void Update()
        {
            // Throttled through TimeHelper.OncePerTime, so the cargo tooltip is rebuilt
            // periodically rather than every frame.
            if (TimeHelper.OncePerTime(1))
            {
                _cargoTooltipTarget.InvalidateTooltip();
            }
        }
    }
}
