namespace QuateRel
{
    /// <summary>
    /// A piece of text shown to the player, as a locale returns it for a key. Locales share
    /// instances, so a DisplayString never changes once made. It converts to and from string, and
    /// its text may hold string.Format placeholders that Format fills in.
    /// </summary>
    public class DisplayString
    {
        private readonly string _value;

        public DisplayString(string value)
        {
            _value = value;
        }

        /// <summary>
        /// Fills the {0}, {1}… placeholders of the text with the arguments.
        /// </summary>
        public string Format(params object[] args)
        {
            return string.Format(_value, args);
        }

        public string ToUpper()
        {
            return _value.ToUpper();
        }

        /// <summary>
        /// Orders by the text, as string.CompareTo does under the current culture; a null other
        /// comes first.
        /// </summary>
        public int CompareTo(DisplayString other)
        {
            return string.Compare(_value, other?._value);
        }

        public override string ToString()
        {
            return _value;
        }

        /// <summary>
        /// A null DisplayString converts to a null string.
        /// </summary>
        public static implicit operator string(DisplayString displayString)
        {
            return displayString?._value;
        }

        /// <summary>
        /// Wraps text that needs no translation, such as a player-given name; a null string stays
        /// null. Explicit, so a conditional mixing the two types still has one result type.
        /// </summary>
        public static explicit operator DisplayString(string value)
        {
            return value == null ? null : new DisplayString(value);
        }
    }
}
