/*
 * A toolbar frame with left, center and right layout groups, into which callers add buttons,
 * toggles and toggle groups. InitializeFrame moves the children of a prefab into this frame and
 * keeps the template controls found by name. Each Add method clones a template, activates the
 * clone, wires the callback and sets its icon and text. Toggles added to a group get rounded
 * corners based on their position, and every panel's color follows the lighting mode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.AssetEditing
{
    public class EditorControlsPanel : Frame
    {
        private Button _buttonTemplate;
        private ToggleGroup _toggleGroup;
        private Toggle _toggleTemplate;
        public LayoutGroup CenterGroup { get; private set; }
        public LayoutGroup LeftGroup { get; private set; }
        public LayoutGroup RightGroup { get; private set; }

        public Button AddButton(Alignment alignment, string icon, string text, Action action)
        {
            // The alignment picks the parent group. GetLayoutGroup throws for values that are not
            // Left, Center or Right.
            var button = Instantiate(_buttonTemplate, GetLayoutGroup(alignment).transform);
            button.gameObject.SetActive(true);
            if (action != null)
            {
                // A button added with a null action is shown but disabled.
                button.onClick.AddListener(action.Invoke);
            }
            else
            {
                button.interactable = false;
            }

            var control = button.GetComponent<TextWithIconContainer>();
            // A null icon leaves the control without an icon.
            control.Icon = icon != null ? FontIcon.Ketizoloto(icon) : null;
            control.Text = text;
            return button;
        }

        public Toggle AddToggle(ToggleGroup toggleGroup, string icon, string text, Action<bool> action)
        {
            // Adds a toggle that does not close its group. Call AddToggleAndFinalize for the last
            // one.
            return AddToggleToGroupInternal(toggleGroup, icon, text, action, false);
        }

        public Toggle AddToggle(Alignment alignment, string icon, string text, Action<bool> action)
        {
            var parent = GetLayoutGroup(alignment).transform;
            // Standalone toggles are left with the template's own corner setting.
            return AddToggleInternal(_toggleTemplate, parent, icon, text, action);
        }

        public Toggle AddToggleAndFinalize(ToggleGroup toggleGroup, string icon, string text, Action<bool> action)
        {
            return AddToggleToGroupInternal(toggleGroup, icon, text, action, true);
        }

        public ToggleGroup AddToggleGroup(Alignment alignment)
        {
            var toggleGroup = Instantiate(_toggleGroup, GetLayoutGroup(alignment).transform);
            toggleGroup.gameObject.SetActive(true);
            return toggleGroup;
        }

        protected internal override void InitializeFrame()
        {
            var componentsHolder =
                Instantiate(R.AssetEditing.EditorControlsPanel).GetComponent<RectTransform>();
            // Moves children one at a time while any remain, since each move takes the current
            // first child out of the holder.
            while (componentsHolder.childCount > 0)
            {
                componentsHolder.GetChild(0).SetParent(transform, false);
            }

            // Only the emptied holder is destroyed; its former children now belong to this frame.
            Destroy(componentsHolder.gameObject);
            // These templates, and the three layout groups below, are located by child name in the
            // moved prefab content.
            _buttonTemplate = transform.Find("Button").GetComponent<Button>();
            _toggleTemplate = transform.Find("Toggle").GetComponent<Toggle>();
            _toggleGroup = transform.Find("ToggleGroup").GetComponent<ToggleGroup>();
            LeftGroup = transform.Find("LeftButtons").GetComponent<LayoutGroup>();
            CenterGroup = transform.Find("CenterButtons").GetComponent<LayoutGroup>();
            RightGroup = transform.Find("RightButtons").GetComponent<LayoutGroup>();
            // Day and Unlit both switch to the dark panel color. Any other mode leaves the panels
            // unchanged.
            LegacyLightingManager.Current.OnLightingModeChanged += mode =>
            {
                switch (mode)
                {
                    case LegacyLightingMode.Day:
                    case LegacyLightingMode.Unlit:
                        SwitchToDayMode();
                        break;
                    case LegacyLightingMode.Night:
                        SwitchToNightMode();
                        break;
                }
            };
        }

        private static Toggle AddToggleInternal(Toggle template, Transform parent, string icon, string text, Action<bool> action)
        {
            var toggle = Instantiate(template, parent);
            toggle.gameObject.SetActive(true);

            // Unlike AddButton, this expects a non-null action.
            toggle.onValueChanged.AddListener(action.Invoke);

            var control = toggle.GetComponent<TextWithIconContainer>();
            control.Icon = icon != null ? FontIcon.Ketizoloto(icon) : null;
            control.Text = text;

            return toggle;
        }

        private Toggle AddToggleToGroupInternal(ToggleGroup toggleGroup, string icon, string text, Action<bool> action,
            bool finalizeGroup)
        {
            // Corners depend on how many toggles the group already has. The first toggle gets
            // TopLeft, or All if it is also the last; a later finalizing toggle gets BottomRight;
            // toggles in between get None. For example, Add, Add, AddAndFinalize gives TopLeft,
            // None, BottomRight.
            var corners = toggleGroup.transform.childCount == 0
                ? finalizeGroup ? PanelCorners.All : PanelCorners.TopLeft
                : finalizeGroup
                    ? PanelCorners.BottomRight
                    : PanelCorners.None;

            var toggle = AddToggleInternal(_toggleTemplate, toggleGroup.transform, icon, text, action);
            toggle.GetComponent<Panel>().EnabledCorners = corners;

            return toggle;
        }

        private LayoutGroup GetLayoutGroup(Alignment alignment)
        {
            switch (alignment)
            {
                case Alignment.Left:
                    return LeftGroup;
                case Alignment.Center:
                    return CenterGroup;
                case Alignment.Right:
                    return RightGroup;
                default:
                    throw new ArgumentException();
            }
        }

        private void SwitchToDayMode()
        {
            // Recolors every Panel under this frame, including controls added since
            // initialization.
            foreach (var panel in GetComponentsInChildren<Panel>())
            {
                panel.color = Color.black;
            }
        }

        private void SwitchToNightMode()
        {
            foreach (var panel in GetComponentsInChildren<Panel>())
            {
                panel.color = Color.white;
            }
        }

        public enum Alignment
        {
            Left,
            Center,
            Right
        }
    }
}
