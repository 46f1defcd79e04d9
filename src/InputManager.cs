using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Reads hotkeys from UnityEngine.Input. A key press first goes to the pushed input handlers,
    /// newest first; a press one of them handles is hidden from GetKeyDown for the rest of the
    /// frame. While disabled, or while a text field has focus (unless that check is turned off),
    /// no hotkey reads as pressed.
    /// </summary>
    public class InputManager : LazyManager<InputManager>
    {
        /// <summary>
        /// Delay before a held key starts repeating in GetKeyHold, and the time between repeats,
        /// in unscaled seconds.
        /// </summary>
        private const float HoldRepeatDelay = 0.5f;
        private const float HoldRepeatInterval = 0.1f;

        private static readonly KeyCode[] _keyCodes = Enum.GetValues(typeof(KeyCode))
            .Cast<KeyCode>()
            .Where(x => x != KeyCode.None)
            .Distinct()
            .ToArray();

        private readonly List<IInputHandler> _inputHandlers = new List<IInputHandler>();
        private readonly HashSet<HotkeyValue> _handledValues = new HashSet<HotkeyValue>();
        private readonly Dictionary<HotkeyValue, float> _nextHoldTimes = new Dictionary<HotkeyValue, float>();
        private readonly Dictionary<HotkeyValue, bool> _holdResults = new Dictionary<HotkeyValue, bool>();
        private int _holdResultsFrame = -1;

        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Lets hotkeys through while a text field has focus, for UI that reads keys while the
        /// player types.
        /// </summary>
        public bool IgnoreInputFieldFocusedCheck { get; set; }

        public void PushInputHandler(IInputHandler inputHandler)
        {
            _inputHandlers.Add(inputHandler);
        }

        /// <summary>
        /// Removes the most recent push of this handler, wherever it is in the stack.
        /// </summary>
        public void PopInputHandler(IInputHandler inputHandler)
        {
            var index = _inputHandlers.LastIndexOf(inputHandler);
            if (index >= 0)
            {
                _inputHandlers.RemoveAt(index);
            }
        }

        /// <summary>
        /// Starts a new frame: forgets last frame's handled presses, then offers every key pressed
        /// this frame to the input handlers.
        /// </summary>
        public void Reset()
        {
            _handledValues.Clear();
            if (_inputHandlers.Count == 0 || !IsInputAllowed())
            {
                return;
            }

            // Handlers may push or pop while handling, so they are walked over a copy.
            var inputHandlers = _inputHandlers.ToArray();
            foreach (var keyCode in _keyCodes)
            {
                if (!Input.GetKeyDown(keyCode))
                {
                    continue;
                }

                var value = new HotkeyValue(keyCode, GetHeldModifier(keyCode));
                for (var i = inputHandlers.Length - 1; i >= 0; i--)
                {
                    if (inputHandlers[i].HandleInput(value))
                    {
                        _handledValues.Add(value);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// True while a bound key is held with at least its modifiers, so a held movement key keeps
        /// working when another modifier is pressed too.
        /// </summary>
        public bool GetKey(Hotkey hotkey)
        {
            return IsInputAllowed() && (IsHeld(hotkey.Value) || IsHeld(hotkey.Value2));
        }

        /// <summary>
        /// True on the frame a bound key goes down with exactly its modifiers, so Ctrl+1 does not
        /// also fire a plain 1 binding. Presses taken by an input handler do not count.
        /// </summary>
        public bool GetKeyDown(Hotkey hotkey)
        {
            return IsInputAllowed() && (IsDown(hotkey.Value) || IsDown(hotkey.Value2));
        }

        public bool GetKeyUp(Hotkey hotkey)
        {
            return IsInputAllowed() && (IsUp(hotkey.Value) || IsUp(hotkey.Value2));
        }

        /// <summary>
        /// True on the frame the key goes down, then, while it stays held, once after
        /// HoldRepeatDelay and every HoldRepeatInterval after that, like a keyboard's auto-repeat.
        /// Repeated reads within one frame give the same answer.
        /// </summary>
        public bool GetKeyHold(Hotkey hotkey)
        {
            if (!IsInputAllowed())
            {
                return false;
            }

            var hold = IsHold(hotkey.Value);
            return IsHold(hotkey.Value2) || hold;
        }

        /// <summary>
        /// 1 while only the first hotkey is held, -1 while only the second is, 0 otherwise.
        /// </summary>
        public float GetKeyValue(Hotkey positive, Hotkey negative)
        {
            return (GetKey(positive) ? 1f : 0f) - (GetKey(negative) ? 1f : 0f);
        }

        /// <summary>
        /// Like GetKeyValue, for the frame the keys go down.
        /// </summary>
        public float GetKeyDownValue(Hotkey positive, Hotkey negative)
        {
            return (GetKeyDown(positive) ? 1f : 0f) - (GetKeyDown(negative) ? 1f : 0f);
        }

        /// <summary>
        /// Turns the keys of a captured chord into a binding: the last key that is not a modifier
        /// is the key, and the modifier keys pressed with it become its modifiers. A chord of
        /// modifier keys only binds the last of them. Null when no key was captured.
        /// </summary>
        public HotkeyValue? ToHotkeyValue(IReadOnlyList<KeyCode> keyCodes)
        {
            if (keyCodes.Count == 0)
            {
                return null;
            }

            var code = keyCodes.LastOrDefault(x => GetModifier(x) == KeyModifier.None);
            if (code == KeyCode.None)
            {
                code = keyCodes[keyCodes.Count - 1];
            }

            var modifier = KeyModifier.None;
            foreach (var keyCode in keyCodes)
            {
                modifier |= GetModifier(keyCode);
            }

            // A modifier key bound as the key itself is not also its own modifier.
            modifier &= ~GetModifier(code);
            return new HotkeyValue(code, modifier);
        }

        /// <summary>
        /// Display text of a binding, modifiers first, for example "Ctrl+Shift+1".
        /// </summary>
        public string ToString(HotkeyValue hotkeyValue)
        {
            var builder = new StringBuilder();
            if ((hotkeyValue.Modifier & KeyModifier.Control) != 0)
            {
                builder.Append("Ctrl+");
            }

            if ((hotkeyValue.Modifier & KeyModifier.Shift) != 0)
            {
                builder.Append("Shift+");
            }

            if ((hotkeyValue.Modifier & KeyModifier.Alt) != 0)
            {
                builder.Append("Alt+");
            }

            builder.Append(GetKeyName(hotkeyValue.Code));
            return builder.ToString();
        }

        /// <summary>
        /// Return, Space and the left and right mouse buttons use the locale's names; number row
        /// keys read as their digit, so Alpha1 shows as "1"; other keys use their KeyCode name.
        /// </summary>
        private static string GetKeyName(KeyCode keyCode)
        {
            switch (keyCode)
            {
                case KeyCode.Return:
                    return S.KeyReturn;
                case KeyCode.Space:
                    return S.KeySpace;
                case KeyCode.Mouse0:
                    return S.KeyLmb;
                case KeyCode.Mouse1:
                    return S.KeyRmb;
            }

            if (keyCode >= KeyCode.Alpha0 && keyCode <= KeyCode.Alpha9)
            {
                return ((int)(keyCode - KeyCode.Alpha0)).ToString();
            }

            return keyCode.ToString();
        }

        private static KeyModifier GetModifier(KeyCode keyCode)
        {
            switch (keyCode)
            {
                case KeyCode.LeftControl:
                case KeyCode.RightControl:
                    return KeyModifier.Control;
                case KeyCode.LeftShift:
                case KeyCode.RightShift:
                    return KeyModifier.Shift;
                case KeyCode.LeftAlt:
                case KeyCode.RightAlt:
                    return KeyModifier.Alt;
                default:
                    return KeyModifier.None;
            }
        }

        /// <summary>
        /// Modifiers held now. When the key is itself a modifier key, its own modifier is left
        /// out, so a binding to plain LeftShift still matches while it is held.
        /// </summary>
        private static KeyModifier GetHeldModifier(KeyCode keyCode)
        {
            var modifier = KeyModifier.None;
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            {
                modifier |= KeyModifier.Control;
            }

            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                modifier |= KeyModifier.Shift;
            }

            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
            {
                modifier |= KeyModifier.Alt;
            }

            return modifier & ~GetModifier(keyCode);
        }

        private static bool HasModifiers(HotkeyValue value)
        {
            var held = GetHeldModifier(value.Code);
            return (held & value.Modifier) == value.Modifier;
        }

        private static bool IsHeld(HotkeyValue? value)
        {
            return value.HasValue && Input.GetKey(value.Value.Code) && HasModifiers(value.Value);
        }

        private static bool IsUp(HotkeyValue? value)
        {
            return value.HasValue && Input.GetKeyUp(value.Value.Code) && HasModifiers(value.Value);
        }

        private bool IsDown(HotkeyValue? value)
        {
            return value.HasValue &&
                   Input.GetKeyDown(value.Value.Code) &&
                   GetHeldModifier(value.Value.Code) == value.Value.Modifier &&
                   !_handledValues.Contains(value.Value);
        }

        private bool IsHold(HotkeyValue? hotkeyValue)
        {
            if (!hotkeyValue.HasValue)
            {
                return false;
            }

            var value = hotkeyValue.Value;
            if (_holdResultsFrame != Time.frameCount)
            {
                _holdResultsFrame = Time.frameCount;
                _holdResults.Clear();
            }

            if (_holdResults.TryGetValue(value, out var result))
            {
                return result;
            }

            var now = Time.unscaledTime;
            if (IsDown(value))
            {
                _nextHoldTimes[value] = now + HoldRepeatDelay;
                result = true;
            }
            else if (IsHeld(value) && _nextHoldTimes.TryGetValue(value, out var next) && now >= next)
            {
                _nextHoldTimes[value] = now + HoldRepeatInterval;
                result = true;
            }
            else if (!IsHeld(value))
            {
                _nextHoldTimes.Remove(value);
            }

            _holdResults[value] = result;
            return result;
        }

        private bool IsInputAllowed()
        {
            return Enabled && (IgnoreInputFieldFocusedCheck || !InputHelper.IsInputFieldFocused());
        }
    }
}
