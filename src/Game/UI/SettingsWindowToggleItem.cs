/*
 * A settings row with an on/off switch bound to a getter and a setter, plus an optional hint text
 * that can show a tooltip, run a click action, or both. Initialize may run only once, and it
 * creates the hint tooltip. Hint must therefore be set after Initialize, because its setter
 * updates that tooltip. HintAction may be set at any time. Search text is the name plus the
 * visible description.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;
namespace QuateRel.Game.UI
{
    public class SettingsWindowToggleItem : MonoBehaviour, ISettingsWindowFilterableItem
    {
        public Text DescriptionText;
        public Text HintText;
        public Button HintTextButton;
        public Text NameText;
        public ToggleSwitchGraphic Switch;
        public Button ToggleSwitchButton;
        private string _hint;
        private Action _hintAction;
        private bool _initialized;
        private TooltipTarget _tooltip;

        /// <summary>
        /// Setting a hint enables the tooltip only when the hint is non-null, and shows the hint
        /// text if a hint or an action exists.
        /// </summary>
        public string Hint
        {
            get => _hint;
            set
            {
                _hint = value;
                InvalidateHintTextEnabledState();
                InvlidateHintTextVisibility();
            }
        }

        /// <summary>
        /// Removes any earlier handler before adding the new one. The button can be clicked only
        /// while an action is set.
        /// </summary>
        public Action HintAction
        {
            get => _hintAction;
            set
            {
                _hintAction = value;
                InvlidateHintTextVisibility();

                HintTextButton.onClick.RemoveAllListeners();
                if (value != null)
                {
                    HintTextButton.onClick.AddListener(() => value());
                }
                HintTextButton.interactable = value != null;
            }
        }

        #region Implementation of ISettingsWindowFilterableItem

        /// <summary>
        /// Unlike the other rows, this only changes the switch button and does not dim any text.
        /// </summary>
        public bool Interactable
        {
            get => ToggleSwitchButton.interactable;
            set => ToggleSwitchButton.interactable = value;
        }

        public string GetFilterString()
        {
            string str = NameText.text;
            if (DescriptionText.gameObject.activeSelf)
            {
                str += DescriptionText.text;
            }
            return str;
        }

        #endregion

        public void Initialize(string name, string description, Func<bool> getter, Action<bool> setter)
        {
            // The flag blocks a second call, which would bind the switch again and create a second
            // tooltip.
            if (_initialized)
            {
                throw new InvalidOperationException("Already initialized.");
            }
            _initialized = true;
            NameText.text = name;
            if (description != null)
            {
                DescriptionText.text = description;
            }
            else
            {
                DescriptionText.SetActive(false);
            }
            // Reading and writing the value are left to ToggleSwitch, through the getter and
            // setter.
            ToggleSwitch.For(Switch, getter, setter);
            // The tooltip reads _hint each time, so a later Hint change shows without creating a
            // new tooltip.
            _tooltip = Tooltip.For(HintText, () => _hint, 0.2f);
            InvalidateHintTextEnabledState();
        }
        private void InvalidateHintTextEnabledState()
        {
            _tooltip.enabled = _hint != null;
        }
        private void InvlidateHintTextVisibility()
        {
            HintText.SetActive(_hint != null || _hintAction != null);
        }
    }
}
