/*
 * Drives the in-game strategy camera: a single GameCameraView is created by Initialize, and each
 * frame OnLateUpdate reads hotkeys, mouse and edge-scroll input. That input changes the goal
 * values Target, Distance, RotationXValue and RotationY. Apply then clamps those goals, eases the
 * matching _current* fields toward them, and places the Unity camera and the audio listener from
 * the eased values. The view keeps ten camera bookmarks and writes them, with the goal values,
 * through Read and Write in a fixed field order. It also opens and closes game windows by hotkey,
 * and can mark world chunks dirty around a point so they are generated.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel.Audio;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Game.UI.ModernUI;
using QuateRel.Game.UI.Notifications;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel
{
    [SchemaVersion(1)]
    public class GameCameraView : ICameraView, IStateSerializable, IInputHandler
    {
        /// <summary>
        /// Distance used on start and as the fixed camera-to-target distance in orthographic mode,
        /// where zoom is done through orthographicSize instead.
        /// </summary>
        private const int DefaultDistance = 150;
        /// <summary>
        /// RotationXValue is a 0..1 fraction across the pitch bounds from GetRotationXBounds, not
        /// an angle in degrees.
        /// </summary>
        private const float DefaultRotationXValue = 0.3f;
        private const int DefaultRotationY = 45;
        /// <summary>
        /// Orthographic size is a quarter of the eased distance, so a distance of 100 shows a
        /// half-height of 25 world units.
        /// </summary>
        private const float DistanceToOrthoSizeRatio = 0.25f;
        /// <summary>
        /// Edge scrolling starts when the mouse is within this many pixels of a screen edge.
        /// </summary>
        private const float EdgeScrollMargin = 1f;

        private readonly BookmarkCollection _bookmarks;
        /// <summary>
        /// Pitch bounds are in degrees. In perspective the usable pitch range narrows from 3..90 at
        /// the closest zoom to 60..90 at the farthest, so a zoomed-out camera cannot look near the
        /// horizon.
        /// </summary>
        private readonly Vector2
            _distanceBounds = new Vector2(5f, 400f),
            _maxDistanceRotationXBounds = new Vector2(60f, 90f),
            _minDistanceRotationXBounds = new Vector2(3f, 90f),
            _orthographicRotationXBounds = new Vector2(40f, 90f);

        /// <summary>
        /// Camera position computed from the eased distance, kept even in orthographic mode where
        /// the real camera sits at DefaultDistance.
        /// </summary>
        private Vector3 _audioListenerPosition;
        /// <summary>
        /// Automation deltas build up with each numpad press in UpdateDeltas and are applied every
        /// frame until reset. _autoMove is in world units per frame along the camera's right and
        /// flattened forward axes.
        /// </summary>
        private Vector2 _autoMove;
        private float _autoRotation;
        private float _autoZoom;
        private Camera _camera;
        private CameraController _controller;
        /// <summary>
        /// The _current* fields are the eased values actually shown. The matching public properties
        /// are goals that Apply moves these toward each frame.
        /// </summary>
        private float _currentDistance;
        private float _currentRotationXValue;
        private float _currentRotationY;
        private Vector3 _currentTarget;
        /// <summary>
        /// When set, Apply skips clamping RotationXValue and Distance.
        /// </summary>
        private bool _ignoreBounds;
        private Vector3 _moveOrigin;
        /// <summary>
        /// Ground-plane point under the mouse from the last Move, or null when none was hit within
        /// 500 units. Apply uses it to zoom toward the cursor.
        /// </summary>
        private Vector3? _planePoint;
        private Vector3 _rotateOrigin;
        /// <summary>
        /// Rises from 0 toward 1 while a TargetTransform is followed, so the follow gradually locks
        /// on instead of jumping.
        /// </summary>
        private float _stickiness;
        private Vector3 _target;
        private Transform _targetTransform;
        /// <summary>
        /// Voxel hit at the screen centre, read after Apply in OnLateUpdate. The next frame's
        /// distance clamp therefore uses the value from the previous frame.
        /// </summary>
        private Xyz? _targetVoxel;
        private Xyz _voxelPosition;
        /// <summary>
        /// Frame number when _voxelPosition was last raycast, so GetVoxelPosition casts at most
        /// once per frame.
        /// </summary>
        private int _voxelPositionFrame;
        private AnimationCurve _zoomVelocityAnimationCurve;

        protected GameCameraView()
        {
            // BookmarkCollection reads its hotkeys from Manager<Settings>.Current in its
            // constructor, so settings must exist before the view is built.
            _bookmarks = new BookmarkCollection(this);
        }

        public static GameCameraView Current { get; private set; }
        public bool AllowInput { get; set; } = true;

        public Vector3 AudioListenerPosition => GetAudioListenerPosition();
        public float Distance { get; private set; } = DefaultDistance;
        public bool IsOrthographic => _camera.orthographic;
        public float RotationXValue { get; private set; } = DefaultRotationXValue;
        public float RotationY { get; private set; } = DefaultRotationY;

        public Vector3 Target
        {
            get => _target;
            // Targets are kept on the ground plane. Any height passed in is dropped.
            set => _target = value.WithY(0f);
        }

        public Transform TargetTransform
        {
            get => _targetTransform;
            set
            {
                // Stickiness is reset only on a real change, so assigning the same transform again
                // does not restart the lock-on.
                if (_targetTransform != value)
                {
                    _targetTransform = value;
                    _stickiness = 0f;
                }
            }
        }

        public TiltShiftSettings TiltShiftSettings =>
            TiltShiftSettings.FromPreset(Manager<Settings>.Current.TiltShiftEffect
                ? TiltShiftPreset.Default
                : TiltShiftPreset.None);

        /// <summary>
        /// Easing rate per second, equal to CameraMovementSpeed times 8. With a speed of 1 and the
        /// 1/45 s frame cap in Apply, each frame closes about 18% of the gap to the goal.
        /// </summary>
        private float T => Manager<Settings>.Current.CameraMovementSpeed * 0.4f * 20f;

        public static void Initialize()
        {
            // Only one instance may exist. The helper's destroy action clears Current, which
            // allows Initialize to run again afterwards.
            if (Current != null)
            {
                throw new InvalidOperationException($"{nameof(GameCameraView)} already initialized.");
            }

            Current = new GameCameraView();
            UpdateBehaviour.Create($"{nameof(GameCameraView)}").OnDestroyAction = () => Current = null;
        }

        /// <summary>
        /// Marks a (2r+1)² grid of chunks at 10-unit spacing around origin as dirty, yielding every
        /// 10 chunks so a caller running it as a coroutine can keep frames going. For radius 1 that
        /// is 9 chunks, with progress reported as 1/9, 2/9 and so on up to 1.
        /// </summary>
        public IEnumerator GenerateAll(Xyz origin, int chunksRadius, IProgressReporter progressReporter)
        {
            progressReporter.ReportOperationStarted("Generating region...");
            var maxPerFrame = 10;
            var step = 10;
            var remeshes = 0;
            var count = Mathf.Pow(chunksRadius * 2 + 1, 2f);
            for (var x = -chunksRadius; x <= chunksRadius; x++)
            {
                for (var z = -chunksRadius; z <= chunksRadius; z++)
                {
                    Manager<WorldManager>.Current.MarkChunkDirty(new Xz(origin.X + x * step, origin.Z + z * step));
                    progressReporter.ReportProgress(++remeshes / count);
                    if ((remeshes % maxPerFrame) == 0)
                    {
                        yield return null;
                    }
                }
            }

            GC.Collect();
        }

        /// <summary>
        /// Does the same grid marking as the coroutine version, but in one call and without
        /// progress. The default radius of 35 covers 71×71 = 5041 chunks.
        /// </summary>
        public void GenerateAll(Xyz origin, int chunksRadius = 35)
        {
            var step = 10;
            for (var x = -chunksRadius; x <= chunksRadius; x++)
            {
                for (var z = -chunksRadius; z <= chunksRadius; z++)
                {
                    Manager<WorldManager>.Current.MarkChunkDirty(new Xz(origin.X + x * step, origin.Z + z * step));
                }
            }

            GC.Collect();
        }

        public Xyz GetVoxelPosition()
        {
            // The cached raycast result is reused for any further calls in the same frame.
            if (_voxelPositionFrame != Time.frameCount)
            {
                _voxelPosition = VoxelRaycaster.GetVoxelPosition(Input.mousePosition);
                _voxelPositionFrame = Time.frameCount;
            }

            return _voxelPosition;
        }

        public void GoTo(Vector3 target, float distance) =>
            GoTo(target, distance, true);

        /// <summary>
        /// Clears any followed transform first. Otherwise Apply would keep steering toward that
        /// transform's position instead of the new target.
        /// </summary>
        public void GoTo(Vector3 target, float distance, bool animate)
        {
            TargetTransform = null;
            SetTarget(target, animate);
            SetDistance(distance, animate);
        }

        /// <summary>
        /// Claims Escape only when the UI-toggle helper handles it; any other key is left for other
        /// handlers.
        /// </summary>
        public bool HandleInput(HotkeyValue hotkeyValue) =>
            hotkeyValue.Code == KeyCode.Escape && ThreeStateToggleUIHelper.HandleEsc();

        /// <summary>
        /// Sums the gaps between goal and eased values, mixing world units and degrees, and counts
        /// the target as reached when that total is below 0.1.
        /// </summary>
        public bool IsTargetReached() =>
            Vector3.Distance(Target, _currentTarget) + Mathf.Abs(Distance - _currentDistance) +
            Mathf.Abs(RotationY - _currentRotationY) + Mathf.Abs(RotationXValue - _currentRotationXValue) < 0.1f;

        public void OnDisable()
        {
            // Resets projection so other views start in perspective, and removes this view from
            // the input stack pushed in OnEnable.
            _camera.orthographic = false;
            LazyManager<InputManager>.Current.PopInputHandler(this);
        }

        public void OnEnable(CameraController cameraController)
        {
            _controller = cameraController;
            _camera = cameraController.Camera;
            _camera.nearClipPlane = 1;
            _controller.Fog = true;
            _camera.fieldOfView = 30;
            _zoomVelocityAnimationCurve = R.Game.GameCameraViewZoomVelocityAnimationCurve.Value;
            Manager<RegionManager>.Current.BordersVisible = true;
            // Copies the goals into the eased values so the camera appears at its goal at once
            // instead of gliding from stale values.
            _currentTarget = Target;
            _currentRotationXValue = RotationXValue;
            _currentRotationY = RotationY;
            _currentDistance = Distance;
            TargetTransform = null;
            Manager<IndicatorManager>.Current?.Show();
            ThreeStateToggleUIHelper.Reset();
            LazyManager<InputManager>.Current.PushInputHandler(this);
        }

        public void OnLateUpdate()
        {
            // Follows the OrthographicCamera setting each frame, so ToggleOrthographic only has to
            // flip the setting.
            if (_camera.orthographic != Manager<Settings>.Current.OrthographicCamera.Value)
            {
                _camera.orthographic = Manager<Settings>.Current.OrthographicCamera.Value;
            }

            if (AllowInput)
            {
                ProcessHotkeys();
                UpdateDeltas();
                Rotate();
                Zoom();
                Move();
            }

            Apply();

            if (AllowInput)
            {
                // Raycasts from the screen centre after the camera moved, for the minimum-distance
                // clamp in the next Apply.
                _targetVoxel = VoxelRaycaster.TryGetVoxelPosition(
                    new Vector3(Screen.width / 2, Screen.height / 2, 0f));
            }

            UpdateClippingPlanes();
            UpdateUI();

            if (DebugSettings.Coordinates)
            {
                GUIHelper.Draw(() => GUILayout.TextArea($"Camera target: {Target}"));
            }
        }

        public void OnUpdate()
        {
        }

        public void Read(StateBinaryReader reader)
        {
            // Field order must match Write exactly: target, RotationXValue, RotationY, Distance,
            // then bookmarks. Eased values are set equal so a loaded view does not animate.
            SetTarget(reader.ReadVector3(), false);
            _currentRotationXValue = RotationXValue = reader.ReadFloat();
            _currentRotationY = RotationY = reader.ReadFloat();
            _currentDistance = Distance = reader.ReadFloat();
            // Bookmarks are read only when the saved schema version is at least 1.
            if (SchemaVersion<GameCameraView>.AtLeast(1))
            {
                _bookmarks.Read(reader);
            }
        }

        public void Reset()
        {
            // Keeps the whole turns already made and sets the default 45° heading within them. For
            // example, 800.7 gives 800/360 = 2 (integer division), so 720 + 45 = 765. Because the
            // value is not wrapped to 45, the eased rotation does not spin back through every
            // earlier turn.
            RotationY = (int)RotationY / 360 * 360 + DefaultRotationY;
            // Resets the zoom to the farthest allowed distance.
            Distance = _distanceBounds.y;
        }

        public void SetDistance(float distance, bool animate)
        {
            Distance = distance;
            // With animate false the eased value jumps too, so the change shows in the next frame
            // with no transition.
            if (!animate)
            {
                _currentDistance = Distance;
            }
        }

        public void SetTarget(Vector3 target, bool animate)
        {
            Target = target.WithY(0f);
            if (!animate)
            {
                _currentTarget = Target;
            }
        }

        public void ToggleOrthographic()
        {
            var setting = Manager<Settings>.Current.OrthographicCamera;
            setting.Value = !setting.Value;
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteVector3(Target);
            writer.WriteFloat(RotationXValue);
            writer.WriteFloat(RotationY);
            writer.WriteFloat(Distance);
            _bookmarks.Write(writer);
        }

        /// <summary>
        /// Runs every frame, whether or not input is allowed. Its steps are: clamp the goals,
        /// handle follow and zoom-to-cursor, keep the target inside regions, ease the current
        /// values, then place the camera.
        /// </summary>
        private void Apply()
        {
            // Places a point distance units behind target along the rotation's forward axis, so
            // the camera looks straight at the target.
            Vector3 GetPosition(Vector3 target, Quaternion rotation, float distance)
            {
                return target - rotation * Vector3.forward * distance;
            }

            if (!_ignoreBounds)
            {
                // The minimum distance grows when the voxel at the screen centre is farther from
                // the eased target. If that voxel is 20 units away, the minimum becomes 25, which
                // keeps the camera from zooming into terrain rising in front of it.
                var traversableDistance = _distanceBounds.x;
                if (_targetVoxel.HasValue)
                {
                    traversableDistance = Mathf.Max(traversableDistance,
                        Vector3.Distance(_targetVoxel.Value, _currentTarget) + traversableDistance);
                }

                RotationXValue = Mathf.Clamp01(RotationXValue);
                Distance = Mathf.Clamp(Distance, traversableDistance, _distanceBounds.y);
            }

            // While following, the goal target is pinned to the eased position, so input-driven
            // Target changes do not build up behind the follow.
            if (TargetTransform != null)
            {
                Target = _currentTarget;
            }
            else
            {
                // Zooms toward the cursor by scaling the target's offset from the plane point by
                // the distance ratio. Take point (100,0,0), eased target at the origin, eased
                // distance 100 and goal 50: Target becomes 100 - 100/(100/50) = 50, so the point
                // under the cursor stays put.
                if (AllowInput && Input.mouseScrollDelta.y != 0f && _planePoint.HasValue)
                {
                    var point = _planePoint.Value;
                    var vector = point - _currentTarget;
                    Target = point - vector / (_currentDistance / Distance);
                }

                if (!DebugSettings.IgnoreRegions)
                {
                    Target = Manager<RegionManager>.Current.ClampPosition(Target);
                }
            }

            // Capping the frame time keeps T * delta small after a slow frame, so the eased values
            // cannot overshoot their goals.
            const float deltaClamp = 1 / 45f;
            var delta = Mathf.Min(Time.unscaledDeltaTime, deltaClamp);
            // While following, the blend factor moves from T * delta toward 1 as stickiness^32
            // grows. It only gets close to 1 once stickiness is above about 0.97, and then the
            // camera locks exactly onto the moving transform.
            _stickiness = TargetTransform != null ? Mathf.Lerp(_stickiness, 1f, T * delta) : 0f;
            _currentTarget = Vector3.Lerp(_currentTarget, TargetTransform != null ? TargetTransform.position : Target,
                Mathf.Lerp(T * delta, 1f, Mathf.Pow(_stickiness, 32)));
            _currentRotationXValue = Mathf.Lerp(_currentRotationXValue, RotationXValue, T * delta);
            _currentRotationY = Mathf.Lerp(_currentRotationY, RotationY, T * delta);
            _currentDistance = Mathf.Lerp(_currentDistance, Distance, T * delta);
            var rotationXBounds = GetRotationXBounds();
            // The eased 0..1 pitch value is mapped to degrees with the bounds for the eased
            // distance. At half zoom in perspective the bounds are (31.5, 90), so 0.3 maps to 31.5
            // + 0.3 * 58.5 = 49.05°.
            var rotation = Quaternion.Euler(new Vector3(
                Mathf.LerpUnclamped(rotationXBounds.x, rotationXBounds.y, _currentRotationXValue), _currentRotationY,
                0f));
            if (DebugSettings.CameraFloat)
            {
                var floatX = _controller.FloatNoise.GetFloat(Time.unscaledTime, 0f);
                var floatY = _controller.FloatNoise.GetFloat(0f, Time.unscaledTime);
                rotation *= Quaternion.Euler(floatX, floatY, 0f);
            }

            _audioListenerPosition = GetPosition(_currentTarget, rotation, _currentDistance);
            // In orthographic mode the camera stays at a fixed distance and only orthographicSize
            // follows zoom. This keeps the clip planes and the projection valid.
            _camera.transform.position = GetPosition(_currentTarget, rotation,
                _camera.orthographic ? DefaultDistance : _currentDistance);
            // The up vector is taken from the rotation, which keeps the view upright even when the
            // pitch is 90° and the forward direction is straight down.
            _camera.transform.LookAt(_currentTarget, rotation * Vector3.up);
            _camera.orthographicSize = _currentDistance * DistanceToOrthoSizeRatio;
        }

        /// <summary>
        /// Marks up to 10 chunks dirty that are still awaiting their first render, sampling at most
        /// 100 random screen points. The sampled area extends 40% of the screen size past each
        /// edge. A point is kept only if it lies within 170 units of the camera's ground position
        /// or of the ground point at the screen centre.
        /// </summary>
        private void Generate()
        {
            var points = 10;
            var spread = 170;
            if (!CameraController.Current
                .ScreenPointToPlanePoint(new Vector3(_camera.pixelWidth, _camera.pixelHeight, 0f) / 2f, out var origin))
            {
                // Without a ground point at the screen centre there is no reference for the spread
                // check, so nothing is generated.
                return;
            }

            for (var j = 0; j < 100 && points > 0; j++)
            {
                var offset = 0.4f;
                var dx = _camera.pixelWidth * offset;
                var dy = _camera.pixelHeight * offset;
                var x = UnityEngine.Random.Range(0f - dx, _camera.pixelWidth + dx);
                var z = UnityEngine.Random.Range(0f - dy, _camera.pixelHeight + dy);
                if (!CameraController.Current.ScreenPointToPlanePoint(new Vector3(x, z, 0f), out var point))
                {
                    continue;
                }

                var vector =
                    point.WithY(0f) -
                    _camera.transform.position.WithY(0f);
                if (vector.magnitude > spread)
                {
                    vector = point.WithY(0f) - origin.WithY(0f);
                    if (vector.magnitude > spread)
                    {
                        continue;
                    }
                }

                var xz = new Xz((int)point.x, (int)point.z);
                if (!Manager<WorldManager>.Current.GetChunk(xz).PendingFirstRender)
                {
                    continue;
                }

                Manager<WorldManager>.Current.MarkChunkDirty(xz);
                points--;
            }
        }

        /// <summary>
        /// Calls to this method are compiled only when the UNITY_EDITOR symbol is defined.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        private void GenerateIfInEditor()
        {
            Generate();
        }

        private Vector3 GetAudioListenerPosition()
        {
            // At pitches under 15° the listener stays at the camera position. From 30° up it sits
            // over the target at the listener's height, and in between it is blended, so audio
            // follows the view centre when looking down.
            var t = Mathf.InverseLerp(15f, 30f, _camera.transform.eulerAngles.x);
            return Vector3.Lerp(_audioListenerPosition, _currentTarget.WithY(_audioListenerPosition.y), t);
        }

        /// <summary>
        /// Normalised zoom: 0 at the closest distance (5), 1 at the farthest (400).
        /// </summary>
        private float GetDistanceValue() =>
            Mathf.InverseLerp(_distanceBounds.x, _distanceBounds.y, Distance);

        /// <summary>
        /// Edge scrolling is off in the editor, in windowed mode, without focus, and while
        /// middle-button rotation is active.
        /// </summary>
        private bool GetEdgeScroll() =>
            !Application.isEditor && Manager<Settings>.Current.EdgeScroll && Screen.fullScreen &&
            CameraController.Current.ApplicationFocused && !IsRotating();

        private Vector2 GetRotationXBounds()
        {
            // Perspective bounds are blended by the eased distance, so the usable pitch range
            // narrows smoothly while zooming out.
            if (!_camera.orthographic)
            {
                return Vector2.Lerp(_minDistanceRotationXBounds, _maxDistanceRotationXBounds,
                    Mathf.InverseLerp(_distanceBounds.x, _distanceBounds.y, _currentDistance));
            }

            return _orthographicRotationXBounds;
        }

        /// <summary>
        /// The middle mouse button rotates the camera.
        /// </summary>
        private bool IsRotating() =>
            Input.GetMouseButton(2);

        private void Move()
        {
            Vector3 RemoveYPart(Vector3 vector)
            {
                return vector.WithY(0f);
            }

            // Adding up before transforming and then flattening gives a horizontal forward that
            // stays non-zero even when the camera looks straight down.
            var forward = RemoveYPart(_camera.transform.TransformVector(Vector3.forward + Vector3.up)).normalized;
            var right = RemoveYPart(_camera.transform.TransformVector(Vector3.right)).normalized;
            var edgeScroll = GetEdgeScroll();
            var moveVector = Vector3.zero;
            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.CameraMoveRightKey) ||
                edgeScroll && Mathf.Abs(Screen.width - Input.mousePosition.x) <= EdgeScrollMargin)
            {
                moveVector += right;
            }

            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.CameraMoveLeftKey) ||
                edgeScroll && Mathf.Abs(Input.mousePosition.x) <= EdgeScrollMargin)
            {
                moveVector -= right;
            }

            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.CameraMoveForwardKey) ||
                edgeScroll && Mathf.Abs(Screen.height - Input.mousePosition.y) <= EdgeScrollMargin)
            {
                moveVector += forward;
            }

            if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.CameraMoveBackwardKey) ||
                edgeScroll && Mathf.Abs(Input.mousePosition.y) <= EdgeScrollMargin)
            {
                moveVector -= forward;
            }

            // Keyboard and edge-scroll speed scales with zoom: 0.6 × distance per second, so 60
            // units per second at distance 100. The automation offsets are added per frame and are
            // not scaled by time.
            var actualDistance = _currentDistance * 0.6f;
            var delta = moveVector.normalized * (actualDistance * Time.unscaledDeltaTime);
            delta += right * _autoMove.x;
            delta += forward * _autoMove.y;
            if (delta.magnitude > 0f)
            {
                TargetTransform = null;
                Target += delta;
            }

            // When the cursor does not hit the ground within 500 units, zoom-to-cursor and
            // dragging are disabled for this frame.
            if (!CameraController.Current
                .ScreenPointToPlanePoint(Input.mousePosition, out var planeHit, maxDistance: 500f))
            {
                _planePoint = null;
                return;
            }

            planeHit = planeHit.WithY(0f);
            // The drag anchor is taken on the frame the right button goes down, or again when the
            // ground point comes back while the button is still held.
            if (_planePoint == null && Input.GetMouseButton(1) || Input.GetMouseButtonDown(1))
            {
                _moveOrigin = planeHit;
            }

            _planePoint = planeHit;

            if (Input.GetMouseButton(1))
            {
                // Moves the target by how far the ground point under the cursor moved from the
                // anchor, so the grabbed spot stays under the cursor.
                Target = _moveOrigin - planeHit + _currentTarget;
                TargetTransform = null;
                Manager<UI.CursorManager>.Current.SetCursor(UI.Cursors.Dragging);
            }
        }

        /// <summary>
        /// Handles bookmark hotkeys, the UI toggle and the window hotkeys. Camera movement keys are
        /// handled in Move, Rotate and Zoom.
        /// </summary>
        private void ProcessHotkeys()
        {
            if (!AllowInput)
            {
                return;
            }

            _bookmarks.ProcessHotkeys();

            if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.ToggleUIKey))
            {
                ThreeStateToggleUIHelper.Toggle();
            }

            ProcessToggleWindowHotkeys();
        }

        /// <summary>
        /// Calls to this method are compiled only when the UNITY_EDITOR symbol is defined. F4
        /// switches the clamping in Apply on or off, and Shift+F8 marks chunks around the target
        /// dirty.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        private void ProcessHotkeysIfInEditor()
        {
            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.F4)))
            {
                _ignoreBounds = !_ignoreBounds;
            }

            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.F8, KeyModifier.Shift)))
            {
                GenerateAll(new Xyz(Target));
            }
        }

        /// <summary>
        /// Each window key toggles its window: it closes the window if that window has focus, and
        /// otherwise shows it. The headquarters key closes the company window only when it shows
        /// the current company.
        /// </summary>
        private void ProcessToggleWindowHotkeys()
        {
            if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.FleetKey))
            {
                if (UIManager.Current.Focused is FleetWindow window)
                {
                    window.Close();
                }
                else
                {
                    FleetWindow.ShowUnique();
                }
            }

            if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.HeadquartersKey))
            {
                if (UIManager.Current.Focused is CompanyWindow window && window.Company == Company.Current)
                {
                    window.Close();
                }
                else
                {
                    CompanyWindow.ShowUnique(Company.Current);
                }
            }

            if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.BudgetSummaryKey))
            {
                if (UIManager.Current.Focused is BudgetSummaryWindow window)
                {
                    window.Close();
                }
                else
                {
                    CompanySummary.Current.ShowBudgetSummaryWindow();
                }
            }

            if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.VehicleReplacementKey))
            {
                if (UIManager.Current.Focused is VehicleReplacementWindow window)
                {
                    window.Close();
                }
                else
                {
                    VehicleReplacementWindow.ShowUnique();
                }
            }

            if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.ResearchManagementKey))
            {
                if (UIManager.Current.Focused is TechTreeWindow window)
                {
                    window.Close();
                }
                else
                {
                    TechTreeWindow.ShowUnique();
                }
            }

            if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.NotificationsKey))
            {
                var notificationLog = GameUI.Current.NotificationLog;
                if (notificationLog.IsOpen)
                {
                    notificationLog.Close();
                }
                else
                {
                    notificationLog.Open();
                }
            }
        }

        /// <summary>
        /// Changes only RotationY and RotationXValue. Pitch speeds are divided by the size of the
        /// current pitch range, so a 0..1 step equals the intended number of degrees.
        /// </summary>
        private void Rotate()
        {
            var rotationXBounds = GetRotationXBounds();
            var rotationXSize = rotationXBounds.y - rotationXBounds.x;
            RotationY += _autoRotation;
            // Orthographic mode uses fixed views: key presses turn by 90°, and up/down switches
            // between the low (0) and top-down (1) views with a 45° turn.
            if (_camera.orthographic)
            {
                if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CameraRotateLeftKey))
                {
                    RotationY += 90f;
                }

                if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CameraRotateRightKey))
                {
                    RotationY -= 90f;
                }

                if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CameraRotateUpKey) &&
                    RotationXValue < 0.5f)
                {
                    RotationY += 45f;
                    RotationXValue = 1f;
                }

                if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CameraRotateDownKey) &&
                    RotationXValue > 0.5f)
                {
                    RotationY -= 45f;
                    RotationXValue = 0f;
                }
            }
            else
            {
                // Perspective turns at 120° per second while a key is held. The pitch is converted
                // into the 0..1 scale by dividing by the range size.
                var rotationSpeed = 120;
                RotationY += LazyManager<InputManager>.Current.GetKeyValue(
                                 Manager<Settings>.Current.CameraRotateLeftKey,
                                 Manager<Settings>.Current.CameraRotateRightKey) *
                             rotationSpeed * Time.unscaledDeltaTime;
                RotationXValue += LazyManager<InputManager>.Current.GetKeyValue(
                                      Manager<Settings>.Current.CameraRotateUpKey,
                                      Manager<Settings>.Current.CameraRotateDownKey) * rotationSpeed /
                                  rotationXSize *
                                  Time.unscaledDeltaTime;
            }

            if (IsRotating())
            {
                // Mouse rotation works per frame against _rotateOrigin: 10 pixels of horizontal
                // movement give 1° of heading, and 10 vertical pixels give about 1° of pitch.
                RotationY += (Input.mousePosition.x - _rotateOrigin.x) / 10f;
                RotationXValue += (_rotateOrigin.y - Input.mousePosition.y) / rotationXSize / 10f;
            }
            else if (_camera.orthographic)
            {
                // Snaps to the nearest fixed view once rotation stops. Low views sit on 45° +
                // k·90°. For example, RotationY 100 with value 0 gives (100-45)/90 ≈ 0.61, which
                // rounds to 1, giving 135.
                RotationXValue = Mathf.RoundToInt(RotationXValue);
                var yOffset = RotationXValue > 0f ? 0 : DefaultRotationY;
                var step = 90;
                RotationY = Mathf.RoundToInt((RotationY - yOffset) / step) * step + yOffset;
            }

            // Stored every frame so the next frame's mouse rotation uses only the movement since
            // this frame.
            _rotateOrigin = Input.mousePosition;
        }

        private void RotateTo(float rotationXValue, float rotationY)
        {
            RotationXValue = rotationXValue;
            // Adds the shortest signed angle from the eased heading, so RotationY stays unwrapped
            // and easing takes the short way. From 350 toward 10 it adds 20 rather than
            // subtracting 340.
            RotationY += Mathf.DeltaAngle(_currentRotationY, rotationY);
        }

        private void UpdateClippingPlanes()
        {
            // Clip planes follow the camera pitch from 3° to 60°. At low pitch the far plane is
            // 150 × the ViewDistance setting (as an int), so a setting of 2 gives 300; from 60° up
            // it is 800.
            var t = Mathf.InverseLerp(_minDistanceRotationXBounds.x, 60f, _camera.transform.eulerAngles.x);
            _camera.nearClipPlane = Mathf.Lerp(1f, 3f, t);
            _camera.farClipPlane = Mathf.Lerp(150f * (int)Manager<Settings>.Current.ViewDistance, 800f, t);
        }

        private void UpdateDeltas()
        {
            // Turning the numpad automation setting off, or pressing the reset key, clears all
            // accumulated automation at once.
            if (!Manager<Settings>.Current.UseNumpadToCameraAutomation ||
                LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CameraResetAutomationKey))
            {
                _autoMove = Vector2.zero;
                _autoRotation = 0f;
                _autoZoom = 0f;
                return;
            }

            // Each key press adds one step: 0.1 units per frame for moving and zooming, and 0.05°
            // per frame for turning.
            _autoMove.x += LazyManager<InputManager>.Current.GetKeyDownValue(
                               Manager<Settings>.Current.CameraAutoMoveRightKey,
                               Manager<Settings>.Current.CameraAutoMoveLeftKey) *
                           0.1f;
            _autoMove.y += LazyManager<InputManager>.Current.GetKeyDownValue(
                               Manager<Settings>.Current.CameraAutoMoveForwardKey,
                               Manager<Settings>.Current.CameraAutoMoveBackwardKey) *
                           0.1f;
            _autoRotation += LazyManager<InputManager>.Current.GetKeyDownValue(
                                 Manager<Settings>.Current.CameraAutoRotateLeftKey,
                                 Manager<Settings>.Current.CameraAutoRotateRightKey) *
                             0.05f;
            _autoZoom += LazyManager<InputManager>.Current.GetKeyDownValue(
                             Manager<Settings>.Current.CameraAutoZoomOutKey,
                             Manager<Settings>.Current.CameraAutoZoomInKey) *
                         0.1f;
        }

        private void UpdateUI()
        {
            var distanceValue = GetDistanceValue();
            // Regions are highlighted when the zoom is above 95% of its range, that is, when
            // Distance is over 380.25.
            Manager<RegionManager>.Current.HighlightAllRegions = distanceValue > 0.95f;
        }

        private void Zoom()
        {
            // Both kinds of zoom change only the goal Distance; Apply clamps and eases it
            // afterwards.
            Distance += _autoZoom;
            // Keyboard zoom speed per second is 25 times the curve value at the current normalised
            // zoom.
            var value = 25f * _zoomVelocityAnimationCurve.Evaluate(GetDistanceValue());
            Distance +=
                LazyManager<InputManager>.Current.GetKeyValue(Manager<Settings>.Current.CameraZoomOutKey,
                    Manager<Settings>.Current.CameraZoomInKey) *
                value *
                Time.unscaledDeltaTime;
            // Scroll is ignored when the mouse is outside the window or over a UI element that
            // handles scrolling.
            if (!new Rect(0f, 0f, Screen.width, Screen.height).Contains(Input.mousePosition) ||
                InputHelper.GetEventHandler<IScrollHandler>() != null)
            {
                return;
            }

            // Only the scroll direction counts: each notch changes Distance by the curve value at
            // the current zoom, whatever the wheel delta size.
            var num = Math.Sign(Input.mouseScrollDelta.y);
            if (Manager<Settings>.Current.InvertScrollDirection)
            {
                num = -num;
            }

            if (num != 0)
            {
                Distance -= num * _zoomVelocityAnimationCurve.Evaluate(GetDistanceValue());
            }
        }

        /// <summary>
        /// A snapshot of the goal values, not the eased ones, so going to a bookmark returns to
        /// exactly what was stored.
        /// </summary>
        private struct Bookmark
        {
            public float Distance { get; set; }
            public float RotationXValue { get; set; }
            public float RotationY { get; set; }
            public Vector3 Target { get; set; }
        }

        private class BookmarkCollection
        {
            /// <summary>
            /// Ten slots, indexed in parallel with _setHotkeys and _goToHotkeys. A null entry means
            /// the slot is empty.
            /// </summary>
            private readonly Bookmark?[] _bookmarks = new Bookmark?[10];

            private readonly GameCameraView _view;
            private readonly Setting<Hotkey>[] _goToHotkeys;
            private readonly Setting<Hotkey>[] _setHotkeys;

            public BookmarkCollection(GameCameraView view)
            {
                _view = view;

                _setHotkeys = new[]
                {
                    Manager<Settings>.Current.CameraSetBookmarkKey0,
                    Manager<Settings>.Current.CameraSetBookmarkKey1,
                    Manager<Settings>.Current.CameraSetBookmarkKey2,
                    Manager<Settings>.Current.CameraSetBookmarkKey3,
                    Manager<Settings>.Current.CameraSetBookmarkKey4,
                    Manager<Settings>.Current.CameraSetBookmarkKey5,
                    Manager<Settings>.Current.CameraSetBookmarkKey6,
                    Manager<Settings>.Current.CameraSetBookmarkKey7,
                    Manager<Settings>.Current.CameraSetBookmarkKey8,
                    Manager<Settings>.Current.CameraSetBookmarkKey9,
                };
                _goToHotkeys = new[]
                {
                    Manager<Settings>.Current.CameraGoToBookmarkKey0,
                    Manager<Settings>.Current.CameraGoToBookmarkKey1,
                    Manager<Settings>.Current.CameraGoToBookmarkKey2,
                    Manager<Settings>.Current.CameraGoToBookmarkKey3,
                    Manager<Settings>.Current.CameraGoToBookmarkKey4,
                    Manager<Settings>.Current.CameraGoToBookmarkKey5,
                    Manager<Settings>.Current.CameraGoToBookmarkKey6,
                    Manager<Settings>.Current.CameraGoToBookmarkKey7,
                    Manager<Settings>.Current.CameraGoToBookmarkKey8,
                    Manager<Settings>.Current.CameraGoToBookmarkKey9,
                };
            }

            /// <summary>
            /// Set keys are checked before go-to keys, so if both keys for a slot are pressed in
            /// the same frame, the camera goes to the position just stored.
            /// </summary>
            public void ProcessHotkeys()
            {
                for (var i = 0; i < _setHotkeys.Length; i++)
                {
                    var hotkey = _setHotkeys[i];
                    if (LazyManager<InputManager>.Current.GetKeyDown(hotkey))
                    {
                        SetBookmark(i);
                    }
                }

                for (var i = 0; i < _goToHotkeys.Length; i++)
                {
                    var hotkey = _goToHotkeys[i];
                    if (LazyManager<InputManager>.Current.GetKeyDown(hotkey))
                    {
                        GoToBookmark(i);
                    }
                }
            }

            /// <summary>
            /// Each slot is a presence flag, followed when present by Distance, RotationXValue,
            /// RotationY and Target. This matches the order in Write, and every slot is
            /// overwritten.
            /// </summary>
            public void Read(StateBinaryReader reader)
            {
                for (var i = 0; i < _bookmarks.Length; i++)
                {
                    if (reader.ReadBool())
                    {
                        _bookmarks[i] = new Bookmark
                        {
                            Distance = reader.ReadFloat(),
                            RotationXValue = reader.ReadFloat(),
                            RotationY = reader.ReadFloat(),
                            Target = reader.ReadVector3(),
                        };
                    }
                    else
                    {
                        _bookmarks[i] = null;
                    }
                }
            }

            public void Write(StateBinaryWriter writer)
            {
                foreach (var item in _bookmarks)
                {
                    writer.WriteBool(item != null);
                    if (item != null)
                    {
                        var bookmark = item.Value;
                        writer.WriteFloat(bookmark.Distance);
                        writer.WriteFloat(bookmark.RotationXValue);
                        writer.WriteFloat(bookmark.RotationY);
                        writer.WriteVector3(bookmark.Target);
                    }
                }
            }

            private static void PlayHotkeySound()
            {
                Manager<SoundManager>.Current.PlayOnce(R.Audio.SoftClick.Value);
            }

            private void GoToBookmark(int i)
            {
                // GoTo eases the target and distance, and RotateTo eases the angle along the
                // shortest turn.
                if (_bookmarks[i] is Bookmark bookmark)
                {
                    _view.GoTo(bookmark.Target, bookmark.Distance);
                    _view.RotateTo(bookmark.RotationXValue, bookmark.RotationY);
                }
                else
                {
                    // An empty slot shows a message naming that slot's set key, telling the player
                    // how to store a bookmark there.
                    OverlayMessage.ShowStacked(S.CameraNoBookmark.Format(StringHelper.Boldify(_setHotkeys[i].Value.ToString())));
                }

                PlayHotkeySound();
            }

            private void SetBookmark(int i)
            {
                _bookmarks[i] = new Bookmark
                {
                    Target = _view.Target,
                    Distance = _view.Distance,
                    RotationXValue = _view.RotationXValue,
                    RotationY = _view.RotationY,
                };
                // The confirmation names the slot's go-to key, so the player sees which key
                // recalls this view.
                OverlayMessage.ShowStacked(
                    S.CameraBookmarkAdded.Format(StringHelper.Boldify(_goToHotkeys[i].Value.ToString())));
                PlayHotkeySound();
            }
        }
    }
}
