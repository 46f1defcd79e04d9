/*
 * Adds First, Last and their OrDefault forms to ImmutableList by direct indexing. First and Last
 * do no emptiness check, while the OrDefault forms return default(T) for an empty list.
 */
namespace QuateRel
{
    public static class ImmutableListExtensions
    {
        public static T First<T>(this ImmutableList<T> immutableList) => immutableList[0];

        public static T Last<T>(this ImmutableList<T> immutableList) => immutableList[immutableList.Count - 1];

        public static T FirstOrDefault<T>(this ImmutableList<T> immutableList)
        {
            if (immutableList.Count > 0)
            {
                return immutableList[0];
            }

            return default(T);
        }

        public static T LastOrDefault<T>(this ImmutableList<T> immutableList)
        {
            if (immutableList.Count > 0)
            {
                return immutableList[immutableList.Count - 1];
            }

            return default(T);
        }
    }
}
