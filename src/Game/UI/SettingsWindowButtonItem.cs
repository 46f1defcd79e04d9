/*
 * A settings row that shows a name, an optional description and a value, either as a font icon or
 * as text, and runs a callback when its button is clicked. Its search text is made from the name
 * and the description.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
namespace QuateRel.Game.UI
{
    public class SettingsWindowButtonItem : MonoBehaviour, ISettingsWindowFilterableItem
    {
        public Button Button;
        public Text DescriptionText;
        public Text NameText;
        public Text ValueText;
        /// <summary>
        /// Setting this also dims or brightens the value text, so the row stays consistent with the
        /// button state.
        /// </summary>
        public bool Interactable
        {
            get => Button.interactable;
            set
            {
                Button.interactable = value;
                InvalidateTextInteractableState();
            }
        }
        /// <summary>
        /// The tooltip is attached only when one is given.
        /// </summary>
        public void Initialize(string name, string description, FontIcon value, string tooltip, Action<SettingsWindowButtonItem> onClick)
        {
            InitializeInternal(name, description, onClick);
            ValueText.SetFontIcon(value);
            if (tooltip != null)
            {
                Tooltip.For(this, tooltip);
            }
        }
        public void Initialize(string name, string description, string value, Action<SettingsWindowButtonItem> onClick)
        {
            InitializeInternal(name, description, onClick);
            ValueText.text = value;
        }
        private void InitializeInternal(string name, string description, Action<SettingsWindowButtonItem> onClick)
        {
            NameText.text = name;
            DescriptionText.text = description;
            // A null description hides the description object, which also drops it from
            // GetFilterString.
            if (description != null)
            {
                DescriptionText.text = description;
            }
            else
            {
                DescriptionText.SetActive(false);
            }
            if (onClick != null)
            {
                // The listener passes this row to the callback. Each call to Initialize adds
                // another listener.
                Button.onClick.AddListener(() => onClick(this));
            }
        }
        private void InvalidateTextInteractableState()
        {
            // Enabled rows show the value at alpha 0.7 and disabled rows at 0.3. Only the alpha
            // changes, so the RGB colour is kept.
            ValueText.color = ValueText.color.WithAlpha(Interactable ? 0.7f : 0.3f);
        }
        #region Implementation of ISettingsWindowFilterableItem

        /// <summary>
        /// The name and description are joined with no separator, and the description counts only
        /// while its object is active.
        /// </summary>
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
    }
}
