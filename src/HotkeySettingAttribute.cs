/*
 * Attribute placed on properties to carry localisation keys for a hotkey's name, description and
 * group, plus name format parameters and a cheat flag. Every value is fixed at construction and
 * exposed through read-only getters.
 */
using System;

namespace QuateRel
{
    /// <summary>
    /// Marks a property as a hotkey setting; names are localisation keys.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class HotkeySettingAttribute : Attribute
    {
        public HotkeySettingAttribute(
            string nameKey = null,
            string[] nameFormatParams = null,
            string descriptionKey = null,
            string groupNameKey = null,
            bool cheat = false)
        {
            NameKey = nameKey;
            // A null parameter array becomes an empty one, so readers of NameFormatParams never
            // see null.
            NameFormatParams = nameFormatParams ?? new string[0];
            DescriptionKey = descriptionKey;
            GroupNameKey = groupNameKey;
            Cheat = cheat;
        }

        public bool Cheat { get; }

        public string DescriptionKey { get; }

        public string GroupNameKey { get; }

        public string[] NameFormatParams { get; }

        public string NameKey { get; }
    }
}
