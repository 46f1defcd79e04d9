/*
 * Builds a modal dialog frame: a white rounded content panel stacked above a row of coloured
 * buttons, with a faint shadow and a screen overlay behind it. InitializeFrame creates the layout
 * and assigns ContentContainer, ButtonsContainer and the content LayoutElement, so it must run
 * before AddButton or MinWidth are used. Each AddButton call styles a DialogButton, wires its
 * click to the caller's action and optionally Close, and marks the corners dirty. The next
 * OnUpdate reshapes the rounded corners so the panel and buttons read as one shape, and Enter
 * clicks the first button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls;
using Rect = UnityEngine.Rect;

namespace QuateRel.UI.Windows
{
    public abstract class DialogBase : Window
    {
        #region Fields

        private CanvasGroup _canvasGroup;
        private LayoutElement _contentLayoutGroup;
        /// <summary>
        /// Set by every AddButton call and cleared by SetupCorners once a non-empty button row has
        /// been shaped, so corner work happens at most once per frame however many buttons are
        /// added.
        /// </summary>
        private bool _cornersDirty;
        private Image _shadow;

        public static Color DefaultButtonColor { get; } = ColorHelper.FromHexString("707070");
        public static Color DefaultNegativeButtonColor { get; } = ColorHelper.FromHexString("bc3939");
        public static Color DefaultPositiveButtonColor { get; } = ColorHelper.FromHexString("83cf18");

        #endregion

        #region Properties

        public Color ButtonColor { get; set; } = DefaultButtonColor;
        public Color NegativeButtonColor { get; set; } = DefaultNegativeButtonColor;
        public Color PositiveButtonColor { get; set; } = DefaultPositiveButtonColor;

        public HorizontalOrVerticalLayoutGroup ContentContainer { get; private set; }

        public float MinWidth
        {
            // Backed by the LayoutElement on the content container, which is null until
            // SetupContentContainer has run.
            get => _contentLayoutGroup.minWidth;
            set => _contentLayoutGroup.minWidth = value;
        }

        protected Transform ButtonsContainer { get; set; }

        protected override CanvasGroup CanvasGroup => _canvasGroup;

        /// <summary>
        /// Passed to Overlay.ShowFor in Prepare; subclasses return false to keep the dialog open
        /// when the overlay is clicked.
        /// </summary>
        protected virtual bool CloseOnOverlayClick => true;

        protected override Transform Root => transform;

        protected override Image Shadow => _shadow;

        #endregion

        #region Methods

        /// <summary>
        /// The current ButtonColor is read at call time. Changing it later does not recolour
        /// existing buttons.
        /// </summary>
        /// <summary>
        /// A button that only closes the dialog, such as Cancel.
        /// </summary>
        public DialogButton AddButton(string text)
        {
            return AddButton(text, null);
        }

        public DialogButton AddButton(string text, Action action, bool closeOnClick = true)
        {
            return AddButton(text, ButtonColor, action, closeOnClick);
        }

        /// <summary>
        /// All other AddButton overloads end here, so styling, layout and the click wiring below
        /// apply to every dialog button.
        /// </summary>
        public DialogButton AddButton(string text, Color color, Action action, bool closeOnClick = true)
        {
            var o = LayoutHelper.AddUIChild(ButtonsContainer, text);

            var panel = o.AddComponent<Panel>();
            panel.color = color;
            panel.CornersType = PanelCornerType.Round5;

            var button = o.AddComponent<DialogButton>();
            button.targetGraphic = panel;
            // Navigation is a struct, so it is copied, changed and assigned back; Mode.None stops
            // keyboard or gamepad navigation from moving selection onto the button.
            var navigation = button.navigation;
            navigation.mode = Navigation.Mode.None;
            button.navigation = navigation;

            // ColorBlock is also a struct and must be reassigned for the hover and disabled tints
            // to take effect.
            var colors = button.colors;
            colors.highlightedColor = ColorHelper.FromHexString("dddddd");
            colors.disabledColor = ColorHelper.FromHexString("c8c8c8");
            button.colors = colors;

            // The action runs before Close; with closeOnClick false the action itself must close
            // the dialog, as InputDialog's OK handler does.
            button.onClick.AddListener(() =>
            {
                action?.Invoke();
                if (closeOnClick)
                    Close();
            });

            o.AddComponent<ClickableDecorator>();

            // Buttons are at least 100 by 37, and since the row force-expands width they share any
            // extra width of the dialog.
            var layout = o.AddComponent<LayoutElement>();
            layout.minWidth = 100;
            layout.minHeight = 37;

            // The label is stretched over the whole button and ignores raycasts, so clicks land on
            // the Panel that serves as the button's target graphic.
            var text2 = LayoutHelper.AddUIChild(button.transform, "Text").AddComponent<Text>();
            text2.text = text;
            text2.color = Color.white;
            text2.font = R.Fonts.OpenSans.OpenSansSemiBold;
            text2.fontSize = 13;
            text2.alignment = TextAnchor.MiddleCenter;
            text2.raycastTarget = false;
            LayoutHelper.Stretch(text2.transform);

            // Corners are reshaped later in OnUpdate rather than here, because each new button
            // changes which neighbour is first or last.
            _cornersDirty = true;
            return button;
        }

        public DialogButton AddNegativeButton(string text, Action action, bool closeOnClick = true)
        {
            return AddButton(text, NegativeButtonColor, action, closeOnClick);
        }

        public DialogButton AddPositiveButton(string text, Action action, bool closeOnClick = true)
        {
            return AddButton(text, PositiveButtonColor, action, closeOnClick);
        }

        #endregion

        #region Overriden methods

        protected internal override void InitializeFrame()
        {
            Priority = 1001;
            Draggable = false;
            Margin.left = Margin.top = Margin.bottom = Margin.right = 10;

            _canvasGroup = GetComponent<CanvasGroup>();
            // The frame starts fully transparent.
            _canvasGroup.alpha = 0f;
            Canvas.pixelPerfect = Canvas.overridePixelPerfect = true;

            // Width shrinks to the children's minimum sizes, such as the content MinWidth or the
            // sum of button minimums, while height follows the preferred height of content and
            // buttons.
            var sizeFitter = gameObject.AddComponent<ContentSizeFitter>();
            sizeFitter.horizontalFit = ContentSizeFitter.FitMode.MinSize;
            sizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

            _shadow = gameObject.AddComponent<Image>();
            _shadow.sprite = R.Textures.UI.PanelRounded5Shadow;
            _shadow.color = Color.black.WithAlpha(0.08f);
            _shadow.type = Image.Type.Sliced;
            _shadow.raycastTarget = false;

            var vLayoutGroup = gameObject.AddComponent<VerticalLayoutGroup>();
            // RectOffset takes left, right, top, bottom: 8 on each side, 7 above and 10 below.
            vLayoutGroup.padding = new RectOffset(8, 8, 7, 10);

            // Content is added first so the vertical layout places it above the buttons row.
            SetupContentContainer(vLayoutGroup);
            SetupButtonsContainer(vLayoutGroup);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (_cornersDirty) SetupCorners();
            // Enter activates the first button added. onClick is invoked directly, not through a
            // pointer event, so the button's interactable state is checked here.
            if (ButtonsContainer.childCount > 0 && InputHelper.EnterDown
                && ButtonsContainer.GetChild(0).GetComponent<Button>().IsInteractable())
                ButtonsContainer.GetChild(0).GetComponent<Button>().onClick.Invoke();
        }

        protected override void Prepare()
        {
            Overlay.ShowFor(this, CloseOnOverlayClick);
        }

        protected override Vector2 ClampPositionToScreen(Rect rect, Vector2 screenSize)
        {
            // Keeps the whole rect on screen; for a 1920 wide screen and a 350 wide rect, x of
            // 1700 becomes 1570 and x of -20 becomes 0.
            var position = rect.position;
            return new Vector2(
                Mathf.Clamp(position.x, 0f, screenSize.x - rect.width),
                Mathf.Clamp(position.y, 0f, screenSize.y - rect.height));
        }

        #endregion

        #region Utility methods

        private void SetupButtonsContainer(VerticalLayoutGroup rootLayoutGroup)
        {
            ButtonsContainer = LayoutHelper.AddUIChild(rootLayoutGroup.transform, "Buttons").transform;

            // No padding and zero spacing, so adjacent buttons touch and their squared inner
            // corners meet edge to edge.
            var layoutGroup = LayoutHelper.MakeLayoutGroup(
                ButtonsContainer, LayoutHelper.Orientation.Horizontal, new RectOffset(), 0f);

            layoutGroup.childForceExpandWidth = true;
        }

        private void SetupContentContainer(VerticalLayoutGroup rootLayoutGroup)
        {
            var o = LayoutHelper.AddUIChild(rootLayoutGroup.transform, "Content");

            var panel = o.AddComponent<Panel>();
            panel.color = Color.white;
            panel.CornersType = PanelCornerType.Round5;
            // With no buttons yet the content panel is rounded on all four corners.
            panel.EnabledCorners = PanelCorners.All;

            ContentContainer = LayoutHelper.MakeLayoutGroup(
                o.transform, LayoutHelper.Orientation.Vertical, new RectOffset(24, 24, 24, 24), 18f);
            _contentLayoutGroup = ContentContainer.gameObject.AddComponent<LayoutElement>();
            // 284 is the default minimum; subclasses such as InputDialog raise it after base
            // initialisation.
            MinWidth = 284;
        }

        /// <summary>
        /// Expects every child of ButtonsContainer to carry a Panel, which AddButton guarantees.
        /// </summary>
        private void SetupCorners()
        {
            var dialogPanel = ContentContainer.GetComponent<Panel>();

            var count = ButtonsContainer.childCount;
            if (count == 0)
            {
                dialogPanel.EnabledCorners = PanelCorners.All;
                return;
            }

            // With buttons present only the content's top corners stay rounded and the buttons
            // supply the bottom ones: one button gets both bottom corners, while with three the
            // first gets BottomLeft, the middle none and the last BottomRight.
            dialogPanel.EnabledCorners = PanelCorners.Top;
            for (var i = 0; i < count; i++)
            {
                var panel = ButtonsContainer.GetChild(i).GetComponent<Panel>();
                panel.EnabledCorners = count == 1
                    ? PanelCorners.Bottom
                    : i == 0
                        ? PanelCorners.BottomLeft
                        : i == count - 1
                            ? PanelCorners.BottomRight
                            : PanelCorners.None;
            }

            _cornersDirty = false;
        }

        #endregion
    }
}
