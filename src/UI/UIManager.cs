/*
 * Keeps one UI root that owns every frame and window created through it, and tracks their draw
 * order, focus, per-frame updates and the active tool. Frames are spawned, anchored and
 * positioned, then initialized inactive; CreateWindow also records a fit strategy that is applied
 * one frame after the window is first shown. The companion behaviour drives Update and LateUpdate.
 * Update handles the close-all and Escape keys and ticks frames and the tool. LateUpdate ticks
 * frames again, detects resizes and turns mouse presses into focus changes or middle-click closes.
 * While a tool is active, Escape cancels the tool instead of closing the focused window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.UI.Windows;

namespace QuateRel.UI
{
    /// <summary>
    /// Reached through Current; the constructor is private, so Initialize is the only way to create
    /// an instance.
    /// </summary>
    public class UIManager
    {
        /// <summary>
        /// Every bit except the sign bit is set, so CheckLayerMask passes for any non-negative
        /// layer value.
        /// </summary>
        public const int EverythingLayer = int.MaxValue;

        /// <summary>
        /// Pixel distance below which a middle-click or a world right-click counts as a click
        /// rather than a drag.
        /// </summary>
        private const float MouseMovementThreshold = 5f;
        /// <summary>
        /// Margin in canvas units: GetAvailableScreenHeight subtracts it after dividing the screen
        /// height by Scale.
        /// </summary>
        private const int VerticalSafeArea = 170;

        private readonly UIManagerBehaviour _behaviour;
        private readonly Canvas _canvas;
        private readonly CanvasScaler _canvasScaler;
        /// <summary>
        /// Windows from CreateWindow whose fit has not run yet; an entry is consumed on first show
        /// and dropped on detach.
        /// </summary>
        private readonly Dictionary<Window, FitWindowStrategy> _fitWindowPending = new Dictionary<Window, FitWindowStrategy>();
        /// <summary>
        /// Attach order, not draw order; draw order is the sibling order under Root.
        /// </summary>
        private readonly List<Frame> _frames = new List<Frame>();
        /// <summary>
        /// Reused snapshot of _frames, so frames can attach or detach during their own update
        /// without changing the list being iterated.
        /// </summary>
        private readonly List<Frame> _temp = new List<Frame>();
        /// <summary>
        /// Reused buffer for GetComponentsInChildren so focusing on click does not allocate a new
        /// list.
        /// </summary>
        private readonly List<Canvas> _temp2 = new List<Canvas>();

        /// <summary>
        /// Where the middle button was last pressed; a release near it counts as a click and closes
        /// the window.
        /// </summary>
        private Vector3? _mmbDownPosition;
        private Vector2Int _screenSize;
        /// <summary>
        /// Set once cursor focus has run in a frame so OnWindowShow and LateUpdate do not both run
        /// it; LateUpdate clears it.
        /// </summary>
        private bool _skipFocusWindowUnderCursor;
        private bool _worldRightMouseDown;
        private Vector3 _worldRightMousePosition;
        /// <summary>
        /// Summed absolute per-axis movement since the world right press, compared with
        /// MouseMovementThreshold on release.
        /// </summary>
        private Vector3 _worldRightMousePositionDelta;

        private UIManager()
        {
            _behaviour = UnityEngine.Object.Instantiate(R.Views.UIManager);
            // Back-reference lets the behaviour forward its Unity Update and LateUpdate calls
            // here.
            _behaviour.UIManager = this;
            _canvas = _behaviour.GetComponent<Canvas>();
            _canvasScaler = _behaviour.GetComponent<CanvasScaler>();
            // Seeded with the current size so the first LateUpdate does not report a resize.
            _screenSize = new Vector2Int(Screen.width, Screen.height);

            Manager<Settings>.Current.UIScale.Subscribe(value => Scale = value, invokeImmediately: true);
            // Scale changes also raise ScreenSizeChanged, because the screen size measured in
            // canvas units depends on the scale.
            Manager<Settings>.Current.UIScale.Subscribe(value => ScreenSizeChanged.Invoke());
            Manager<Settings>.Current.PixelPerfect.Subscribe(value => _canvas.pixelPerfect = value,
                invokeImmediately: true);
            // Both real resizes and scale changes reach each attached frame through this listener.
            ScreenSizeChanged.AddListener(OnScreenSizeChanged);
        }

        public static UIManager Current { get; private set; }

        public event Action<Frame> FrameAttached;
        public event Action<ITool> ToolCancelled;
        public event Action<ITool> ToolChanged;
        public event Action<ITool> ToolChanging;
        public event Action<ITool> ToolCompleted;
        public event Action UnprocessedEscapeKeyDown;

        public bool Interactable { get; set; } = true;
        public int LayerMask { get; set; } = EverythingLayer;

        public UnityEvent ScreenSizeChanged { get; } = new UnityEvent();
        public Window Focused { get; private set; }

        [Obsolete("Use UnprocessedEscapeKeyDown instead.", true)]
        public Action OnUnprocessedEscapeKeyDown { get; set; }

        public Transform Root => _behaviour.transform;

        /// <summary>
        /// Canvas scaler factor; dividing screen pixels by it gives canvas units. It is only set
        /// from the UIScale setting.
        /// </summary>
        public float Scale
        {
            get => _canvasScaler.scaleFactor;
            private set => _canvasScaler.scaleFactor = value;
        }

        public ITool Tool { get; private set; }

        [Obsolete("Use GameUI.Visibility instead.")]
        public bool Visible
        {
            // True only when the mask equals EverythingLayer exactly, so any partial mask reads as
            // not visible.
            get => LayerMask == EverythingLayer;
            set => LayerMask = value ? EverythingLayer : 0;
        }

        public bool WorldRightMouseClick { get; private set; }

        /// <summary>
        /// OnInitialize runs after Current is assigned, so code it triggers can already reach
        /// Current.
        /// </summary>
        public static void Initialize()
        {
            Current = new UIManager();
            Current.OnInitialize();
        }

        public Vector3 CanvasToScreenPoint(Vector3 canvasPosition)
        {
            return _canvas.worldCamera.WorldToScreenPoint(canvasPosition);
        }

        /// <summary>
        /// True when every bit of layer is set in LayerMask: with mask 0b0110, layer 0b0100 passes
        /// and 0b0101 fails; layer 0 always passes.
        /// </summary>
        public bool CheckLayerMask(int layer)
        {
            return (LayerMask & layer) == layer;
        }

        public T CreateFrame<T>() where T : Frame
        {
            var frame = SpawnFrame<T>();
            // This overload stretches the frame over the whole root.
            LayoutHelper.Stretch(frame.RectTransform);
            InitializeFrame(frame);
            return frame;
        }

        public T CreateFrame<T>(Vector2 screenPosition) where T : Frame
        {
            // A pivot of (0, 1) puts the frame's top-left corner at the point.
            return CreateFrame<T>(screenPosition, Vector2.up);
        }

        public T CreateFrame<T>(Vector2 screenPosition, Vector2 pivot) where T : Frame
        {
            var frame = SpawnFrame<T>();
            // The bottom-left anchor matches the bottom-left origin of screen pixels, so dividing
            // by Scale gives the offset: (200, 100) at Scale 2 becomes (100, 50).
            Anchor(frame, Anchoring.BottomLeft);
            frame.RectTransform.anchoredPosition = screenPosition / Scale;
            frame.RectTransform.pivot = pivot;
            InitializeFrame(frame);
            return frame;
        }

        public T CreateFrame<T>(Anchoring anchoring) where T : Frame
        {
            return CreateFrame<T>(anchoring, Vector2.zero);
        }

        public T CreateFrame<T>(Anchoring anchoring, Vector2 offset) where T : Frame
        {
            var frame = SpawnFrame<T>();
            Anchor(frame, anchoring);
            // The offset points inward from the anchored edge; GetAnchoredPosition flips its signs
            // to match.
            frame.RectTransform.anchoredPosition = GetAnchoredPosition(anchoring, offset);
            InitializeFrame(frame);
            return frame;
        }

        public T CreateWindow<T>(FitWindowStrategy fitStrategy = FitWindowStrategy.Tile) where T : Window
        {
            // Starts at top-left; the real position is picked in FitWindowOnShow when the window
            // is first shown.
            var window = CreateFrame<T>(Anchoring.TopLeft);
            _fitWindowPending[window] = fitStrategy;
            return window;
        }

        public Window FindTopmostWindow()
        {
            // The last sibling is drawn on top, so the scan runs downward and returns the first
            // visible, non-closing window, or null.
            for (var i = _behaviour.transform.childCount - 1; i >= 0; i--)
            {
                var window = _behaviour.transform.GetChild(i).GetComponent<Window>();
                if (window != null && window.IsVisible && !window.IsClosing)
                {
                    return window;
                }
            }

            return null;
        }

        public T FindWindow<T>() where T : Window
        {
            // Searches in attach order, not draw order; returns null when no frame matches.
            return _frames.OfType<T>().FirstOrDefault();
        }

        public T FindWindow<T>(Func<T, bool> predicate) where T : Window
        {
            return _frames.OfType<T>().FirstOrDefault(predicate);
        }

        public float FitHeightToScreen(float preferredHeight, float maxHeight, int safeArea = VerticalSafeArea)
        {
            // Takes the smallest of the three: preferred 800, max 600 and available 910 give 600.
            return Mathf.Min(preferredHeight, GetAvailableScreenHeight(safeArea), maxHeight);
        }

        public float FitWidthToScreen(float preferredWidth, float maxWidth, int safeArea)
        {
            return Mathf.Min(preferredWidth, GetAvailableScreenWidth(safeArea), maxWidth);
        }

        public void FitWindow(Window window, FitWindowStrategy fitStrategy)
        {
            Anchor(window, Anchoring.TopLeft);
            // The returned offset is measured from the top-left, so GetAnchoredPosition negates
            // its y.
            var position = FitWindowHelper.Fit(window, _frames, fitStrategy);
            window.RectTransform.anchoredPosition = GetAnchoredPosition(Anchoring.TopLeft, position);
        }

        public void Focus(Window window)
        {
            // Refocusing the same window does nothing. Blur is sent only if the old window is
            // still visible. Null clears focus without raising anything.
            if (window == Focused)
            {
                return;
            }

            if (Focused != null && Focused.IsVisible)
            {
                Focused.OnBlur();
            }

            if (window != null)
            {
                BringFrameToFront(window);
            }

            Focused = window;
            window?.OnFocus();
        }

        public int GetAvailableScreenHeight(int safeArea = VerticalSafeArea)
        {
            // Equals Screen.height / Scale minus safeArea, floored: 1080 px at Scale 1.5 with 170
            // gives (1080 - 255) / 1.5 = 550.
            return Mathf.FloorToInt((Screen.height - safeArea * Scale) / Scale);
        }

        public int GetAvailableScreenWidth(int safeArea)
        {
            return Mathf.FloorToInt((Screen.width - safeArea * Scale) / Scale);
        }

        public bool RectTransformContainsScreenPoint(RectTransform rectTransform, Vector2 screenPoint)
        {
            return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, screenPoint, _canvas.worldCamera);
        }

        public Vector3 RectTransformCornerToScreenPoint(RectTransform rectTransform, RectTransformCorner corner)
        {
            // The enum value is used as an index into the corner array; index 0 is treated as
            // bottom-left and 2 as top-right below.
            return CanvasToScreenPoint(rectTransform.GetWorldCorners()[(int)corner]);
        }

        public Rect RectTransformToScreenRect(RectTransform rectTransform)
        {
            var corners = rectTransform.GetWorldCorners();
            var bl = CanvasToScreenPoint(corners[0]);
            var tr = CanvasToScreenPoint(corners[2]);
            // The size is top-right minus bottom-left, so the rect starts at the bottom-left
            // corner.
            return new Rect(bl, tr - bl);
        }

        public Vector2 ScreenPointToLocalPointInRectangle(RectTransform viewRectTransform, Vector2 mousePosition)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRectTransform, mousePosition,
                _canvas.worldCamera, out var pos);
            return pos;
        }

        public Vector3 ScreenToCanvasPoint(Vector3 screenPoint)
        {
            return _canvas.worldCamera.ScreenToWorldPoint(screenPoint);
        }

        [Obsolete("Use CursorManager instead.")]
        public void SetCursor(CursorInfo cursor)
        {
            Manager<CursorManager>.Current.SetCursor(cursor);
        }

        /// <summary>
        /// Returns false if value is already the tool or the old tool refuses a soft deactivation;
        /// a refused hard deactivation throws. ToolChanging fires after Tool is assigned but before
        /// Activate, and ToolChanged fires after it.
        /// </summary>
        public bool SetTool(ITool value = null, bool soft = false)
        {
            if (Tool == value)
            {
                return false;
            }

            if (Tool != null && !Tool.Deactivate(soft))
            {
                if (soft)
                {
                    return false;
                }

                throw new InvalidOperationException("Tool ignored order to hard deactivation.");
            }

            Tool = value;
            ToolChanging?.Invoke(value);
            if (Tool != null)
            {
                Tool.Activate();
            }

            ToolChanged?.Invoke(value);
            return true;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Divided by Scale, including z, so the result is in canvas units;
            // WorldToViewportPoint is not scaled.
            return CameraController.Current.Camera.WorldToScreenPoint(position) / Scale;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            return CameraController.Current.Camera.WorldToViewportPoint(position);
        }

        internal static void Deinitialize()
        {
            Current = null;
        }

        internal void Attach(Frame frame)
        {
            // A frame already parented to the root is skipped, so it is never added to _frames
            // twice.
            if (frame.transform.parent != _behaviour.transform)
            {
                frame.transform.SetParent(_behaviour.transform, false);
                _frames.Add(frame);
                BringFrameToFront(frame);
                FrameAttached?.Invoke(frame);
            }
        }

        internal void Detach(Frame frame)
        {
            // Visibility is read before CloseControls and OnClose run and decides between an
            // animated and an immediate destroy.
            var activeSelf = frame.IsVisible;
            frame.CloseControls();
            frame.OnClose();
            _frames.Remove(frame);
            // Raised after removal, so FindWindow no longer returns the frame to handlers.
            frame.RaiseClosedEvent();
            if (activeSelf)
            {
                // The coroutine runs on the frame itself, so it ends when the frame is destroyed.
                frame.StartCoroutine(AnimateCloseAndDestroy(frame));
            }
            else
            {
                frame.DestroyGameObject(false);
            }

            if (frame is Window window)
            {
                if (Focused == frame)
                {
                    // Focus passes to the owner window, or else to the topmost visible window.
                    ReleaseFocus(window);
                }

                _fitWindowPending.Remove(window);
            }
        }

        internal void LateUpdate()
        {
            _temp.Clear();
            _temp.AddRange(_frames);
            foreach (var frame in _temp)
            {
                if (ShouldUpdateFrame(frame))
                {
                    frame.LateUpdateInternal();
                }
            }

            UpdateScreenSize();
            // Mouse presses are handled after the frames update, and the skip flag is reset
            // afterwards for the next frame.
            ProcessMouseDown();
            _skipFocusWindowUnderCursor = false;
        }

        internal void OnWindowShow(Window window)
        {
            // Handles the press before fitting. If this focuses a window, the skip flag stops
            // LateUpdate from focusing again in the same frame.
            ProcessMouseDown();
            FitWindowOnShow(window);
        }

        internal void Update()
        {
            // Computed first so UpdateTool later in this call sees this frame's click.
            WorldRightMouseClick = GetWorldRightMouseClick();

            if (LazyManager<InputManager>.Current.GetKeyDown(Manager<Settings>.Current.CloseAllWindowsKey))
            {
                // A copy, because TryClose may detach frames from _frames; pinned windows stay
                // open.
                foreach (var frame in _frames.ToArray())
                {
                    if (frame is Window window && !window.Pinned)
                    {
                        window.TryClose();
                    }
                }
            }

            _temp.Clear();
            _temp.AddRange(_frames);
            foreach (var frame in _temp)
            {
                if (ShouldUpdateFrame(frame))
                {
                    frame.UpdateInternal();
                }
            }

            var escapeDown = LazyManager<InputManager>.Current.GetKeyDown(new Hotkey(KeyCode.Escape));
            // With a tool active, Escape is left to UpdateTool. Otherwise it closes the focused
            // unpinned window, or raises UnprocessedEscapeKeyDown when nothing is focused.
            if (escapeDown && Tool == null)
            {
                if (Focused != null)
                {
                    if (!Focused.Pinned)
                    {
                        Focused.TryClose();
                    }
                }
                else
                {
                    UnprocessedEscapeKeyDown?.Invoke();
                }
            }

            UpdateTool(escapeDown);
        }

        private static void Anchor(Frame frame, Anchoring anchoring)
        {
            LayoutHelper.Anchor(frame.RectTransform, anchoring);
        }

        /// <summary>
        /// TopRight with offset (10, 20) gives (-10, -20); TopLeft gives (10, -20); BottomLeft
        /// stays unchanged.
        /// </summary>
        private static Vector2 GetAnchoredPosition(Anchoring anchoring, Vector2 offset)
        {
            if (anchoring == Anchoring.TopRight || anchoring == Anchoring.BottomRight)
            {
                offset.x = -offset.x;
            }

            if (anchoring == Anchoring.TopLeft || anchoring == Anchoring.TopCenter || anchoring == Anchoring.TopRight)
            {
                offset.y = -offset.y;
            }

            return offset;
        }

        private static bool ShouldUpdateFrame(Frame frame)
        {
            // Skips destroyed frames, hidden frames unless they update when hidden, and frames
            // that are closing.
            return !(frame == null || (!frame.IsVisible && !frame.ShouldUpdateWhenHidden)) && !frame.IsClosing;
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        private void ToggleScale()
        {
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        private void PickUIElementInEditor()
        {
        }

        private IEnumerator AnimateCloseAndDestroy(Frame frame)
        {
            yield return frame.AnimateHide();
            frame.DestroyGameObject(false);
        }

        /// <summary>
        /// Scans from the top sibling down for the first other frame whose priority is not higher
        /// and places this frame just above it, so higher-priority frames stay on top; with no
        /// match the index stays 0.
        /// </summary>
        private void BringFrameToFront(Frame frame)
        {
            var siblingIndex = 0;
            for (var i = _behaviour.transform.childCount - 1; i >= 0; i--)
            {
                var f = _behaviour.transform.GetChild(i).GetComponent<Frame>();
                if (f == frame || frame.Priority < f.Priority)
                {
                    continue;
                }

                // If the frame sits below i, removing it shifts i down by one, so i rather than i
                // + 1 lands just above: frame at 1, match at 3 gives index 3.
                siblingIndex = frame.transform.GetSiblingIndex() < i ? i : i + 1;
                break;
            }

            frame.transform.SetSiblingIndex(siblingIndex);
        }

        private IEnumerator FitWindowNextFrame(Window window, FitWindowStrategy fitStrategy)
        {
            // Yielding null defers the fit to the next frame.
            yield return null;
            FitWindow(window, fitStrategy);
        }

        private void FitWindowOnShow(Window window)
        {
            if (_fitWindowPending.TryGetValue(window, out var fitStrategy))
            {
                _behaviour.StartCoroutine(FitWindowNextFrame(window, fitStrategy));
                // Removed once the fit starts, so each window is fitted only on its first show.
                _fitWindowPending.Remove(window);
            }
        }

        private void FocusWindowUnderCursor()
        {
            // Scans root children from top to bottom, and each child's canvases from last to
            // first. It stops at the first frame containing the UI object under the pointer, even
            // if that frame is not a window.
            _skipFocusWindowUnderCursor = true;
            for (var i = _behaviour.transform.childCount - 1; i >= 0; i--)
            {
                _behaviour.transform.GetChild(i).GetComponentsInChildren(_temp2);
                for (var j = _temp2.Count - 1; j >= 0; j--)
                {
                    var frame = _temp2[j].GetComponent<Frame>();
                    if (frame == null || !InputHelper.GetUIGameObjectUnderPointer().transform
                            .IsChildOf(frame.transform))
                    {
                        continue;
                    }

                    if (frame is Window window)
                    {
                        // A middle release within MouseMovementThreshold of the press closes an
                        // unpinned window. Any other press, or a middle release on a pinned
                        // window, focuses it.
                        if (Input.GetMouseButtonUp(2) && !window.Pinned)
                        {
                            if (_mmbDownPosition.HasValue &&
                                Vector3.Distance(_mmbDownPosition.Value, Input.mousePosition) <
                                MouseMovementThreshold)
                            {
                                window.TryClose();
                            }
                        }
                        else
                        {
                            Focus(window);
                        }
                    }

                    return;
                }
            }
        }

        private bool GetWorldRightMouseClick()
        {
            // A press over UI is never tracked, so it cannot become a world click.
            if (InputHelper.RightMouseDown && !InputHelper.OverUI)
            {
                _worldRightMouseDown = true;
                _worldRightMousePosition = Input.mousePosition;
                _worldRightMousePositionDelta = Vector3.zero;
            }

            if (_worldRightMouseDown && InputHelper.RightMouse)
            {
                var lastPosition = _worldRightMousePosition;
                _worldRightMousePosition = Input.mousePosition;
                // Movement adds up per axis: two 3 px moves on x give a delta of 6, which is not a
                // click.
                _worldRightMousePositionDelta += (_worldRightMousePosition - lastPosition).Abs();
            }

            if (_worldRightMouseDown && InputHelper.RightMouseUp)
            {
                _worldRightMouseDown = false;
                if (_worldRightMousePositionDelta.magnitude < MouseMovementThreshold && !InputHelper.OverUI)
                {
                    return true;
                }
            }

            return false;
        }

        private void InitializeFrame<T>(T frame) where T : Frame
        {
            // Every created frame starts inactive.
            frame.SetActive(false);
            frame.InitializeFrame();
        }

        private void OnInitialize()
        {
            Manager<CursorManager>.Initialize();
        }

        private void OnScreenSizeChanged()
        {
            foreach (var frame in _frames)
            {
                frame.OnScreenSizeChanged();
            }
        }

        private void ProcessMouseDown()
        {
            // Recorded even when not interactable, so the later release can still be measured.
            if (Input.GetMouseButtonDown(2))
            {
                _mmbDownPosition = Input.mousePosition;
            }

            if (_skipFocusWindowUnderCursor || !Interactable)
            {
                return;
            }

            // Middle release is included so middle-click close reaches FocusWindowUnderCursor.
            if ((Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) ||
                 Input.GetMouseButtonDown(2) || Input.GetMouseButtonUp(2)) && InputHelper.OverUI)
            {
                FocusWindowUnderCursor();
            }
        }

        private void ReleaseFocus(Window window)
        {
            if (window.Owner != null)
            {
                Focus(window.Owner);
            }
            else
            {
                Focus(FindTopmostWindow());
            }
        }

        private T SpawnFrame<T>() where T : Frame
        {
            var gameObject = new GameObject(typeof(T).Name);
            var frame = gameObject.AddComponent<T>();
            frame.OnSpawn(this);
            return frame;
        }

        private void UpdateScreenSize()
        {
            var screenSize = new Vector2Int(Screen.width, Screen.height);
            if (_screenSize != screenSize)
            {
                _screenSize = screenSize;
                // Fires at most once per LateUpdate, after the frames' late updates.
                ScreenSizeChanged.Invoke();
            }
        }

        private void UpdateTool(bool escapeDown)
        {
            if (Tool == null)
            {
                return;
            }

            // Cancelling uses a soft switch. If the tool refuses, it stays active and OnUpdate is
            // not called this frame.
            if (escapeDown ||
                (WorldRightMouseClick && Manager<Settings>.Current.RightMouseButtonClickToCancel))
            {
                var tool = Tool;
                if (SetTool(null, soft: true))
                {
                    ToolCancelled?.Invoke(tool);
                    return;
                }
            }
            else if (Tool.OnUpdate())
            {
                var tool = Tool;
                if (SetTool(null))
                {
                    ToolCompleted?.Invoke(tool);
                }
            }
        }
    }
}
