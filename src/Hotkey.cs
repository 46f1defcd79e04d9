/*
 * Holds up to two alternative key bindings for one action, a first and a second slot, each an
 * optional HotkeyValue. The slots can be read and set by name or by index 0 and 1. Two hotkeys are
 * equal only when both slots match, and the text form shows the first filled slot.
 */
using System;
using UnityEngine;

namespace QuateRel
{
    public struct Hotkey : IEquatable<Hotkey>
    {
        public Hotkey(HotkeyValue? value, HotkeyValue? value2)
        {
            Value = value;
            Value2 = value2;
        }

        /// <summary>
        /// Fills only the first slot; the second stays null.
        /// </summary>
        public Hotkey(KeyCode code, KeyModifier modifier) : this(new HotkeyValue(code, modifier), null)
        {
        }

        public Hotkey(KeyCode code) : this(code, KeyModifier.None)
        {
        }

        public HotkeyValue? Value { get; set; }

        public HotkeyValue? Value2 { get; set; }

        public HotkeyValue? this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return Value;
                    case 1:
                        return Value2;
                    default:
                        // Only indexes 0 and 1 exist, and any other index throws on both read and
                        // write.
                        throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0:
                        Value = value;
                        break;
                    case 1:
                        Value2 = value;
                        break;
                    default:
                        throw new IndexOutOfRangeException();
                }
            }
        }

        public static bool operator !=(Hotkey left, Hotkey right)
        {
            return !(left == right);
        }

        public static bool operator ==(Hotkey left, Hotkey right)
        {
            return left.Equals(right);
        }

        public bool Equals(Hotkey other)
        {
            // Slots are compared position by position, so a binding in the first slot does not
            // equal the same binding in the second slot.
            return Nullable.Equals(Value, other.Value) && Nullable.Equals(Value2, other.Value2);
        }

        public override bool Equals(object obj)
        {
            return obj is Hotkey hotkey && Equals(hotkey);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Value, Value2);
        }

        public override string ToString()
        {
            // With both slots set, only the first is shown; with neither, as in default(Hotkey),
            // the result is "?".
            if (Value.HasValue)
            {
                return Value.Value.ToString();
            }
            else if (Value2.HasValue)
            {
                return Value2.Value.ToString();
            }
            else
            {
                return "?";
            }
        }
    }
}
