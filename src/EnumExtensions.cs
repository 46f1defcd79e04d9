using System;
using QuateRel.Localization;

namespace QuateRel
{
    public static class EnumExtensions
    {
        public static T GetCustomAttribute<T>(this Enum enumValue)
            where T : Attribute
        {
            var type = enumValue.GetType();
            // Throws if the value is not a named member, such as combined flags, because GetName
            // then returns null.
            var memberInfos = type.GetMember(Enum.GetName(type, enumValue));

            var attributes = memberInfos[0].GetCustomAttributes(typeof(T), false);

            if (attributes.Length == 0)
            {
                // Returns null rather than throwing when the member has no such attribute.
                return null;
            }

            return (T)attributes[0];
        }

        /// <summary>
        /// The player-facing name of the value, looked up in the current locale under the key of
        /// its LocalizedDisplayName attribute. A value without the attribute shows its own name.
        /// </summary>
        public static DisplayString GetDisplayName(this Enum enumValue)
        {
            var attribute = enumValue.GetCustomAttribute<LocalizedDisplayNameAttribute>();
            if (attribute == null)
            {
                return (DisplayString)enumValue.ToString();
            }

            return LocaleManager.Current.Locale.GetString(attribute.Key);
        }


    }
}
