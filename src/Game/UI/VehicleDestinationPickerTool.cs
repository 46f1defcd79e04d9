/*
 * Runs an interactive picking mode: the player hovers over stations and depots and clicks one,
 * which is handed as a vehicle destination to a callback. Activate tints every pickable building,
 * opens a tooltip and adds the multiple-pick hotkey hint. OnUpdate then raycasts each frame,
 * highlights or tints the hovered building, updates the tooltip and fires the callback on a click.
 * Deactivate undoes these steps. The vehicle type and an optional destination-type filter decide
 * what is raycast, tinted and pickable. Activate must run before OnUpdate and Deactivate, since
 * both use the tooltip it creates.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Game.UI.StorageNetworking;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class VehicleDestinationPickerTool : ITool
    {
        /// <summary>
        /// Receives each picked destination; the constructor rejects null.
        /// </summary>
        [NotNull]
        private readonly Action<IVehicleDestination> _callback;

        /// <summary>
        /// Null allows both stations and depots; otherwise only the destination type equal to this
        /// Type is raycast and tinted.
        /// </summary>
        private readonly Type _vehicleDestinationTypeFilter;

        private readonly VehicleType _vehicleType;

        /// <summary>
        /// Set after a pick made while the multiple-mode key is held, so the tool ends once that
        /// key is released.
        /// </summary>
        private bool _deactivate;

        /// <summary>
        /// Building currently hovered and tinted or highlighted; Release removes its effects.
        /// </summary>
        private Building _target;

        private Tooltip _tooltip;

        public VehicleDestinationPickerTool(
            VehicleType vehicleType,
            Type vehicleDestinationTypeFilter,
            [NotNull] Action<IVehicleDestination> callback)
        {
            _vehicleType = vehicleType;
            _vehicleDestinationTypeFilter = vehicleDestinationTypeFilter;
            _callback = callback ?? throw new ArgumentNullException(nameof(callback));
        }

        public Action OnDeactivated { get; set; }

        public void Activate()
        {
            ToggleDefaultTint(true);

            _tooltip = UIManager.Current.CreateFrame<Tooltip>(Input.mousePosition);
            _tooltip.GetComponent<Canvas>().overridePixelPerfect = false;
            _tooltip.Show();

            LazyManager<WhiteMode>.Current.Request();
            LazyManager<HotkeyPanel>.Current.Add((string) S.HoldToPickMany).
                AddKey(Manager<Settings>.Current.MultipleModeKey);
        }

        /// <summary>
        /// Closes the tooltip, removes the default tints and releases the hovered building before
        /// invoking OnDeactivated, then drops white mode and the hotkey hint. Always reports true.
        /// </summary>
        public bool Deactivate(bool soft)
        {
            _tooltip.Close();

            ToggleDefaultTint(false);

            Release();

            OnDeactivated?.Invoke();

            LazyManager<WhiteMode>.Current.Release();
            LazyManager<HotkeyPanel>.Current.Clear();
            return true;
        }

        public bool OnUpdate()
        {
            var inputManager = LazyManager<InputManager>.Current;
            var multipleMode = inputManager.GetKey(Manager<Settings>.Current.MultipleModeKey);

            // After a multiple-mode pick, the first frame with the key up reports true without
            // raycasting.
            if (_deactivate && !multipleMode)
            {
                return true;
            }

            var target = Raycast();
            if (target != null)
            {
                // Pickability is recomputed every frame, but tooltip and tint change only when the
                // hovered building changes, so the same building keeps the feedback it got on
                // entry.
                var canPick = CanPick(target, _vehicleType);
                if (_target != target)
                {
                    // The previous building's tint or station selection is cleared before the new
                    // building gets its own.
                    Release();

                    _target = target;
                    if (canPick)
                    {
                        Highlight(target);
                        _tooltip.Background = new PanelColor(PickerToolHelper.PositiveTooltipColor, 0f);
                        _tooltip.Text = string.Format((string) S.PickAsDestination, $"<b>{GetName(target)}</b>");
                    }
                    else
                    {
                        _tooltip.Background = new PanelColor(PickerToolHelper.NegativeTooltipColor, 0f);
                        _tooltip.Text = (string) GetCanPickTooltipText(target);
                        SetTint(target, PickerToolHelper.WhiteModeNegativeTintColor);
                    }
                }

                // With the key held, picking station A calls the callback, sets _deactivate, and
                // the tool keeps running so more buildings can be picked; without the key, the
                // pick reports true at once.
                if (canPick && InputHelper.WorldMouseDown)
                {
                    var destination = CreateDestination(target);
                    _callback(destination);
                    
                    Manager<SoundManager>.Current.PlayOnce(R.Audio.Click);

                    if (multipleMode)
                    {
                        _deactivate = true;
                    }
                    else
                    {
                        return true;
                    }
                }

                Manager<CursorManager>.Current.SetCursor(
                    canPick ? Cursors.Pointer : Cursors.Blocked);
            }
            else
            {
                // Nothing hit, or the cursor is over UI: release any hovered building and show the
                // neutral prompt.
                Release();
                _tooltip.Background = new PanelColor(PickerToolHelper.NeutralTooltipColor, 0f);
                _tooltip.Text = (string) S.PickDestination;
            }
            
            // Offsets the tooltip from the cursor in screen pixels, then converts to canvas units:
            // mouse (400, 300) at UI scale 2 gives (195, 142).
            _tooltip.RectTransform.anchoredPosition =
                ((Vector2) Input.mousePosition + new Vector2(-10, -16)) /
                UIManager.Current.Scale;
            _tooltip.ClampPositionToScreen();

            // Outside multiple mode, any click reports true even if it hit no pickable building;
            // while the key is held this reports false.
            return InputHelper.MouseDown && !multipleMode;
        }

        /// <summary>
        /// Only the vehicle type decides pickability, so a station or depot of another type shows
        /// as blocked. Any other building kind throws, and Raycast never returns one.
        /// </summary>
        private static bool CanPick(Building building, VehicleType vehicleType)
        {
            switch (building)
            {
                case VehicleDepot depot:
                    return depot.VehicleType == vehicleType;
                case VehicleStation station:
                    return station.VehicleType == vehicleType;
                default:
                    throw new ArgumentException("Unsupported destination type", nameof(building));
            }
        }

        private static IVehicleDestination CreateDestination(Building building)
        {
            switch (building)
            {
                case VehicleDepot depot:
                    return new VehicleDepotDestination(depot.Location);
                case VehicleStation station:
                    // Station destinations are created with null as the second argument.
                    return new VehicleStationDestination(station.Location, null);
                default:
                    throw new ArgumentException();
            }
        }

        private static DisplayString GetCanPickTooltipText(Building target)
        {
            switch (target)
            {
                case VehicleDepot _:
                    return S.DepotCantServeVehicleType;
                case VehicleStation _:
                    return S.CantPickAsDestination;
                default:
                    throw new ArgumentOutOfRangeException(nameof(target));
            }
        }

        private static string GetName(Building building)
        {
            switch (building)
            {
                case VehicleDepot depot:
                    return depot.Location.Name;
                case VehicleStation station:
                    return station.Location.Name;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// A pickable depot is tinted through the SetTint overload with extra flags. A station is
        /// highlighted through the storage network visualization selection, which Release resets
        /// with null.
        /// </summary>
        private static void Highlight(Building building)
        {
            switch (building)
            {
                case VehicleDepot depot:
                    depot.SetTint(null, true, true);
                    break;
                case VehicleStation station:
                    Manager<StorageNetworkVisualizationManager>.Current.Select(station);
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Used only for the non-pickable case, with the negative white-mode tint colour.
        /// </summary>
        private static void SetTint(Building building, Color? color)
        {
            switch (building)
            {
                case VehicleDepot depot:
                    depot.SetTint(color);
                    break;
                case VehicleStation station:
                    station.SetTint(color);
                    break;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// With the filter set to typeof(VehicleDepotDestination), this is true only for T =
        /// VehicleDepotDestination, so stations are neither raycast nor tinted.
        /// </summary>
        private bool CanRaycast<T>()
            where T : IVehicleDestination
        {
            return _vehicleDestinationTypeFilter == null || _vehicleDestinationTypeFilter == typeof(T);
        }

        /// <summary>
        /// Stations are tried before depots, so a station wins when both could be hit.
        /// </summary>
        private Building Raycast()
        {
            if (InputHelper.OverUI)
            {
                return null;
            }

            if (CanRaycast<VehicleStationDestination>())
            {
                var station = ObjectRaycaster.Get<VehicleStation>();
                if (station != null)
                {
                    return station;
                }
            }

            if (CanRaycast<VehicleDepotDestination>())
            {
                var depot = ObjectRaycaster.Get<VehicleDepot>();
                if (depot != null)
                {
                    return depot;
                }
            }

            return null;
        }

        /// <summary>
        /// Resets both kinds of highlight whatever kind the target was; _target ends null in every
        /// case.
        /// </summary>
        private void Release()
        {
            if (_target != null)
            {
                Manager<StorageNetworkVisualizationManager>.Current.Select(null);
                _target.SetTint(null);
            }

            _target = null;
        }

        /// <summary>
        /// When on is true, each station or depot that passes the filter and serves the tool's
        /// vehicle type gets the white-mode company tint as its default colour. When on is false,
        /// every station and depot gets null. Current tints are cleared so the default colour
        /// shows, and other building kinds are left untouched.
        /// </summary>
        private void ToggleDefaultTint(bool on)
        {
            void SetDefaultTint(Building building, bool condition)
            {
                LazyManager<BuildingTintManager>.Current.SetDefaultColor(building,
                    (on && condition) ? GameColors.WhiteModeCompanyTintColor : null);
                building.SetTint(null);
            }

            var buildings = LazyManager<BuildingManager>.Current.GetAll();
            for (var i = 0; i < buildings.Count; i++)
            {
                var building = buildings[i];
                switch (building)
                {
                    case VehicleStation station:
                        SetDefaultTint(station,
                            CanRaycast<VehicleStationDestination>() && station.VehicleType == _vehicleType);
                        break;
                    case VehicleDepot depot:
                        SetDefaultTint(depot,
                            CanRaycast<VehicleDepotDestination>() && depot.VehicleType == _vehicleType);
                        break;
                }
            }
        }
    }
}
