using System.Collections.Generic;

namespace QuateRel
{
    public static class HashSetExtensions
    {
        /// <summary>
        /// Puts the item in the set when value is true and takes it out when false.
        /// </summary>
        public static void Toggle<T>(this HashSet<T> set, T item, bool value)
        {
            if (value)
            {
                set.Add(item);
            }
            else
            {
                set.Remove(item);
            }
        }
    }
}
