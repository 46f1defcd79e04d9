/*
 * Pairs one Unity key code with a modifier to form a single key binding. Equality and hashing use
 * both parts, and the text form comes from the current InputManager.
 */
using System;
using UnityEngine;

namespace QuateRel
{
    public struct HotkeyValue : IEquatable<HotkeyValue>
    {
        public HotkeyValue(KeyCode code, KeyModifier modifier)
        {
            // KeyCode.None is rejected only by the constructors; the Code setter and
            // default(HotkeyValue) can still hold it.
            if (code == KeyCode.None)
            {
                throw new ArgumentOutOfRangeException(nameof(code));
            }
            Code = code;
            Modifier = modifier;
        }

        public HotkeyValue(KeyCode code) : this(code, KeyModifier.None)
        {
        }

        public KeyCode Code { get; set; }

        public KeyModifier Modifier { get; set; }

        public static bool operator !=(HotkeyValue left, HotkeyValue right)
        {
            return !(left == right);
        }

        public static bool operator ==(HotkeyValue left, HotkeyValue right)
        {
            return left.Equals(right);
        }

        public bool Equals(HotkeyValue other)
        {
            return Code == other.Code && Modifier == other.Modifier;
        }

        public override bool Equals(object obj)
        {
            return obj is HotkeyValue value && Equals(value);
        }

        public override int GetHashCode()
        {
            var hashCode = -852623708;
            // Folds in Code and then Modifier, so values that are equal under Equals always hash
            // alike.
            hashCode = hashCode * -1521134295 + Code.GetHashCode();
            hashCode = hashCode * -1521134295 + Modifier.GetHashCode();
            return hashCode;
        }

        public override string ToString()
        {
            // The text comes from LazyManager<InputManager>.Current rather than from the fields
            // directly.
            return LazyManager<InputManager>.Current.ToString(this);
        }
    }
}
