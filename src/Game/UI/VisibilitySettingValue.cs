/*
 * Byte flags where Hidden is 0 and Always combines Common and Alt into 3.
 */
using System;

namespace QuateRel.Game.UI
{
    [Flags]
    public enum VisibilitySettingValue : byte
    {
        Hidden = 0,
        Common = 0x1,
        Alt = 0x2,
        Always = Common | Alt,
    }
}
