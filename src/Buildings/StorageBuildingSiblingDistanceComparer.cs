using System.Collections.Generic;

namespace QuateRel.Buildings
{
    /// <summary>
    /// Orders siblings nearest first; equal distances keep the lower building id first so the
    /// order is stable.
    /// </summary>
    public class StorageBuildingSiblingDistanceComparer : IComparer<StorageBuildingSibling>
    {
        public static StorageBuildingSiblingDistanceComparer Default { get; } = new StorageBuildingSiblingDistanceComparer();

        public int Compare(StorageBuildingSibling x, StorageBuildingSibling y)
        {
            var result = x.Distance.CompareTo(y.Distance);
            if (result != 0)
            {
                return result;
            }

            return (x.Building != null ? x.Building.Id : 0).CompareTo(y.Building != null ? y.Building.Id : 0);
        }
    }
}
