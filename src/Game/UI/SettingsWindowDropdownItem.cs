/*
 * A settings row with a value button that either opens a menu of named options or cycles through
 * them on each click. The row can also show a hint text with a tooltip, a click action, or both.
 * Initialize creates the option list exactly once. Later calls throw, and AddOption can only run
 * after it. Choosing an option runs its setter, then shows either the value provider's text or the
 * option's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.UI;
namespace QuateRel.Game.UI
{
    public class SettingsWindowDropdownItem : MonoBehaviour, ISettingsWindowFilterableItem
    {
        /// <summary>
        /// One choice: the label shown in the menu, and the action that applies it.
        /// </summary>
        public struct Option
        {
            public Option(string name, Action setter)
            {
                Name = name;
                Setter = setter;
            }

            public string Name { get; set; }

            public Action Setter { get; set; }
        }

        public Text DescriptionText;
        public Button DropdownButton;
        public Text DropdownText;
        public Text HintText;
        public Button HintTextButton;
        public Text NameText;
        private string _hint;
        private Action _hintAction;
        private List<Option> _options;
        private TooltipTarget _tooltip;
        private Func<string> _valueProvider;

        /// <summary>
        /// Setting a hint turns the hint tooltip on or off and updates whether the hint text is
        /// shown. It relies on _tooltip, so set it only after Initialize.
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
        /// Replaces any earlier click handler. The hint button can be clicked only while an action
        /// is set.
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

        public bool Interactable
        {
            get => DropdownButton.interactable;
            set
            {
                // The dropdown text dims along with the button.
                DropdownButton.interactable = value;
                InvalidateDropdownTextInteractableState();
            }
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

        /// <summary>
        /// Adds to the list created by Initialize, so it must be called after Initialize.
        /// </summary>
        public void AddOption(string name, Action setter)
        {
            _options.Add(new Option(name, setter));
        }
        /// <summary>
        /// Starts with an empty list that the caller fills through AddOption. The provider is read
        /// once for the first text and again after each applied option, so the row shows the
        /// provider's text rather than the option name.
        /// </summary>
        public void Initialize(string name, string description, Func<string> valueProvider)
        {
            InitializeInternal(name, description, valueProvider(), new List<Option>());
            _valueProvider = valueProvider;
            SetupDropdown();
        }
        public void Initialize(string name, string description, string value, IEnumerable<Option> options)
        {
            InitializeInternal(name, description, value, options.ToList());
            SetupDropdown();
        }
        /// <summary>
        /// Uses the same options as a menu, but each click moves to the next one.
        /// </summary>
        public void InitializeToggle(string name, string description, string value, IEnumerable<Option> options)
        {
            InitializeInternal(name, description, value, options.ToList());
            SetupToggle();
        }
        /// <summary>
        /// Plays a click sound, then runs the setter before refreshing the text, so the value
        /// provider already sees the new value.
        /// </summary>
        private void ApplyOption(Option option)
        {
            Manager<SoundManager>.Current.PlayOnce(R.Audio.SilentClick);
            option.Setter();
            DropdownText.text = _valueProvider != null ? _valueProvider() : option.Name;
        }
        /// <summary>
        /// The current option is found by comparing names with the displayed text. If none matches,
        /// the result is -1.
        /// </summary>
        private int GetIndexOfCurrentOption(List<Option> options)
        {
            for (int i = 0; i < options.Count; i++)
            {
                if (options[i].Name == DropdownText.text)
                {
                    return i;
                }
            }
            return -1;
        }
        private void InitializeInternal(string name, string description, string value, List<Option> options)
        {
            // _options is null only until the first Initialize, so this guard lets initialization
            // happen once.
            if (_options != null)
            {
                throw new InvalidOperationException("Already initialized.");
            }
            _options = options;
            NameText.text = name;
            if (description != null)
            {
                DescriptionText.text = description;
            }
            else
            {
                DescriptionText.SetActive(false);
            }
            DropdownText.text = value;
            InvalidateDropdownTextInteractableState();
            // The tooltip reads _hint each time it is queried, so later Hint changes need no new
            // tooltip. It is enabled only while a hint exists.
            _tooltip = Tooltip.For(HintText, () => _hint, 0.2f);
            InvalidateHintTextEnabledState();
        }
        private void InvalidateDropdownTextInteractableState()
        {
            DropdownText.color = DropdownText.color.WithAlpha(Interactable ? 0.7f : 0.3f);
        }
        private void InvalidateHintTextEnabledState()
        {
            _tooltip.enabled = _hint != null;
        }
        private void InvlidateHintTextVisibility()
        {
            HintText.SetActive(_hint != null || _hintAction != null);
        }
        private void SetupDropdown()
        {
            // _options is read inside the callback, so options added by AddOption after setup are
            // included whenever the menu is built.
            QuateRel.UI.ContextMenu.For(DropdownButton, PickerBehavior.OverlayToLeft, menu =>
            {
                foreach (Option option in _options)
                {
                    // Each loop iteration captures its own option, so every menu item applies its
                    // own entry.
                    menu.AddItem(option.Name, () => ApplyOption(option));
                }
            });
        }
        private void SetupToggle()
        {
            DropdownButton.onClick.AddListener(delegate
            {
                int index = GetIndexOfCurrentOption(_options);
                // The index wraps around. With three options and the third one current, (2 + 1) %
                // 3 gives 0, the first option. If the text matches nothing, -1 + 1 also gives the
                // first option.
                ApplyOption(_options[(index + 1) % _options.Count]);
            });
        }
    }
}
