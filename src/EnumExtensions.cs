using System;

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


    }
}
