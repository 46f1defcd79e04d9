/*
 * Pairs an icon Text with a label Text. Each setter assigns its content and hides its GameObject
 * when there is nothing to show. SetForeground colours the two parts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
    public class TextWithIconContainer : MonoBehaviour
    {
        public FontIcon? Icon
        {
            set
            {
                // A null icon clears the icon text and hides the icon object.
                if (value.HasValue)
                {
                    _icon.SetFontIcon(value.Value);
                    _icon.SetActive(true);
                }
                else
                {
                    _icon.text = null;
                    _icon.SetActive(false);
                }
            }
        }

        public string Text
        {
            get => _text.text;
            set
            {
                _text.text = value;
                // Null, empty or whitespace-only text is still assigned, but the label object is
                // hidden.
                _text.gameObject.SetActive(!string.IsNullOrWhiteSpace(value));
            }
        }

        /// <summary>
        /// Both values go through the property setters, so the visibility rules above apply here
        /// too.
        /// </summary>
        public void Set(FontIcon icon, string text)
        {
            Icon = icon;
            Text = text;
        }

        public void SetForeground(Color color)
        {
            SetForeground(color, color);
        }

        public void SetForeground(Color iconColor, Color textColor)
        {
            _icon.color = iconColor;
            _text.color = textColor;
        }

        [SerializeField]
        private Text _icon;

        [SerializeField]
        private Text _text;
    }
}
