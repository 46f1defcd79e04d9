using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Status header of a working building (device, mine, lab): a title, an on/off switch, a
    /// progress bar with its state text, and a status line. Subclasses feed it from their building
    /// and say how the switch reads and writes it. As a list entry the whole header is one
    /// button.
    /// </summary>
    public abstract class DeviceWindowOverviewTabHeaderBase : MonoBehaviour
    {
        public enum Appearance
        {
            Default,
            ListItem
        }

        private Button _button;
        private ProgressBar _progressBar;
        private Text _progressText;
        private Text _statusText;
        private Button _titleButton;
        private Text _titleText;
        private Transform _toggle;

        /// <summary>
        /// Makes a header on the shared prefab; the caller initializes it.
        /// </summary>
        protected static T CreateInternal<T>(Transform parent) where T : DeviceWindowOverviewTabHeaderBase
        {
            var root = Instantiate(R.Game.UI.DeviceWindowOverviewTabHeader, parent);
            return root.gameObject.AddComponent<T>();
        }

        protected abstract bool GetIsEnabled();

        protected void InitializeInternal(Building building, Appearance appearance)
        {
            _titleText = transform.Find<Text>("Title/Text");
            _titleButton = transform.Find<Button>("Title");
            _titleButton.interactable = false;
            _progressBar = transform.Find<ProgressBar>("Progress/Bar");
            _progressText = transform.Find<Text>("Progress/Text");
            _statusText = transform.Find<Text>("Status");

            _toggle = transform.Find("Toggle");
            ToggleSwitch.For(_toggle.GetComponent<ToggleSwitchGraphic>(), GetIsEnabled, OnToggle);

            _button = GetComponent<Button>();
            if (_button != null)
            {
                // Only list entries click as a whole.
                _button.enabled = appearance == Appearance.ListItem;
            }
        }

        protected abstract void OnToggle(bool enabled);

        protected void SetClickHandler(Action action)
        {
            if (_button == null)
            {
                _button = gameObject.AddComponent<Button>();
            }
            _button.enabled = true;
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(() => action());
            ButtonHelper.Setup(_button);
        }

        protected void SetProgress(float progress)
        {
            _progressBar.Progress = Mathf.Clamp01(progress);
        }

        /// <summary>
        /// None hides the bar; Idle greys it; InProgress fills it in the progress colour.
        /// </summary>
        protected void SetProgressAppearance(ProgressAppearance appearance)
        {
            _progressBar.gameObject.SetActive(appearance != ProgressAppearance.None);
            _progressBar.FillColor = appearance == ProgressAppearance.InProgress
                ? UIColors.Solid.ProgressBackground.Color
                : UIColors.Solid.DisabledProgressBackground.Color;
        }

        /// <summary>
        /// A null text hides the line.
        /// </summary>
        protected void SetProgressText(string text)
        {
            _progressText.gameObject.SetActive(text != null);
            _progressText.text = text;
        }

        /// <summary>
        /// A null text hides the line; a null colour leaves the text's colour as it is.
        /// </summary>
        protected void SetStatus(string text, Color? color)
        {
            _statusText.gameObject.SetActive(text != null);
            _statusText.text = text;
            if (color.HasValue)
            {
                _statusText.color = color.Value;
            }
        }

        protected void SetTitle(string title)
        {
            _titleText.text = title;
        }

        protected void SetTitleClickHandler(Action action)
        {
            _titleButton.onClick.RemoveAllListeners();
            _titleButton.onClick.AddListener(() => action());
            ButtonHelper.Setup(_titleButton);
        }

        protected void SetTitleInteractable(bool interactable)
        {
            _titleButton.interactable = interactable;
        }

        protected void SetToggleVisibility(bool visible)
        {
            _toggle.gameObject.SetActive(visible);
        }
    }
}
