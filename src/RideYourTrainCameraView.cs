/*
 * Drives a camera that rides along with one vehicle, letting the player cycle through preset
 * viewpoints on each unit. The constructor builds the per-unit views once, OnEnable installs UI,
 * hotkeys and input handling, and OnDisable undoes them. Each OnLateUpdate takes the selected
 * view, swaps in the front forward view when it sits in a tunnel or inside another vehicle, shows
 * the matching interior, applies mouse rotation and scroll zoom, and eases the camera toward the
 * target or frames a nearby depot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.UI;
using Math = System.Math;

namespace QuateRel;

public class RideYourTrainCameraView : ICameraView, IInputHandler
{
    public const int UILayer = 8;

    private const float DefaultFieldOfView = 60f;
    private const float MaxFieldOfView = 90f;
    private const float MinFieldOfView = 15f;
    /// <summary>
    /// Mask treated as the normal UI state; Escape and the UI toggle key compare against it.
    /// </summary>
    private const int UILayerMask = 24;

    /// <summary>
    /// Shared hit buffer for both overlap queries; hits beyond its 16 slots are dropped.
    /// </summary>
    private readonly Collider[] _colliders = new Collider[16];
    /// <summary>
    /// Assigned only for the first unit; used as the fallback whenever the selected view is
    /// blocked.
    /// </summary>
    private readonly View _forwardView;
    /// <summary>
    /// Outer list is indexed by _unitIndex, inner by _spotIndex.
    /// </summary>
    private readonly List<List<View>> _views = [];

    private Camera _camera;
    private CameraController _cameraController;
    private Quaternion _currentRotation;
    /// <summary>
    /// Smoothed zoom in 0..1 following _zoom; 0 maps to a 90 degree field of view and 1 to 15.
    /// </summary>
    private float _currentZoom;
    private Vector3 _lastKnownPosition;
    private bool _locked;
    private float _restoreHotkeyPanelOffset;
    /// <summary>
    /// Player's Euler offset relative to the view's transform, so it stays put as the vehicle
    /// turns.
    /// </summary>
    private Vector3 _rotation;
    private int _spotIndex;
    private RideYourVehicleUI _ui;
    private int _unitIndex;
    private View _view;
    private float _zoom;

    /// <summary>
    /// Views per unit in cycle order: third person, front forward view on the first unit, camera
    /// spots, right and left side views, then a rear-facing view on the last unit; a one-unit
    /// vehicle gets both end views.
    /// </summary>
    public RideYourTrainCameraView(Vehicle vehicle)
    {
        Vehicle = vehicle;

        var units = vehicle.Units;
        for (var i = 0; i < units.Count; i++)
        {
            var unit = units[i];
            var unitViews = new List<View>
            {
                GetThirdPersonView(unit),
            };

            if (i == 0)
            {
                unitViews.Add(_forwardView = CreateDefaultForwardView(unit));
            }

            foreach (var cameraSpot in unit.SharedData.CameraSpots)
            {
                unitViews.Add(GetCameraSpotView(unit, cameraSpot));
            }

            unitViews.Add(GetSideView(unit, true));
            unitViews.Add(GetSideView(unit, false));

            if (i == units.Count - 1)
            {
                unitViews.Add(CreateDefaultForwardView(unit, true));
            }

            _views.Add(unitViews);
        }

        return;

        View GetSideView(VehicleUnit unit, bool right)
        {
            // x lands 0.2 outside the chosen side and z 0.2 inside the end opposite the facing,
            // since a negative delta lowers max and raises min.
            var bounds = unit.SharedData.Bounds;
            return new View
            {
                Unit = unit,
                Transform = unit.Transform,
                Position = new Vector3(GetBound(bounds, right ^ unit.Flipped, 0, 0.2f), 0.75f, GetBound(bounds, unit.Flipped, 2, -0.2f)),
                Rotation = new Vector3(0, unit.Flipped ? 180 : 0, 0),
            };
        }

        View GetThirdPersonView(VehicleUnit unit)
        {
            // Behind the unit by half its length plus 2 and 2.5 up, pitched 25 degrees down; a
            // 10-long unit puts it at z -7.
            return new View
            {
                Unit = unit,
                Transform = unit.Transform,
                Position = -(unit.SharedData.Length / 2 + 2) * (unit.Flipped ? -1 : 1) * Vector3.forward + 2.5f * Vector3.up,
                Rotation = new Vector3(25, unit.Flipped ? 180 : 0, 0),
            };
        }

        View GetCameraSpotView(VehicleUnit unit, VehicleUnitSharedData.CameraSpot cameraSpot)
        {
            return new View
            {
                Unit = unit,
                Transform = unit.ExteriorTransform,
                Position = cameraSpot.Position,
                Rotation = new Vector3(0, cameraSpot.Rotation, 0),
                ShowInterior = cameraSpot.ShowInterior,
            };
        }

        float GetBound(Bounds bounds, bool max, int index, float delta)
        {
            // A positive delta moves outward from either bound and a negative one inward.
            return max ? bounds.max[index] + delta : bounds.min[index] - delta;
        }
    }

    public Vector3 AudioListenerPosition => _camera.transform.position;

    public TiltShiftSettings TiltShiftSettings => TiltShiftSettings.Default;

    public Vehicle Vehicle { get; private set; }

    public void Exit()
    {
        GameCameraViewHelper.TryGoToImmediate(_lastKnownPosition, 70f);
    }

    public void Horn()
    {
        Vehicle.Horn(true);
    }

    public void OnDisable()
    {
        // Reverses OnEnable: restores the saved hotkey panel offset, unsubscribes, closes the UI
        // and pops this input handler.
        HotkeyPanel.Current.Clear();
        HotkeyPanel.Current.OffsetY = _restoreHotkeyPanelOffset;

        UIManager.Current.ToolChanging -= OnToolChanging;
        UIManager.Current.ToolChanged -= OnToolChanged;
        _ui.Close();

        InputManager.Current.PopInputHandler(this);

        if (Vehicle == null)
        {
            return;
        }

        for (var i = 0; i < Vehicle.Units.Count; i++)
        {
            Vehicle.Units[i].UpdateInterior(false);
        }
    }

    public bool HandleInput(HotkeyValue hotkeyValue)
    {
        switch (hotkeyValue.Code)
        {
            case KeyCode.Escape:
                // Escape first restores a hidden or changed UI mask and only exits when the UI is
                // already normal; either way the key is consumed.
                if (UIManager.Current.LayerMask != UILayerMask)
                {
                    ResetUILayerMask();
                }
                else
                {
                    Exit();
                }

                return true;
            default:
                return false;
        }
    }

    public void OnEnable(CameraController cameraController)
    {
        _camera = cameraController.Camera;
        _cameraController = cameraController;
        _camera.orthographic = false;
        _camera.nearClipPlane = 0.01f;
        Manager<RegionManager>.Current.BordersVisible = false;

        _ui = Frame<RideYourVehicleUI>.Create();
        _ui.Show();
        UIManager.Current.ToolChanging += OnToolChanging;
        UIManager.Current.ToolChanged += OnToolChanged;

        AddHotkeys();
        _restoreHotkeyPanelOffset = HotkeyPanel.Current.OffsetY;
        HotkeyPanel.Current.OffsetY = 10;

        _currentZoom = _zoom = GetDefaultZoom();

        ResetUILayerMask();

        InputManager.Current.PushInputHandler(this);
    }

    public void OnLateUpdate()
    {
        // A vanished vehicle or one without units ends the ride.
        if (Vehicle == null || _views.Count == 0)
        {
            Exit();
            return;
        }

        if (InputManager.Current.GetKeyDown(Manager<Settings>.Current.ToggleUIKey))
        {
            // The toggle flips between a fully hidden mask of 0 and the normal mask; any other
            // mask is reset to normal.
            if (UIManager.Current.LayerMask == UILayerMask)
            {
                UIManager.Current.LayerMask = 0;
            }
            else
            {
                ResetUILayerMask();
            }
        }

        if (InputManager.Current.GetKeyDown(Manager<Settings>.Current.HornKey))
        {
            Horn();
        }

        if (InputManager.Current.GetKeyDown(Manager<Settings>.Current.NextViewKey))
        {
            SwitchUnitAndSpot();
        }

        if (InputManager.Current.GetKeyDown(Manager<Settings>.Current.PreviousViewKey))
        {
            SwitchUnitAndSpot(true);
        }

        // Cleared each frame and set again only when the view is replaced or a depot takes over.
        _locked = false;

        var view = _views[_unitIndex][_spotIndex];

        // The substituted forward view is never itself rejected by CheckTunnel, because it sits at
        // height 0.75 on the centerline.
        if (CheckTunnel(view) || CheckOtherVehicle(view))
        {
            view = _forwardView;
            _locked = true;
        }

        var viewChanged = false;
        // When Helper.Set reports a new view, rotation and zoom return to that view's defaults and
        // the easing below snaps with factor 1.
        if (Helper.Set(ref _view, view))
        {
            _rotation = view.Rotation;
            _zoom = GetDefaultZoom();
            viewChanged = true;
        }

        var depot = GetDepot(view);
        // Only the viewed unit shows its interior, and none while a depot frames the camera.
        var showInterior = depot == null && view.ShowInterior;
        for (var i = 0; i < Vehicle.Units.Count; i++)
        {
            var unit = Vehicle.Units[i];
            unit.UpdateInterior(unit == view.Unit && showInterior);
        }

        if (Input.GetMouseButton(1))
        {
            var speed = Helper.Lerp(2, GetDefaultZoom(), 1, 1, _zoom);
            // Mouse Y is negated so moving the mouse up pitches the camera up; pitch is clamped to
            // 89 degrees so it cannot flip over.
            _rotation += new Vector3(
                -Input.GetAxis("Mouse Y") * speed,
                Input.GetAxis("Mouse X") * speed,
                0);

            _rotation = new Vector3
            {
                x = Mathf.Clamp(_rotation.x, -89, 89),
                y = _rotation.y,
                z = _rotation.z,
            };
        }

        // Only the scroll direction counts, so each frame with scroll input changes zoom by 0.1
        // within 0..1.
        var sign = Math.Sign(Input.mouseScrollDelta.y);
        if (Manager<Settings>.Current.InvertScrollDirection)
        {
            sign = -sign;
        }

        if (sign != 0)
        {
            _zoom += sign * 0.1f;
            _zoom = Mathf.Clamp01(_zoom);
        }

        // Capping the step at 1/45 second keeps the easing factors at most about 0.22 and 0.16
        // after a long frame, so the camera does not jump.
        var deltaTime = Mathf.Min(Time.unscaledDeltaTime, 1f / 45f);

        _currentRotation = Quaternion.Lerp(
            _currentRotation,
            view.Transform.rotation * Quaternion.Euler(_rotation),
            viewChanged ? 1 : 10 * deltaTime);

        _currentZoom = Mathf.Lerp(
            _currentZoom,
            _zoom,
            viewChanged ? 1 : 7 * deltaTime);

        if (depot != null)
        {
            var center = depot.Center;
            // The depot camera sits at a fixed offset in the depot's frame looking at its center
            // with the default 60 degree field of view, and the ride counts as locked.
            var position = center + depot.transform.rotation * new Vector3(-15, 15, 15);
            _camera.transform.SetPositionAndRotation(position, Quaternion.LookRotation((center - position).normalized));
            _camera.fieldOfView = Mathf.Lerp(MaxFieldOfView, MinFieldOfView, GetDefaultZoom());
            _lastKnownPosition = center;
            _locked = true;
        }
        else
        {
            var position = view.GetWorldPosition();
            _camera.transform.SetPositionAndRotation(position, _currentRotation);
            _camera.fieldOfView = Mathf.Lerp(MaxFieldOfView, MinFieldOfView, _currentZoom);
            _lastKnownPosition = position;
        }
    }

    public void OnUpdate()
    {
        // Far clip scales with the view distance setting, 150 at 1 and 300 at 2.
        _camera.farClipPlane = 150 * Manager<Settings>.Current.ViewDistance;
        _cameraController.Fog = true;
    }

    public void SwitchSpot(bool inverse = false)
    {
        _spotIndex = Helper.WrapIndex(_views[_unitIndex].Count, _spotIndex + (inverse ? -1 : 1));
    }

    public void SwitchUnit(bool inverse = false)
    {
        _unitIndex = Helper.WrapIndex(Vehicle.Units.Count, _unitIndex + (inverse ? -1 : 1));
        _spotIndex = 0;
    }

    public void SwitchUnitAndSpot(bool inverse = false)
    {
        var nextSpotIndex = _spotIndex + (inverse ? -1 : 1);
        // Stepping past either end crosses to the neighbouring unit, forward landing on its first
        // view and backward on its last; at index 4 of 5, next moves to the next unit at index 0.
        if (nextSpotIndex < 0 || nextSpotIndex >= _views[_unitIndex].Count)
        {
            SwitchUnit(inverse);
            _spotIndex = inverse ? _views[_unitIndex].Count - 1 : 0;
        }
        else
        {
            _spotIndex = nextSpotIndex;
        }
    }

    [SuppressMessage("ReSharper", "Unity.PerformanceCriticalCodeInvocation")]
    public UnitAndSpotState GetUnitAndSpotState()
    {
        return new UnitAndSpotState
        {
            Locked = _locked,
            UnitIndex = _unitIndex,
            UnitCount = _views.Count,
            SpotIndex = _spotIndex,
            SpotCount = _views[_unitIndex].Count,
        };
    }

    private static View CreateDefaultForwardView(VehicleUnit unit, bool flip = false)
    {
        // Half the length plus 0.5 ahead and 0.75 up, so a 10-long unit gives z 5.5; flip puts it
        // at the other end looking the other way.
        var flipped = unit.Flipped ^ flip;
        return new View
        {
            Unit = unit,
            Transform = unit.Transform,
            Position = (unit.SharedData.Length / 2 + 0.5f) * (flipped ? -1 : 1) * Vector3.forward + 0.75f * Vector3.up,
            Rotation = new Vector3(0, flipped ? 180 : 0, 0),
        };
    }

    private static void ResetUILayerMask()
    {
        UIManager.Current.LayerMask = UILayerMask;
    }

    [SuppressMessage("ReSharper", "Unity.PerformanceCriticalCodeInvocation")]
    private void AddHotkeys()
    {
        // Hotkeys are listed only while no tool is active; the tool events clear and re-add them.
        if (UIManager.Current.Tool is null)
        {
            HotkeyPanel.Current.Add(Vehicle is Train ? S.TrainHorn : S.CarHorn).AddKey(Manager<Settings>.Current.HornKey);
            HotkeyPanel.Current.Add(S.RideYourTrainChangeView).AddKey(Manager<Settings>.Current.PreviousViewKey).AddKey(Manager<Settings>.Current.NextViewKey);
            HotkeyPanel.Current.Add(S.RideYourTrainRotateView).AddKey(S.KeyRmb);
            HotkeyPanel.Current.Add(S.RideYourTrainZoom).AddKey(S.KeyScrollWheel);
        }
    }

    private bool CheckOtherVehicle(View view)
    {
        // A tiny sphere at the camera point tells whether it is inside a unit of another vehicle;
        // units of this vehicle are ignored.
        var count = Physics.OverlapSphereNonAlloc(view.GetWorldPosition(), 0.05f, _colliders, 256);
        for (var i = 0; i < count; i++)
        {
            if (_colliders[i].TryGetComponent<VehicleUnit>(out var unit) && unit.Vehicle != Vehicle)
            {
                return true;
            }
        }

        return false;
    }

    private bool CheckTunnel(View view)
    {
        // Underground means at or below terrain height plus 1 in the floored cell; only high or
        // off-center views count, so low centerline views still work in tunnels.
        return IsUnderGround(view.GetWorldPosition()) && (view.Position.y > 1.5f || Mathf.Abs(view.Position.x) > 0.75f);

        static bool IsUnderGround(Vector3 position)
        {
            var xz = new Xz(Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.z));
            return position.y <= Manager<WorldManager>.Current.GetHeight(xz, false) + 1;
        }
    }

    private float GetDefaultZoom()
    {
        // InverseLerp(90, 15, 60) gives 0.4, which the field of view lerp maps back to 60 degrees.
        return Mathf.InverseLerp(MaxFieldOfView, MinFieldOfView, DefaultFieldOfView);
    }

    private VehicleDepot GetDepot(View view)
    {
        // Checked in order: the vehicle's own depot, then for a hidden unit the depot owning the
        // track under either end, then any depot within 1 of the view.
        var viewDepot = view.Unit.Vehicle.Depot;
        if (viewDepot != null)
        {
            return viewDepot;
        }

        if (view.Unit.IsHidden)
        {
            var vehicle = view.Unit.Vehicle;
            var frontTrack = vehicle.FrontBound.Connection.Track;
            var rearTrack = vehicle.RearBound.Connection.Track;
            if (FindDepot(frontTrack, out viewDepot) || FindDepot(rearTrack, out viewDepot))
            {
                return viewDepot;
            }
        }

        var count = Physics.OverlapSphereNonAlloc(view.GetWorldPosition(), 1f, _colliders, 1024);
        for (var i = 0; i < count; i++)
        {
            if (_colliders[i].TryGetComponent<VehicleDepot>(out var depot))
            {
                return depot;
            }
        }

        return null;
    }

    internal static bool FindDepot(Track track, out VehicleDepot depot)
    {
        if (track == null)
        {
            depot = null;
            return false;
        }

        depot = track.Parent as VehicleDepot;
        return depot != null;
    }

    private void OnToolChanged(ITool tool)
    {
        if (tool is null)
        {
            AddHotkeys();
        }
    }

    private void OnToolChanging(ITool tool)
    {
        if (tool is not null)
        {
            HotkeyPanel.Current.Clear();
        }
    }

    public struct UnitAndSpotState : IEquatable<UnitAndSpotState>
    {
        public bool Locked;

        public int SpotCount;

        public int SpotIndex;

        public int UnitCount;

        public int UnitIndex;

        public bool Equals(UnitAndSpotState other)
        {
            return Locked == other.Locked && SpotCount == other.SpotCount && SpotIndex == other.SpotIndex && UnitCount == other.UnitCount && UnitIndex == other.UnitIndex;
        }

        public override bool Equals(object obj)
        {
            return obj is UnitAndSpotState other && Equals(other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Locked, SpotCount, SpotIndex, UnitCount, UnitIndex);
        }
    }

    private struct View
    {
        public Vector3 Position { get; set; }

        public Vector3 Rotation { get; set; }

        public bool ShowInterior { get; set; }

        public Transform Transform { get; set; }

        public VehicleUnit Unit { get; set; }

        /// <summary>
        /// Local Position goes through the view's transform, so the point moves with the unit;
        /// camera spot views use the exterior transform.
        /// </summary>
        public Vector3 GetWorldPosition()
        {
            return Transform.TransformPoint(Position);
        }
    }
}
