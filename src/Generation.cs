/*
 * Holds a name and an integer version parsed from strings shaped like name_number. It also tells
 * whether another generation with the same name has a higher version.
 */
using System;

namespace QuateRel
{
    public readonly struct Generation
    {
        public Generation(string name, int value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public int Value { get; }

        public static Generation Parse(string? s)
        {
            try
            {
                // Null returns default, whose Name is null, so IsSupersededBy on that value
                // returns false.
                if (s == null)
                {
                    return default;
                }

                // Splits at the last underscore, so "a_b_12" gives name "a_b" and value 12. With
                // no underscore, index is −1 and Substring throws. The catch turns that, and any
                // non-numeric or overflowing suffix, into a FormatException.
                int index = s.LastIndexOf("_");
                return new Generation(s.Substring(0, index), int.Parse(s.Substring(index + 1, s.Length - index - 1)));
            }
            catch
            {
                throw new FormatException("Incorrect generation format. Should be something like `generation_1`.");
            }
        }

        public bool IsSupersededBy(Generation other) => Name != null && other.Name == Name && other.Value > Value;

        public override string ToString() => $"{Name}_{Value}";
    }
}
