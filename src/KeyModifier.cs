/*
 * Flags for Control 1, Shift 2 and Alt 4; each combined member is their sum, so ControlShiftAlt is
 * 7.
 */
using System;

namespace QuateRel
{
    [Flags]
    public enum KeyModifier
    {
        None = 0,
        Control = 0x1,
        Shift = 0x2,
        Alt = 0x4,
        ControlShift = Control | Shift,
        ShiftAlt = Shift | Alt,
        AltControl = Alt | Control,
        ControlShiftAlt = Control | Shift | Alt,
    }
}
