/*
 * Builds a window placeholder from a prefab, showing an icon glyph and a message. Frown and
 * Loading pick a fixed glyph, and Loading also turns on rotation. Initialize fills the prefab's
 * "Icon" and "Message" children and hides either one when its string is null. Foreground is read
 * only in Initialize, so it must be set before then. OnShow starts a coroutine that spins the icon
 * when rotation was requested.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
    public class WindowContentPlaceholder : UIControl
    {
        public WindowContentPlaceholder(string icon, string message, bool rotateIcon = false)
        {
            _icon = icon;
            _message = message;
            _rotateIcon = rotateIcon;
        }

        public Color Foreground { get; set; } = Colors.Light.Foreground;

        public static WindowContentPlaceholder Frown(string text)
        {
            return new WindowContentPlaceholder("\uF119", text, false);
        }

        public static WindowContentPlaceholder Loading(string text)
        {
            return new WindowContentPlaceholder("\uE900", text, true);
        }

        protected internal override Transform Initialize()
        {
            var go = Instantiate(R.UI.WindowContentPlaceholder, null);
            var iconTransform = go.transform.Find("Icon");
            var iconText = iconTransform.GetComponent<Text>();
            iconText.text = _icon;
            iconText.color = Foreground;
            // Only null hides the icon; an empty string keeps it shown.
            iconTransform.SetActive(_icon != null);
            // The transform is kept for the rotation coroutine.
            _iconTransform = iconTransform;

            var messageTransform = go.transform.Find("Message");
            var messageText = messageTransform.GetComponent<Text>();
            messageText.text = _message;
            messageTransform.SetActive(_message != null);
            messageText.color = Foreground;
            return go.transform;
        }

        internal override void OnShow()
        {
            if (_rotateIcon)
            {
                StartCoroutine(RotateIcon());
            }
        }

        private IEnumerator RotateIcon()
        {
            // The loop ends once the icon transform has been destroyed.
            while (_iconTransform)
            {
                // The icon turns -180 degrees per second around z, half a turn each second, on
                // unscaled time.
                _iconTransform.eulerAngles += new Vector3(0, 0, -180 * Time.unscaledDeltaTime);
                yield return null;
            }
        }

        private string _icon;
        private string _message;
        private bool _rotateIcon;
        private Transform _iconTransform;
    }
}
