/*
 * Byte-backed flags; CustomRotation and CustomScale together give 3.
 */
using System;

namespace QuateRel
{
    [Flags]
    public enum BuildingFlags : byte
    {
        None = 0,
        CustomRotation = 0x1,
        CustomScale = 0x2,
    }
}
