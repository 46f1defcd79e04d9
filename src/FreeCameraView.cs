/*
 * Runs a free-flying camera mode that is driven once per frame. OnEnable takes the controller's
 * camera, seeds rotation and zoom from it, builds the hotkey panel and pushes itself as an input
 * handler; OnDisable undoes each of those steps. OnUpdate reads the mode toggles, then moves,
 * rotates and zooms the camera unless the playback window is playing, and updates the clip planes
 * on every frame. The mode properties keep each other consistent and refresh their hotkey
 * captions. Zoom is a 0..1 value that maps field of view from 90 down to 10 degrees.
 */
using System;
using UnityEngine;
using QuateRel.Cameras.Playback.UI;
using QuateRel.Game.UI;
using QuateRel.UI;

namespace QuateRel
{
    public class FreeCameraView : ICameraView, IInputHandler
    {
        /// <summary>
        /// Zoom 0 maps to MaxFieldOfView and zoom 1 to MinFieldOfView, so the default of 60 degrees
        /// is zoom (60-90)/(10-90) = 0.375.
        /// </summary>
        private const float DefaultFieldOfView = 60f;
        private const float MaxFieldOfView = 90f;
        private const float MinFieldOfView = 10f;

        private CameraController _cameraController;

        /// <summary>
        /// Reused buffer for OverlapSphereNonAlloc, so walk-mode collision looks at no more than 16
        /// colliders per frame and ignores any beyond that.
        /// </summary>
        private readonly Collider[] _colliders = new Collider[16];

        /// <summary>
        /// Smoothed zoom that is actually applied to the field of view; it chases the target _zoom
        /// in ApplyZoom.
        /// </summary>
        private float _currentZoom;

        private bool _cursorLock;

        private HotkeyPanelItem _cursorLockHotkey;

        private bool _planeMode;

        private HotkeyPanelItem _planeModeHotkey;

        /// <summary>
        /// Accumulated Euler angles in degrees (pitch, yaw, roll), which drive the camera outside
        /// plane mode.
        /// </summary>
        private Vector3 _rotation;

        private TiltShiftPreset _tiltShift;

        private HotkeyPanelItem _tiltShiftHotkey;

        private bool _walkMode;

        private HotkeyPanelItem _walkModeHotkey;

        private CameraPlaybackWindow _window;

        /// <summary>
        /// Target zoom in 0..1, set by the scroll wheel and the reset actions.
        /// </summary>
        private float _zoom;

        public Vector3 AudioListenerPosition => Camera.transform.position;

        public Camera Camera { get; private set; }

        public bool CursorLock
        {
            get => _cursorLock;
            // The hotkey items are null until AddDefaultModeHotkeys runs, so setting the property
            // before then only stores the value.
            set
            {
                _cursorLock = value;
                if (_cursorLockHotkey != null)
                {
                    _cursorLockHotkey.SetCaption($"{S.FreeCameraCursorLockHotkey}: {(CursorLock ? S.On : S.Off)}");
                }
            }
        }

        public bool PlaneMode
        {
            get => _planeMode;
            // Turning plane mode on forces walk mode off, and that in turn unlocks the cursor;
            // turning it off touches nothing else, so the two setters cannot recurse endlessly.
            set
            {
                _planeMode = value;
                if (PlaneMode)
                {
                    WalkMode = false;
                }

                if (_planeModeHotkey != null)
                {
                    _planeModeHotkey.SetCaption($"{S.FreeCamarePlaneModeHotkey}: {(PlaneMode ? S.On : S.Off)}");
                }
            }
        }

        public TiltShiftPreset TiltShift
        {
            get => _tiltShift;
            set
            {
                _tiltShift = value;
                if (_tiltShiftHotkey != null)
                {
                    _tiltShiftHotkey.SetCaption($"{S.TiltshiftEffect}: {TiltShift.GetDisplayName()}");
                }
            }
        }

        /// <summary>
        /// Rebuilt from the current preset on every read, so it always matches TiltShift.
        /// </summary>
        public TiltShiftSettings TiltShiftSettings => TiltShiftSettings.FromPreset(TiltShift);

        public bool WalkMode
        {
            get => _walkMode;
            // Walk mode locks the cursor while on and unlocks it when switched off, even if the
            // lock was toggled by hand. Setting PlaneMode to false does not touch WalkMode, which
            // ends the mutual calls.
            set
            {
                _walkMode = value;
                if (WalkMode)
                {
                    PlaneMode = false;
                    CursorLock = true;
                }
                else
                {
                    CursorLock = false;
                }

                if (_walkModeHotkey != null)
                {
                    _walkModeHotkey.SetCaption($"{S.FreeCameraViewWalkMode}: {(WalkMode ? S.On : S.Off)}");
                }
            }
        }

        /// <summary>
        /// Only Escape is considered, and it counts as handled only when the UI toggle helper
        /// consumes it; all other keys return false.
        /// </summary>
        public bool HandleInput(HotkeyValue hotkeyValue) =>
            hotkeyValue.Code == KeyCode.Escape && ThreeStateToggleUIHelper.HandleEsc();

        /// <summary>
        /// Mirrors OnEnable: it unsubscribes from tool changes, releases the cursor, closes any
        /// playback window, clears the hotkey panel and pops this input handler.
        /// </summary>
        public void OnDisable()
        {
            UIManager.Current.ToolChanging -= OnToolChanging;
            SetCursorState(false);
            if (_window != null)
            {
                _window.Close();
            }

            LazyManager<HotkeyPanel>.Current.Clear();
            LazyManager<InputManager>.Current.PopInputHandler(this);
        }

        public void OnEnable(CameraController cameraController)
        {
            _cameraController = cameraController;
            Camera = cameraController.Camera;
            Manager<RegionManager>.Current.BordersVisible = false;
            // Keeps pitch and yaw from the incoming camera but drops roll, so the mode always
            // starts level.
            _rotation = Vector3.Scale(Camera.transform.rotation.eulerAngles, new Vector3(1f, 1f, 0f));
            // Seeds the smoothed zoom from the current field of view so the view does not jump;
            // for example, 30 degrees gives 0.75. The animated reset below then only moves the
            // target, so the field of view eases toward 60.
            _currentZoom = Mathf.InverseLerp(MaxFieldOfView, MinFieldOfView, Camera.fieldOfView);
            ResetZoomToDefault(true);
            _cameraController.Fog = true;
            // Rebuilds the panel and also sets the plane, walk and tilt-shift modes back to their
            // defaults.
            AddDefaultModeHotkeys();
            // The tool is cleared before subscribing to ToolChanging, so OnToolChanging only
            // reacts to later tool changes.
            UIManager.Current.SetTool(null);
            UIManager.Current.ToolChanging += OnToolChanging;
            ThreeStateToggleUIHelper.Reset();
            LazyManager<InputManager>.Current.PushInputHandler(this);
        }

        public void OnLateUpdate()
        {
        }

        public void OnUpdate()
        {
            // Runs before the playing check, so the editor key works even while the window is
            // playing.
            UpdateToggleEditor();
            if (_window == null || !_window.IsPlaying)
            {
                if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.FreeCameraPlaneModeKey))
                {
                    PlaneMode = !PlaneMode;
                }

                if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.FreeCameraWalkModeKey))
                {
                    WalkMode = !WalkMode;
                }

                if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.FreeCameraCursorLockKey))
                {
                    CursorLock = !CursorLock;
                }

                if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.FreeCameraTiltShiftModeKey))
                {
                    // Cycles the preset by its integer value and wraps with the member count; for
                    // example, with three members, 2 steps to 0. This relies on the values running
                    // from 0 to count-1.
                    TiltShift = (TiltShiftPreset) (((int) TiltShift + 1) % Enum.GetValues(typeof(TiltShiftPreset)).Length);
                }

                if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.ToggleUIKey))
                {
                    ThreeStateToggleUIHelper.Toggle();
                }

                UpdatePosition();
                UpdateRotation();
                UpdateZoom();
                // The step is capped at 1/45 s, so the smoothing factor 7*dt stays at or below
                // about 0.16 after a long frame.
                ApplyZoom(Mathf.Min(Time.unscaledDeltaTime, 0.022222223f));
            }
            else if (_window?.IsPlaying ?? false)
            {
                // During playback the cursor lock follows whether the UI is hidden.
                SetCursorState(ThreeStateToggleUIHelper.Hidden);
            }

            // Clip planes are updated in every state, including playback.
            UpdateClippingPlanes();
        }

        /// <summary>
        /// Keeps _rotation in step with the transform so the next UpdateRotation continues from
        /// here instead of snapping back.
        /// </summary>
        public void SetPositionAndRotation(Vector3 position, Vector3 rotation)
        {
            Camera.transform.position = position;
            Camera.transform.rotation = Quaternion.Euler(rotation);
            _rotation = rotation;
        }

        /// <summary>
        /// The four mode items are created with empty captions, and the property assignments at the
        /// end fill them in through the setters, so those items must exist before the assignments.
        /// </summary>
        private void AddDefaultModeHotkeys()
        {
            LazyManager<HotkeyPanel>.Current.Clear();
            LazyManager<HotkeyPanel>.Current.Add(S.ToggleUIHotkey).AddKey(Manager<Settings>.Current.ToggleUIKey);
            _planeModeHotkey = LazyManager<HotkeyPanel>.Current.Add(string.Empty)
                .AddKey(Manager<Settings>.Current.FreeCameraPlaneModeKey);
            _walkModeHotkey = LazyManager<HotkeyPanel>.Current.Add(string.Empty)
                .AddKey(Manager<Settings>.Current.FreeCameraWalkModeKey);
            LazyManager<HotkeyPanel>.Current.Add(S.FreeCameraMoveHotkey)
                .AddKey(Manager<Settings>.Current.FreeCameraMoveForwardKey)
                .AddKey(Manager<Settings>.Current.FreeCameraMoveBackwardKey)
                .AddKey(Manager<Settings>.Current.FreeCameraMoveLeftKey)
                .AddKey(Manager<Settings>.Current.FreeCameraMoveRightKey)
                .AddKey(Manager<Settings>.Current.FreeCameraMoveDownKey)
                .AddKey(Manager<Settings>.Current.FreeCameraMoveUpKey);
            LazyManager<HotkeyPanel>.Current.Add(S.FreeCameraFastSlowHotkey)
                .AddKey(Manager<Settings>.Current.FreeCameraFastKey)
                .AddKey(Manager<Settings>.Current.FreeCameraSlowKey);
            LazyManager<HotkeyPanel>.Current.Add(S.FreeCameraRollHotkey)
                .AddKey(Manager<Settings>.Current.FreeCameraRollLeftKey)
                .AddKey(Manager<Settings>.Current.FreeCameraResetRollKey)
                .AddKey(Manager<Settings>.Current.FreeCameraRollRightKey);
            LazyManager<HotkeyPanel>.Current.Add(S.FreeCameraRotateHotkey)
                .AddKey(S.KeyRmb);
            LazyManager<HotkeyPanel>.Current.Add(S.FreeCameraFovHotkey)
                .AddKey(S.KeyScrollWheel);
            _cursorLockHotkey = LazyManager<HotkeyPanel>.Current.Add(string.Empty)
                .AddKey(Manager<Settings>.Current.FreeCameraCursorLockKey);
            _tiltShiftHotkey = LazyManager<HotkeyPanel>.Current.Add(string.Empty).AddKey(Manager<Settings>.Current.FreeCameraTiltShiftModeKey);
            LazyManager<HotkeyPanel>.Current.Add(S.FreeCameraEditor).AddKey(Manager<Settings>.Current.FreeCameraEditModeKey);
            PlaneMode = false;
            WalkMode = false;
            // Maps the on/off setting to preset value 1 or 0.
            TiltShift = (TiltShiftPreset) (Manager<Settings>.Current.TiltShiftEffect ? 1 : 0);
        }

        private void ApplyZoom(float dt)
        {
            // Exponential smoothing: at 60 frames per second the factor is about 0.117, so each
            // frame closes roughly 12% of the gap to the target.
            _currentZoom = Mathf.Lerp(_currentZoom, _zoom, 7f * dt);
            Camera.fieldOfView = Mathf.Lerp(MaxFieldOfView, MinFieldOfView, _currentZoom);
        }

        private Vector3 GetDeltaPosition()
        {
            // Builds a camera-local direction in which opposite keys cancel; it is normalized
            // later so diagonals are not faster, and a zero vector stays zero.
            Vector3 direction = Vector3.zero;
            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraMoveForwardKey))
            {
                direction += Vector3.forward;
            }

            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraMoveBackwardKey))
            {
                direction += Vector3.back;
            }

            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraMoveLeftKey))
            {
                direction += Vector3.left;
            }

            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraMoveRightKey))
            {
                direction += Vector3.right;
            }

            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraMoveUpKey))
            {
                direction += Vector3.up;
            }

            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraMoveDownKey))
            {
                direction += Vector3.down;
            }

            // Speed is in units per second and is changed only when exactly one of slow or fast is
            // held. For example, flying with fast gives 40, walking with slow gives 1.25, and
            // holding both keeps the base speed.
            float speed = WalkMode ? 5f : 20f;
            bool slow = LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraSlowKey);
            bool fast = LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraFastKey);
            if (slow ^ fast)
            {
                if (slow)
                {
                    speed /= 4f;
                }

                if (fast)
                {
                    speed *= 2f;
                }
            }

            float distance = speed * Time.unscaledDeltaTime;
            // Direction is converted to world space with the camera's tilt, so in walk mode
            // vertical movement is included here and then replaced by the surface height in
            // UpdatePosition.
            return Camera.transform.TransformDirection(direction.normalized) * distance;
        }

        /// <summary>
        /// Gives grid corner (x,z) the highest of the four heights around it, at (x,z), (x-1,z),
        /// (x-1,z-1) and (x,z-1).
        /// </summary>
        private int GetHeight(int x, int z) => Mathf.Max(Mathf.Max(Mathf.Max(
            Manager<WorldManager>.Current.GetHeight(new Xz(x, z)),
            Manager<WorldManager>.Current.GetHeight(new Xz(x - 1, z))),
            Manager<WorldManager>.Current.GetHeight(new Xz(x - 1, z - 1))),
            Manager<WorldManager>.Current.GetHeight(new Xz(x, z - 1)));

        /// <summary>
        /// Starts the ray outside the collider, on the line from the collider's centre through the
        /// point, at the largest bounds size plus one, and then aims it back toward the centre.
        /// Collider.Raycast tests only this collider, so the hit gives the nearest outer surface
        /// point and its normal along that line.
        /// </summary>
        private bool GetHitInfo(Collider collider, Vector3 point, out RaycastHit hitInfo)
        {
            float distance = collider.bounds.size.Max() + 1f;
            Ray ray = new Ray(collider.transform.position, point - collider.transform.position);
            ray.origin = ray.GetPoint(distance);
            ray.direction = -ray.direction;
            return collider.Raycast(ray, out hitInfo, distance);
        }

        /// <summary>
        /// Interpolates the four corner heights bilinearly and adds 1.6 as eye height. For example,
        /// at x=3.25 and z=7.5, tx is 0.25 between corners 3 and 4, and tz is 0.5 between rows 7
        /// and 8.
        /// </summary>
        private float GetSurfaceHeight(Vector3 position)
        {
            int minX = Mathf.FloorToInt(position.x);
            int maxX = minX + 1;
            int minZ = Mathf.FloorToInt(position.z);
            int maxZ = minZ + 1;
            float tx = Mathf.InverseLerp(minX, maxX, position.x);
            float tz = Mathf.InverseLerp(minZ, maxZ, position.z);
            float nearHeight = Mathf.Lerp(GetHeight(minX, minZ), GetHeight(maxX, minZ), tx);
            float farHeight = Mathf.Lerp(GetHeight(minX, maxZ), GetHeight(maxX, maxZ), tx);
            return Mathf.Lerp(nearHeight, farHeight, tz) + 1.6f;
        }

        /// <summary>
        /// Picking a tool hides this mode's hotkeys. Returning to no tool restores either the
        /// playback window's hotkeys or the defaults.
        /// </summary>
        private void OnToolChanging(ITool tool)
        {
            if (tool != null)
            {
                LazyManager<HotkeyPanel>.Current.Clear();
                return;
            }

            if (_window != null)
            {
                _window.InvalidateHotkeysUI();
            }
            else
            {
                AddDefaultModeHotkeys();
            }
        }

        /// <summary>
        /// When animated, only the target changes and ApplyZoom eases toward it. Otherwise both
        /// values are set, so the field of view jumps on the next ApplyZoom.
        /// </summary>
        private void ResetZoomToDefault(bool animated)
        {
            _zoom = Mathf.InverseLerp(MaxFieldOfView, MinFieldOfView, DefaultFieldOfView);
            if (!animated)
            {
                _currentZoom = _zoom;
            }
        }

        private void SetCursorState(bool locked)
        {
            Manager<CursorManager>.Current.Locked = locked;
        }

        /// <summary>
        /// Uses the smaller of an altitude-based value and the clearance above the ground minus 2,
        /// clamped to the range. For example, at altitude 50 with 3 units of clearance, min(1.525,
        /// 1) gives a near plane of 1.
        /// </summary>
        private void SetNearClipPlane(Camera camera, float min, float max, float t)
        {
            Vector3 position = camera.transform.position;
            Xz xz = new Xz(Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.z));
            camera.nearClipPlane = Mathf.Min(Mathf.Lerp(min, max, t),
                Mathf.Clamp(position.y - Manager<WorldManager>.Current.GetHeight(xz) - 2f, min, max));
        }

        private void UpdateClippingPlanes()
        {
            // t runs from 0 to 1 over altitudes 0 to 100; the far plane grows from 150 to 800 and
            // is then scaled by the view distance setting.
            float t = Mathf.InverseLerp(0f, 100f, Camera.transform.position.y);
            SetNearClipPlane(Camera, 0.05f, 3f, t);
            Camera.farClipPlane = Mathf.Lerp(150f, 800f, t) * (float) Manager<Settings>.Current.ViewDistance;
        }

        private void UpdatePosition()
        {
            Vector3 position = Camera.transform.position + GetDeltaPosition();
            if (WalkMode)
            {
                // Pushes the camera out of each nearby collider along the surface normal by its
                // overlap: a hit point 0.3 away is pushed 0.2 further. The position changes as the
                // loop runs, so later colliders see the corrected value.
                int count = Physics.OverlapSphereNonAlloc(position, 0.5f, _colliders);
                for (int i = 0; i < count; i++)
                {
                    RaycastHit hitInfo;
                    if (GetHitInfo(_colliders[i], position, out hitInfo))
                    {
                        position += hitInfo.normal * Mathf.Max(0.5f - Vector3.Distance(position, hitInfo.point), 0f);
                    }
                }
            }

            float surfaceHeight = GetSurfaceHeight(position);
            // Walk mode pins the camera to the surface, while the other modes only stop it from
            // going below the surface.
            position.y = WalkMode ? surfaceHeight : Mathf.Max(position.y, surfaceHeight);
            // With no playback window open, the camera eases back toward the region bounds and a
            // ceiling of 100 at a rate of 6*dt, instead of stopping hard. Vector3.Lerp clamps the
            // factor to 1.
            if (_window == null)
            {
                Vector3 clampedPosition = Manager<RegionManager>.Current.ClampPosition(position);
                clampedPosition.y = Mathf.Min(clampedPosition.y, 100f);
                position = Vector3.Lerp(position, clampedPosition, 6f * Time.unscaledDeltaTime);
            }

            Camera.transform.position = position;
        }

        private void UpdateRotation()
        {
            Vector3 delta;
            delta = default(Vector3);
            bool slow = LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraSlowKey);
            bool fast = LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraFastKey);
            // Roll rate in degrees per second is 10 when slow is held, 70 when fast is held and 40
            // otherwise; slow wins if both are held.
            float rollSpeed = (slow ? 10f : fast ? 70f : 40f) * Time.unscaledDeltaTime;
            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraRollLeftKey))
            {
                delta.z += rollSpeed;
            }

            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraRollRightKey))
            {
                delta.z -= rollSpeed;
            }

            // Mouse look is active while the cursor is locked, or while the right mouse button is
            // held outside the UI.
            bool mouseLook = CursorLock ||
                         LazyManager<InputManager>.Current.GetKey(new Hotkey(KeyCode.Mouse1)) && !InputHelper.OverUI;
            if (mouseLook)
            {
                // Sensitivity uses the target zoom, falling from 2 at full width to 0.75 at full
                // zoom, so aiming stays steady when zoomed in.
                float sensitivity = Mathf.Lerp(2f, 0.75f, _zoom);
                delta.x -= Input.GetAxis("Mouse Y") * sensitivity;
                delta.y += Input.GetAxis("Mouse X") * sensitivity;
            }

            // The cursor lock is set every frame to match mouse look, so it is released as soon as
            // the right button comes up.
            SetCursorState(mouseLook);
            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.FreeCameraResetRollKey))
            {
                _rotation.z = 0f;
            }

            // Plane mode applies the delta in local axes directly to the transform and returns
            // before _rotation is updated, so the accumulated angles are not changed here.
            if (PlaneMode)
            {
                Camera.transform.Rotate(delta, Space.Self);
                return;
            }

            // When the camera is upside down, yaw is reversed so horizontal mouse movement still
            // turns the view the way it appears on screen.
            if (Vector3.Dot(Camera.transform.up, Vector3.up) < 0f)
            {
                delta.y *= -1f;
            }

            // Angles simply add up, and pitch is not clamped.
            _rotation += delta;
            Camera.transform.rotation = Quaternion.Euler(_rotation);
        }

        private void UpdateToggleEditor()
        {
            if (!LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.FreeCameraEditModeKey))
            {
                return;
            }
            // The UI toggle state is reset on every press, even when a window is already open.
            ThreeStateToggleUIHelper.Reset();
            if (_window != null)
            {
                return;
            }

            // The panel is cleared so the window can fill it; the Closed handler frees the field
            // and restores the default hotkeys.
            LazyManager<HotkeyPanel>.Current.Clear();
            _window = UIManager.Current.CreateWindow<CameraPlaybackWindow>(FitWindowStrategy.Tile);
            _window.Initialize(this);
            _window.Show();
            _window.Closed += delegate
            {
                _window = null;
                AddDefaultModeHotkeys();
            };
        }

        private void UpdateZoom()
        {
            // A middle click snaps the zoom to the default without animation.
            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.Mouse2)) && !InputHelper.OverUI)
            {
                ResetZoomToDefault(false);
            }

            // Only the direction of the scroll is used, so each notch changes zoom by 0.1, or 0.2
            // with Shift. For example, one notch from 0.375 gives 0.475, which is a field of view
            // of 52.
            int scroll = Math.Sign(Input.mouseScrollDelta.y);
            if (Manager<Settings>.Current.InvertScrollDirection)
            {
                scroll = -scroll;
            }

            if (scroll != 0 && !InputHelper.OverUI)
            {
                _zoom += scroll * 0.1f * (InputHelper.Shift ? 2 : 1);
                _zoom = Mathf.Clamp01(_zoom);
            }
        }
    }
}
