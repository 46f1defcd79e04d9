/*
 * Drives an orbiting camera: each OnUpdate, input handlers edit the public goal values Target,
 * Rotation and Distance. Apply then clamps those goals and eases the private animated copies
 * _target, _rotation and _distance toward them to place the camera. Locking confines Target to a
 * square around an origin and suppresses most hotkeys and automatic chunk generation. While
 * unlocked with AutoGenerate on, Generate marks nearby chunks still awaiting their first render as
 * dirty; GenerateAll marks a whole grid of chunks. OnEnable must run before OnUpdate because it
 * assigns the camera and seeds the animated values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using QuateRel.Serialization;
using UnityEngine.SceneManagement;

namespace QuateRel
{
    /// <summary>
    /// Legacy game camera view.
    /// </summary>
    public class LegacyGameCameraView : ICameraView
    {
        /// <summary>
        /// Gets the current instance.
        /// </summary>
        public static LegacyGameCameraView Current
            => CameraController.Current.View as LegacyGameCameraView;

        /// <summary>
        /// Indicates whether <see cref="LegacyGameCameraView"/> allows user input.
        /// </summary>
        public bool AllowInput { get; set; } = true;

        /// <summary>
        /// Indicates whether camera will automatically dynamically generate chunk voxels.
        /// </summary>
        public bool AutoGenerate { get; set; } = true;

        /// <summary>
        /// Indicates whether to control <see cref="LegacyGameCameraView"/> by left hand keys.
        /// </summary>
        public bool ControlByLeftHandKeys { get; set; } = true;

        /// <summary>
        /// Boolean indicating whether app is currently focused.
        /// </summary>
        private bool _applicationFocused = true;

        /// <summary>
        /// Boolean indicating whether camera is locked.
        /// </summary>
        public bool Locked => _lockOrigin.HasValue;

        /// <summary>
        /// Gets the audio listener position.
        /// </summary>
        public Vector3 AudioListenerPosition => _target.WithY(_camera.transform.position.y);

        /// <summary>
        /// Gets the tilt-shift settings.
        /// </summary>
        public TiltShiftSettings TiltShiftSettings => TiltShiftSettings.Default;
        
        #region Controls

        /// <summary>
        /// Per-frame drift applied to pan, yaw and distance, stepped by keypad presses in
        /// UpdateDeltas and cleared by Keypad5.
        /// </summary>
        public Vector2 AutoDrag;
        public float AutoRotation;
        public float AutoZoom;

        /// <summary>
        /// Pitch (x) is clamped in Apply between RotationXBounds and RotationXBounds2, interpolated
        /// by relative zoom. For example, Distance 102.5 gives relative zoom 0.5, so pitch is
        /// forced to 45.
        /// </summary>
        public Vector3 Rotation = new Vector3(45f, 45f, 0);
        public Vector3 Target = new Vector3(50f, 0, 20f);
        public Vector2 RotationXBounds = new Vector2(30, 30);
        public Vector2 RotationXBounds2 = new Vector2(60, 60);
        /// <summary>
        /// Goal distance, kept between DistanceBounds.x (near) and DistanceBounds.y (far) plus a
        /// voxel-based extra minimum.
        /// </summary>
        public float Distance = 55f;
        public Vector2 DistanceBounds = new Vector2(5, 200f);

        /// <summary>
        /// Interpolation speed of the camera movement.
        /// </summary>
        public float T = 18f;
        /// <summary>
        /// Orthographic size is the animated distance times this ratio, e.g. 55 gives 13.75.
        /// </summary>
        public float DistanceToOrthoSizeRatio = 0.25f;
        /// <summary>
        /// Lerp factor pulling Target into the lock square in Apply; 1 snaps it fully in one frame.
        /// </summary>
        public float LockedT = 1f;
        /// <summary>
        /// When set and unlocked, Apply skips the pitch and distance clamps. F4 toggles it and
        /// SetRandomView sets it.
        /// </summary>
        public bool _cinematic;
        /// <summary>
        /// Null means unlocked; Locked is derived from this.
        /// </summary>
        private Vector3? _lockOrigin;

        #endregion

        /// <summary>
        /// Camera controller link.
        /// </summary>
        private CameraController _controller;

        /// <summary>
        /// Camera link.
        /// </summary>
        private Camera _camera;

        /// <summary>
        /// Animation curve for zoom speed.
        /// </summary>
        private AnimationCurve _zoomVelocityAnimationCurve;

        /// <summary>
        /// Move origin point.
        /// </summary>
        private Vector3 _moveOrigin;

        /// <summary>
        /// Rotate origin point.
        /// </summary>
        private Vector3 _rotateOrigin;

        /// <summary>
        /// Animated target position vector.
        /// </summary>
        private Vector3 _target;

        /// <summary>
        /// Animated rotation position vector.
        /// </summary>
        private Vector3 _rotation;

        /// <summary>
        /// Animated distance.
        /// </summary>
        private float _distance;

        /// <summary>
        /// Animated locked mode range.
        /// </summary>
        private float _lockRange;

        /// <summary>
        /// Target voxel vector.
        /// </summary>
        private Xyz? _targetVoxel;

        /// <summary>
        /// Called when the view is enabled.
        /// </summary>
        public void OnEnable(CameraController cameraController)
        {
            _controller = cameraController;
            // The camera is read from CameraController.Current rather than from the passed
            // controller.
            _camera = CameraController.Current.Camera;
            _zoomVelocityAnimationCurve = R.Game.LegacyCameraViewZoomVelocityAnimationCurve.Value;

            _camera.nearClipPlane = 1;
            _camera.farClipPlane = 800f;
            _camera.fieldOfView = 30f;

            // Animated values start equal to the goals, so enabling the view causes no easing.
            _target = Target;
            _rotation = Rotation;
            _distance = Distance;
        }

        /// <summary>
        /// Called on every update.
        /// </summary>
        public void OnUpdate()
        {
            // MoveTo runs after Zoom, so Zoom sees the _planePoint stored by the previous frame's
            // MoveTo. Apply runs even without input, so easing and locking continue.
            if (AllowInput)
            {
                ProcessHotKeys();
                UpdateDeltas();
                Drag();
                Rotate();
                Zoom();
                MoveTo();
            }

            Apply();

            if (AutoGenerate && !Locked)
                Generate();

            // Voxel under the screen center, taken after Apply, so Zoom and Apply use it on the
            // next frame as an extra minimum distance.
            if (AllowInput && Manager<WorldManager>.Current != null)
                _targetVoxel = VoxelRaycaster.GetVoxelPosition(new Vector3(Screen.width / 2, Screen.height / 2));
        }

        /// <summary>
        /// Method responding hotkeys.
        /// </summary>
        private void ProcessHotKeys()
        {
            if (!AllowInput)
                return;

            // Every hotkey here is ignored while locked. F8 marks a 71 by 71 grid around Target,
            // from the default radius 35.
            if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.ToggleOrthographicKey) &&
                !Locked)
                ToggleOrthographic();

            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.F4)) && !Locked)
                _cinematic = !_cinematic;

            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.F7)) && !Locked)
                Manager<WorldManager>.Current.RegenerateAll();

            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.F8)) && !Locked)
                GenerateAll(new Xyz(Target));
        }

        /// <summary>
        /// Updates camera deltas.
        /// </summary>
        private void UpdateDeltas()
        {
            if (Locked)
                return;

            // Each single press adds or removes one step of drift, which then applies every frame
            // until reset.
            ModifyByGlobalKeyDown(ref AutoDrag.x, .1f, new Hotkey(KeyCode.Keypad6), new Hotkey(KeyCode.Keypad4));
            ModifyByGlobalKeyDown(ref AutoDrag.y, .1f, new Hotkey(KeyCode.Keypad8), new Hotkey(KeyCode.Keypad2));
            ModifyByGlobalKeyDown(ref AutoRotation, .05f, new Hotkey(KeyCode.Keypad7), new Hotkey(KeyCode.Keypad9));
            ModifyByGlobalKeyDown(ref AutoZoom, .1f, new Hotkey(KeyCode.Keypad1), new Hotkey(KeyCode.Keypad3));
            if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.Keypad5)))
            {
                AutoDrag = default;
                AutoRotation = 0;
                AutoZoom = 0;
            }
        }

        /// <summary>
        /// Rotates camera.
        /// </summary>
        private void Rotate()
        {
            // Auto-rotation is added to yaw every frame without any per-second scaling.
            Rotation += new Vector3(0, AutoRotation, 0);

            if (RotatingByUser())
                Rotation += new Vector3(_rotateOrigin.y - Input.mousePosition.y, Input.mousePosition.x - _rotateOrigin.x) / 10f;

            if (!InputHelper.IsInputFieldFocused())
            {
                if (ControlByLeftHandKeys)
                {
                    // Q and E turn 90 degrees once per press; the Shift variants below turn 1.5
                    // degrees per held frame, and Ctrl plus Up or Down changes pitch by 0.6 per
                    // frame.
                    if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.Q)))
                        Rotation.y += 90f;
                    else if (LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.E)))
                        Rotation.y -= 90f;

                    ModifyByGlobalKey(ref Rotation.y, 1.5f, new Hotkey(KeyCode.A, KeyModifier.Shift), new Hotkey(KeyCode.D, KeyModifier.Shift));
                }
                ModifyByGlobalKey(ref Rotation.y, 1.5f, new Hotkey(KeyCode.LeftArrow, KeyModifier.Shift), new Hotkey(KeyCode.RightArrow, KeyModifier.Shift));
                ModifyByGlobalKey(ref Rotation.x, .6f, new Hotkey(KeyCode.UpArrow, KeyModifier.Control), new Hotkey(KeyCode.DownArrow, KeyModifier.Control));
            }

            // Updated every frame so the next mouse-rotation delta covers one frame only.
            _rotateOrigin = Input.mousePosition;

            // Debug mode jumps to a random view at most once every 15 unscaled seconds.
            if (DebugSettings.SwitchCameraViewsRandomly && TimeHelper.OncePerUnscaledTime(15))
                SetRandomView();
        }

        private void Drag()
        {
            // The camera-to-world matrix uses a -Z forward, so Vector3.back maps to the view
            // direction. Both axes are flattened to the ground and normalized.
            var forward = _camera.cameraToWorldMatrix.MultiplyVector(Vector3.back).WithY(0).normalized;
            var right = _camera.cameraToWorldMatrix.MultiplyVector(Vector3.right).WithY(0).normalized;

            var dragDirection = new Vector3();
            // Disable dragging with shift key.
            if (!InputHelper.IsInputFieldFocused() && !InputHelper.Shift)
            {
                // Edge scrolling works only in fullscreen, while focused, and while not
                // mouse-rotating.
                var borderScrollEnabled =
                    Screen.fullScreen && 
                    _applicationFocused &&
                    !RotatingByUser();
                // Each edge flag is true within 1 pixel of an edge; the flag that adds right tests
                // x near Screen.width, the right edge.
                var borderWeight = 1;
                var borderLeft = Mathf.Abs(Screen.width - Input.mousePosition.x) <= borderWeight;
                var borderRight = Mathf.Abs(Input.mousePosition.x) <= borderWeight;
                var borderTop = Mathf.Abs(Screen.height - Input.mousePosition.y) <= borderWeight;
                var borderBottom = Mathf.Abs(Input.mousePosition.y) <= borderWeight;

                // Opposite inputs cancel out when summed, and the sum is normalized so diagonal
                // panning is no faster.
                if (LazyManager<InputManager>.Current.GetKey(new Hotkey(KeyCode.RightArrow)) ||
                    (ControlByLeftHandKeys && LazyManager<InputManager>.Current.GetKey(new Hotkey(KeyCode.D))) ||
                    (borderScrollEnabled && borderLeft))
                    dragDirection += right;
                if (LazyManager<InputManager>.Current.GetKey(new Hotkey(KeyCode.LeftArrow)) ||
                    (ControlByLeftHandKeys && LazyManager<InputManager>.Current.GetKey(new Hotkey(KeyCode.A))) ||
                    (borderScrollEnabled && borderRight))
                    dragDirection -= right;

                if (LazyManager<InputManager>.Current.GetKey(new Hotkey(KeyCode.UpArrow)) ||
                    (ControlByLeftHandKeys && LazyManager<InputManager>.Current.GetKey(new Hotkey(KeyCode.W))) ||
                    (borderScrollEnabled && borderTop))
                    dragDirection += forward;
                if (LazyManager<InputManager>.Current.GetKey(new Hotkey(KeyCode.DownArrow)) ||
                    (ControlByLeftHandKeys && LazyManager<InputManager>.Current.GetKey(new Hotkey(KeyCode.S))) ||
                    (borderScrollEnabled && borderBottom))
                    dragDirection -= forward;
            }
            // Pan speed per frame grows from 0.17 at the nearest distance to 2.5 at the farthest.
            var speed = Mathf.Lerp(0.17f, 2.5f, GetRelativeZoom()); // Reduce speed with zoom in.
            var positionShift = speed * dragDirection.normalized;

            // Auto-drag is added along the flattened axes without normalization.
            positionShift = positionShift.
                AddX(right.x * AutoDrag.x).
                AddZ(right.z * AutoDrag.x);
            
            positionShift = positionShift.
                AddX(forward.x * AutoDrag.y).
                AddZ(forward.z * AutoDrag.y);


            // Only the goal moves; Apply eases the camera after it.
            Target += positionShift;
        }

        /// <summary>
        /// Zooms camera in or out.
        /// </summary>
        private void Zoom()
        {
            Distance += AutoZoom;

            // Auto-zoom and Alt+Ctrl arrows act before the early returns, so they still work with
            // the cursor off-screen or over UI.
            ModifyByGlobalKey(ref Distance, 1, new Hotkey(KeyCode.DownArrow, KeyModifier.AltControl), new Hotkey(KeyCode.UpArrow, KeyModifier.AltControl));

            float zoomDelta;
            // Wheel zoom is ignored when the cursor is outside the window, LeftShift is held, or
            // the pointer is over UI.
            if (!new Rect(0, 0, Screen.width, Screen.height).Contains(Input.mousePosition))
                return;
            if (LazyManager<InputManager>.Current.GetKey(new Hotkey(KeyCode.LeftShift)) ||
                EventSystem.current.IsPointerOverGameObject())
                return;

            zoomDelta = Input.mouseScrollDelta.y;
            if (Manager<Settings>.Current.InvertScrollDirection)
                zoomDelta = -zoomDelta;

            if (zoomDelta == 0) return;

            // Only the sign of the wheel delta counts; the step size comes from the curve at the
            // current relative zoom.
            Distance -= Math.Sign(zoomDelta) * _zoomVelocityAnimationCurve.Evaluate(GetRelativeZoom());
            // The lower bound is raised by the distance from the center voxel to Target.ToXz(),
            // matching the clamp in Apply.
            Distance = Mathf.Clamp(Distance,
                _targetVoxel.HasValue ? Vector3.Distance(_targetVoxel.Value, Target.ToXz()) + DistanceBounds.x : DistanceBounds.x,
                DistanceBounds.y);
            // Zooms toward the cursor's ground point P by scaling its offset: Target = P - (P -
            // _target) * Distance / _distance. For example, P 10 units away while zooming from 50
            // to 40 leaves an offset of 8, so Target moves 2 units toward P.
            if (_planePoint.HasValue)
            {
                var centerPlanePoint = _planePoint.Value;
                var res = centerPlanePoint - _target;
                Target = centerPlanePoint - res / (_distance / Distance);
            }
        }

        /// <summary>
        /// Ground-plane point under the cursor from the latest MoveTo; null when the ray misses
        /// within 500 units.
        /// </summary>
        private Vector3? _planePoint;

        /// <summary>
        /// Moves camera to MouseDown point.
        /// </summary>
        private void MoveTo()
        {
            // Locked with range 0 allows no mouse movement at all.
            if (Locked && _lockRange == 0f)
                return;

            if (!ScreenPointToPlanePoint(Input.mousePosition, out var currentPoint, 500))
            {
                _planePoint = null;
                return;
            }

            // Hardcoded, totally don't move when shift key is held.
            if (InputHelper.Shift)
            {
                // Tracking the origin while Shift is held avoids a jump when Shift is released
                // during a drag.
                _moveOrigin = currentPoint;
                return;
            }

            // Read as (no stored point and right button held) or right button just pressed. The
            // grab origin resets on a new press or after the cursor returns to the plane.
            if (!_planePoint.HasValue && Input.GetMouseButton(1) ||
                Input.GetMouseButtonDown(1))
            {
                Manager<UI.CursorManager>.Current.SetCursor(UI.Cursors.Dragging);
                _moveOrigin = currentPoint;
            }
            _planePoint = currentPoint;

            if (Input.GetMouseButton(1))
            {
                // The grabbed ground point stays under the cursor: the camera goal is offset from
                // the animated position by how far the cursor's plane point has moved from the
                // origin.
                var distance = _moveOrigin - currentPoint;
                Target = distance + _target;
            }
        }

        /// <summary>
        /// Toggles camera orthographic.
        /// </summary>
        public void ToggleOrthographic()
            => _controller.ToggleOrthographic(!_camera.orthographic);

        /// <summary>
        /// Coroutine version: chunks are sampled every 10 units on a (2r+1) squared grid, e.g. r =
        /// 2 gives 25. It reports progress as a fraction and yields after every 10 chunks.
        /// </summary>
        public IEnumerator GenerateAll(Xyz origin, int chunksRadius, IProgressReporter progressReporter)
        {
            progressReporter.ReportOperationStarted("Generating region...");

            var maxPerFrame = 10;
            var step = 10;
            var remeshes = 0;
            var count = Mathf.Pow(chunksRadius * 2 + 1, 2);    // the number of chunks to generate
            for (var x = -chunksRadius; x <= chunksRadius; x++)
                for (int z = -chunksRadius; z <= chunksRadius; z++)
                {
                    Manager<WorldManager>.Current.MarkChunkDirty(new Xz(origin.X + x * step, origin.Z + z * step));
                    progressReporter.ReportProgress(++remeshes / count);
                    if (remeshes % maxPerFrame == 0)
                        yield return null;
                }

            GC.Collect();   // to not keep hundred chunks in the memory
        }
        /// <summary>
        /// Synchronous version that marks the whole grid in one call.
        /// </summary>
        public void GenerateAll(Xyz origin, int chunksRadius = 35)
        {
            var step = 10;
            for (var x = -chunksRadius; x <= chunksRadius; x++)
                for (var z = -chunksRadius; z <= chunksRadius; z++)
                    Manager<WorldManager>.Current.MarkChunkDirty(new Xz(origin.X + x * step, origin.Z + z * step));

            GC.Collect();   // to not keep hundred chunks in the memory
        }

        /// <summary>
        /// Marks randomly picked chunks near the view that are pending their first render as dirty.
        /// </summary>
        private void Generate()
        {
            // Marks at most 10 chunks per call, drawn from at most 100 random screen samples.
            const int remeshCount = 10;
            const int distanceLimit = 170;

            var remeshes = remeshCount;
            var cornerCenter = new Vector3(_camera.pixelWidth, _camera.pixelHeight, 0f) / 2;
            // Without a ground point at the screen center within 1000 units, nothing is generated.
            if (!ScreenPointToPlanePoint(cornerCenter, out var center))
                return;
            for (var i = 0; i < 100 && remeshes > 0; i++)
            {
                // Samples extend 40% beyond each edge, e.g. x ranges from -768 to 2688 on a
                // 1920-pixel-wide view.
                var marginPercentage = 0.4f;
                var marginWidth = _camera.pixelWidth * marginPercentage;
                var marginHeight = _camera.pixelHeight * marginPercentage;
                var x = Random.Range(-marginWidth, _camera.pixelWidth + marginWidth);
                var y = Random.Range(-marginHeight, _camera.pixelHeight + marginHeight);

                var screenPoint = new Vector3(x, y);
                if (!ScreenPointToPlanePoint(screenPoint, out var point))
                    continue;
                var distance = (point.WithY(0) - _camera.transform.position.WithY(0)).magnitude;
                // A point is skipped only when it is over 170 units from both the camera's ground
                // position and the center point.
                if (distance > distanceLimit && (point.WithY(0) - center.WithY(0)).magnitude > distanceLimit)
                    continue;

                // Coordinates are truncated to integers before looking up the chunk.
                var pos = new Xz((int)point.x, (int)point.z);
                var chunk = Manager<WorldManager>.Current.GetChunk(pos);
                if (!chunk.PendingFirstRender)
                    continue;

                Manager<WorldManager>.Current.MarkChunkDirty(pos);
                remeshes--;
            }
        }

        /// <summary>
        /// Applies deltas.
        /// </summary>
        private void Apply()
        {
            // Target's XZ offset from the lock origin is clamped into a square of side 2 times the
            // range, and Y takes the origin's value. For example, range 5 with Target 8 east of
            // the origin pulls it to 5 east when LockedT is 1.
            if (Locked)
            {
                var lockDelta = Target - _lockOrigin.Value;
                var lockDeltaXClamped = Mathf.Clamp(lockDelta.x, -_lockRange, _lockRange);
                var lockDeltaYClamped = Mathf.Clamp(lockDelta.z, -_lockRange, _lockRange);

                Target = Vector3.Lerp(Target, _lockOrigin.Value + new Vector3(lockDeltaXClamped, 0, lockDeltaYClamped), LockedT);
            }

            if (!_cinematic || Locked)
            {
                var minDistance = DistanceBounds.x;
                // The voxel distance is added on top of the base minimum, so this yields that
                // distance plus DistanceBounds.x.
                if (_targetVoxel.HasValue)
                    minDistance = Mathf.Max(minDistance, Vector3.Distance(_targetVoxel.Value, Target.ToXz()) + minDistance);
                var rotationX = Vector2.Lerp(RotationXBounds, RotationXBounds2, GetRelativeZoom());
                Rotation = new Vector3(Mathf.Clamp(Rotation.x, rotationX.x, rotationX.y), Rotation.y, Rotation.z);
                Distance = Mathf.Clamp(Distance, minDistance, DistanceBounds.y);
            }

            // Frame time is capped at 1/45 s, so with T = 18 the lerp factor is at most 0.4. This
            // keeps each step below the full gap on long frames.
            var deltaTime = Mathf.Min(Time.unscaledDeltaTime, 0.022222223f);
            _target = Vector3.Lerp(_target, Target, T * deltaTime);
            _rotation = Vector3.Lerp(_rotation, Rotation, T * deltaTime);
            _distance = Mathf.Lerp(_distance, Distance, T * deltaTime);

            // An optional debug noise wobble is applied to the rotation only, not to the goal.
            var rot = Quaternion.Euler(_rotation);
            if (DebugSettings.CameraFloat) {
                var offsetX = _controller.FloatNoise.GetFloat(Time.unscaledTime, 0);
                var offsetY = _controller.FloatNoise.GetFloat(0, Time.unscaledTime);
                rot *= Quaternion.Euler(offsetX, offsetY, 0);
            }
        
            // The camera sits _distance back along the rotated forward vector and looks at the
            // animated target.
            var posOffset = rot * Vector3.forward * _distance;
            var pos = _target - posOffset;
            _camera.transform.position = pos;
            _camera.transform.LookAt(_target);

            _camera.orthographicSize = _distance * DistanceToOrthoSizeRatio;
        }

        /// <summary>
        /// Any moves by key.
        /// </summary>
        private void ModifyByGlobalKey(ref float value, float step, Hotkey increaseHotkey, Hotkey decreaseHotkey)
        {
            // Pressing both keys cancels out; the step applies every frame while a key is held.
            if (LazyManager<InputManager>.Current.GetKey(increaseHotkey))
                value += step;
            if (LazyManager<InputManager>.Current.GetKey(decreaseHotkey))
                value -= step;
        }

        /// <summary>
        /// Any moves by key (once pressed).
        /// </summary>
        private void ModifyByGlobalKeyDown(ref float value, float step, Hotkey increaseHotkey, Hotkey decreaseHotkey)
        {
            // Same as ModifyByGlobalKey, but it reacts only on the frame a key goes down.
            if (LazyManager<InputManager>.Current.GetKeyDown(increaseHotkey))
                value += step;
            if (LazyManager<InputManager>.Current.GetKeyDown(decreaseHotkey))
                value -= step;
        }

        /// <summary>
        /// Calculates position (0-1f) on zoom bounds.
        /// </summary>
        private float GetRelativeZoom()
            => Mathf.InverseLerp(DistanceBounds.x, DistanceBounds.y, Distance);

        /// <summary>
        /// Indicates whether camera is rotating by user.
        /// </summary>
        private static bool RotatingByUser() =>
            Input.GetMouseButton(2) || Input.GetMouseButton(1) && InputHelper.Shift;

        /// <summary>
        /// Sets random view.
        /// </summary>
        private void SetRandomView()
        {
            // Cinematic mode stops Apply from clamping the random pitch; the integer Range gives
            // pitch 9-49 and yaw 0-359.
            _cinematic = true;
            SetRotationImmediately(new Vector3(Random.Range(9, 50), Random.Range(0, 360), 0));
        }

        /// <summary>
        /// These helpers use Camera.main, not the view's own camera field.
        /// </summary>
        public static bool ViewportPointToPlanePoint(Vector3 viewportPoint, out Vector3 planePoint,
            float maxDistance = Mathf.Infinity, Vector3 planeOrigin = default)
        {
            return RayToPlanePoint(Camera.main.ViewportPointToRay(viewportPoint), out planePoint, maxDistance, planeOrigin);
        }

        /// <summary>
        /// This overload caps the hit distance at 1000.
        /// </summary>
        public static bool ScreenPointToPlanePoint(Vector3 screenPoint, out Vector3 planePoint,
            Vector3 planeOrigin = default)
        {
            return RayToPlanePoint(Camera.main.ScreenPointToRay(screenPoint), out planePoint, 1000, planeOrigin);
        }
        public static bool ScreenPointToPlanePoint(Vector3 screenPoint, out Vector3 planePoint,
            float maxDistance, Vector3 planeOrigin = default)
        {
            return RayToPlanePoint(Camera.main.ScreenPointToRay(screenPoint), out planePoint, maxDistance, planeOrigin);
        }

        /// <summary>
        /// Casts against a horizontal plane through planeOrigin, y = 0 by default. A miss, a
        /// parallel ray or a hit beyond maxDistance returns false with planePoint set to default.
        /// </summary>
        public static bool RayToPlanePoint(Ray ray, out Vector3 planePoint,
            float maxDistance, Vector3 planeOrigin = default)
        {
            var p = new Plane(Vector3.up, planeOrigin);
            var res = p.Raycast(ray, out var dist);
            if (dist > maxDistance)
                res = false;
            planePoint = !res ? default : ray.GetPoint(dist);
            return res;
        }


        /// <summary>
        /// Per-frame cache: the voxel under the mouse is raycast at most once per frame.
        /// </summary>
        private int _voxelPositionFrame;
        private Xyz _voxelPosition;

        public Xyz GetVoxelPosition()
        {
            if (_voxelPositionFrame != Time.frameCount)
            {
                _voxelPosition = VoxelRaycaster.GetVoxelPosition(Input.mousePosition);
                _voxelPositionFrame = Time.frameCount;
            }
            return _voxelPosition;
        }

        /// <summary>
        /// These setters write both the goal and the animated value, so the change shows without
        /// easing.
        /// </summary>
        public void SetTargetImmediately(Vector3 target)
            => _target = Target = target;

        public void SetRotationImmediately(Vector3 rotation)
            => _rotation = Rotation = rotation;

        public void SetDistanceImmediately(float distance)
            => _distance = Distance = distance;

        public void Lock(Vector3 origin, float range)
        {
            _lockOrigin = origin;
            _lockRange = range;
        }
        /// <summary>
        /// Locks around the current goal Target, not the animated position.
        /// </summary>
        public void Lock(float range = 0f)
            => Lock(Target, range);

        /// <summary>
        /// Only the origin is cleared; _lockRange is kept but ignored while unlocked.
        /// </summary>
        public void Unlock()
            => _lockOrigin = null;

        internal void Read(QuateRel.Serialization.StateBinaryReader reader)
        {
            // Field order must match Write: target, rotation, distance. The animated values snap
            // to the loaded goals.
            _target = Target = reader.ReadVector3();
            _rotation = Rotation = reader.ReadVector3();
            _distance = Distance = reader.ReadFloat();
        }

        internal void Write(QuateRel.Serialization.StateBinaryWriter writer)
        {
            writer.WriteVector3(Target);
            writer.WriteVector3(Rotation);
            writer.WriteFloat(Distance);
        }

        /// <summary>
        /// Called on late update.
        /// </summary>
        public void OnLateUpdate()
        {
            // Debug overlay showing the goal target.
            if (DebugSettings.Coordinates)
                GUIHelper.Draw(() =>
                {
                    GUILayout.TextArea($"Camera target: {Target}");
                });
        }

        /// <summary>
        /// Stores whether the application is focused.
        /// </summary>
        private void OnApplicationFocus(bool focus)
            => _applicationFocused = focus;

        /// <summary>
        /// Called when the view is disabled.
        /// </summary>
        public void OnDisable()
        {
        }
    }
}
