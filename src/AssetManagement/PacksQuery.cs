/*
 * Flags that widen a pack query; IncludeDisabled and IncludeNotInstalled together give 3.
 */
using System;

namespace QuateRel.AssetManagement
{
    [Flags]
    public enum PacksQuery
    {
        None = 0,
        IncludeDisabled = 0x1,
        IncludeNotInstalled = 0x2,
    }
}
