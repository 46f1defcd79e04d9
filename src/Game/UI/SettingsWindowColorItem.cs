/*
 * A settings row that shows a colour swatch and lets the user change it through a colour picker
 * popup. The popup writes every change back to the swatch and passes it to the callback given to
 * Initialize.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
namespace QuateRel.Game.UI
{
    public class SettingsWindowColorItem : MonoBehaviour, ISettingsWindowFilterableItem
    {
        public Graphic ColorPreviewGraphic;
        public Text DescriptionText;
        public Text NameText;
        private Action<Color> _callback;
        #region Implementation of ISettingsWindowFilterableItem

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

        public void Initialize(string name, string description, Color value, Action<Color> callback)
        {
            NameText.text = name;
            if (description != null)
            {
                DescriptionText.text = description;
            }
            else
            {
                DescriptionText.SetActive(false);
            }
            ColorPreviewGraphic.color = value;
            _callback = callback;
        }
        /// <summary>
        /// Opens a picker at the mouse position, preset to the swatch's current colour. Each change
        /// fires while the colour is still being picked, so the swatch and the callback update
        /// live. A null callback only updates the swatch.
        /// </summary>
        public void OnClick()
        {
            var colorPickerPopup = UIManager.Current.CreateFrame<SettingsWindowColorPickerPopup>(Input.mousePosition);

            colorPickerPopup.ColorPicker.Color = ColorPreviewGraphic.color;
            colorPickerPopup.ColorPicker.OnColorChanging += color =>
            {
                ColorPreviewGraphic.color = color;

                _callback?.Invoke(color);
            };

            colorPickerPopup.Show();
        }
    }
}
