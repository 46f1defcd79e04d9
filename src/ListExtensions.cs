using System.Collections.Generic;
using System.Linq;

namespace QuateRel
{
    /// <summary>
    /// Stack and ring access on lists and arrays: Pop takes from the end, CycleGet and Next wrap
    /// around at either end.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// The item at the index wrapped into the list, so -1 is the last item and Count the first.
        /// </summary>
        public static T CycleGet<T>(this IList<T> list, int index)
        {
            return list[Helper.WrapIndex(list.Count, index)];
        }

        public static T CycleGet<T>(this ImmutableList<T> list, int index)
        {
            return list[Helper.WrapIndex(list.Count, index)];
        }

        /// <summary>
        /// The item delta places after the given one, wrapping around; an item not in the list
        /// counts as standing at index -1.
        /// </summary>
        public static T CycleGet<T>(this IList<T> list, T item, int delta)
        {
            return list.CycleGet(list.IndexOf(item) + delta);
        }

        /// <summary>
        /// The item after the given one, the first after the last.
        /// </summary>
        public static T Next<T>(this IList<T> list, T item)
        {
            return list.CycleGet(item, 1);
        }

        /// <summary>
        /// Removes and returns the last item, the one added most recently. Throws on an empty list.
        /// </summary>
        public static T Pop<T>(this List<T> list)
        {
            var index = list.Count - 1;
            var item = list[index];
            list.RemoveAt(index);
            return item;
        }

        /// <summary>
        /// As Pop, but gives default(T) for an empty list.
        /// </summary>
        public static T PopOrDefault<T>(this List<T> list)
        {
            return list.Count > 0 ? list.Pop() : default(T);
        }

        /// <summary>
        /// A random item drawn from UnityEngine.Random's global state. Throws on an empty list.
        /// </summary>
        public static T Random<T>(this IList<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        public static T Random<T>(this ImmutableList<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// A random item drawn from the given generator, so the same seed gives the same pick.
        /// </summary>
        public static T Random<T>(this IList<T> list, QuickRandom random)
        {
            return list[random.RangeInt(0, list.Count)];
        }

        /// <summary>
        /// For sets, which have no index: the pick walks the set to the drawn position.
        /// </summary>
        public static T Random<T>(this ICollection<T> collection, QuickRandom random)
        {
            return collection.ElementAt(random.RangeInt(0, collection.Count));
        }

        /// <summary>
        /// Puts the items in a random order in place. The same seed always gives the same order.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list, int seed)
        {
            var random = new QuickRandom(seed, 0);
            for (var i = list.Count - 1; i > 0; i--)
            {
                var j = random.RangeInt(0, i + 1);
                var item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }

        /// <summary>
        /// Adds the item unless the list already holds it, and tells whether it was added. The
        /// check walks the whole list, hence slow.
        /// </summary>
        public static bool SlowUniqueAdd<T>(this List<T> list, T item)
        {
            if (list.Contains(item))
            {
                return false;
            }

            list.Add(item);
            return true;
        }
    }
}
