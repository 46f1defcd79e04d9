/*
 * Flags for trimming Start, End, or Both, which is 3.
 */
using System;

namespace QuateRel.Lofting
{
    [Flags]
    public enum LofterTrimMode
    {
        None = 0x0,
        Start = 0x1,
        End = 0x2,
        Both = Start | End
    }
}
