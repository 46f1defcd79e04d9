/*
 * Flags with one bit per face from Up to Back; Sides is 30 and All is 31, while Top and Bottom
 * alias Forward and Back.
 */
using System;

namespace QuateRel
{
    [Flags]
    public enum VoxelFace
    {
        None = 0,
        Up = 0x1,
        Right = 0x2,
        Forward = 0x4,
        Left = 0x8,
        Back = 0x10,
        Sides = Right | Forward | Left | Back,
        All = Up | Sides,
        Top = Forward,
        Bottom = Back,
    }
}
