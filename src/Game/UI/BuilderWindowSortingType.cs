/*
 * Flags for three sort keys; All is 7, and no member is 0.
 */
using System;

namespace QuateRel.Game.UI
{
    [Flags]
    public enum BuilderWindowSortingType
    {
        ByPrice = 0x1,
        ByName = 0x2,
        BySize = 0x4,
        All = ByPrice | ByName | BySize
    }
}
