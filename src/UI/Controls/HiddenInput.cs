using System;
using System.Text;
using UnityEngine;

namespace QuateRel.UI.Controls
{
    /// <summary>
    /// Type-to-search without a visible field: while active, letters, digits and spaces typed
    /// anywhere (outside an input field, and while game input is on: not while a hotkey is being
    /// picked) add to Text and Backspace takes the last one off.
    /// TextChanged reports the text itself; DisplayTextChanged the text as shown, with a blinking
    /// caret, and an empty string once nothing is typed.
    /// </summary>
    public class HiddenInput : MonoBehaviour
    {
        private const float CaretBlinkInterval = 0.5f;

        private readonly StringBuilder _text = new StringBuilder();
        private string _displayText = string.Empty;

        public event Action<string> DisplayTextChanged;

        public event Action<string> TextChanged;

        public string Text => _text.ToString();

        public void Clear()
        {
            if (_text.Length == 0)
            {
                return;
            }
            _text.Clear();
            OnTextChanged();
        }

        protected void OnDisable()
        {
            // A hidden page keeps no half-typed search.
            Clear();
        }

        protected void Update()
        {
            if (InputHelper.IsInputFieldFocused() || !LazyManager<InputManager>.Current.Enabled)
            {
                return;
            }

            var changed = false;
            if (Input.GetKeyDown(KeyCode.Backspace) && _text.Length > 0)
            {
                _text.Length--;
                changed = true;
            }

            var upper = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
            for (var key = KeyCode.A; key <= KeyCode.Z; key++)
            {
                if (Input.GetKeyDown(key))
                {
                    var c = (char)('a' + (key - KeyCode.A));
                    _text.Append(upper ? char.ToUpperInvariant(c) : c);
                    changed = true;
                }
            }
            for (var key = KeyCode.Alpha0; key <= KeyCode.Alpha9; key++)
            {
                if (Input.GetKeyDown(key))
                {
                    _text.Append((char)('0' + (key - KeyCode.Alpha0)));
                    changed = true;
                }
            }
            // A leading space would only hide the bar's meaning, so spaces count after a letter.
            if (Input.GetKeyDown(KeyCode.Space) && _text.Length > 0)
            {
                _text.Append(' ');
                changed = true;
            }

            if (changed)
            {
                OnTextChanged();
            }
            else
            {
                InvalidateDisplayText();
            }
        }

        private void InvalidateDisplayText()
        {
            var displayText = _text.Length == 0
                ? string.Empty
                : _text + ((int)(Time.unscaledTime / CaretBlinkInterval) % 2 == 0 ? "|" : " ");
            if (displayText != _displayText)
            {
                _displayText = displayText;
                DisplayTextChanged?.Invoke(displayText);
            }
        }

        private void OnTextChanged()
        {
            TextChanged?.Invoke(Text);
            InvalidateDisplayText();
        }
    }
}
