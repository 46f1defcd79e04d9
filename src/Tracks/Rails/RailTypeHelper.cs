/*
 * All lists every RailType value except None, in Enum.GetValues order, and is computed once.
 */
using System;
using System.Linq;

namespace QuateRel.Tracks.Rails {
public class RailTypeHelper {
    public static readonly RailType[] All;

    static RailTypeHelper() {
        All = ((RailType[]) Enum.GetValues(typeof(RailType))).Where(x => x != RailType.None)
            .ToArray();
    }
}
}
