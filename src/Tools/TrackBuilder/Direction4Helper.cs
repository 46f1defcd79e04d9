/*
 * Converts between a vector on the ground plane, the four compass directions, their unit grid
 * steps and building rotations. Any value outside the four cases throws ArgumentException.
 */
using System;
using UnityEngine;
using QuateRel;

namespace QuateRel.Tools.TrackBuilder
{
    public static class Direction4Helper
    {
        public static Direction4 GetDirection(Vector3 vector)
        {
            // The vector is flattened, normalised, mapped through ToDirection4 and rounded. Only
            // the four axis unit steps match a direction, and any other result throws.
            Xz xz = (Xz)Xyz.Round(vector.WithY().normalized.ToDirection4());
            if (xz == new Xz(0, 1))
            {
                return Direction4.North;
            }
            if (xz == new Xz(1, 0))
            {
                return Direction4.East;
            }
            if (xz == new Xz(0, -1))
            {
                return Direction4.South;
            }
            if (xz == new Xz(-1, 0))
            {
                return Direction4.West;
            }
            throw new ArgumentException();
        }

        public static Xz GetForward(Direction4 direction)
        {
            switch (direction)
            {
                // North is +Z and East is +X. South and West are their negatives.
                case Direction4.North:
                    return new Xz(0, 1);
                case Direction4.East:
                    return new Xz(1, 0);
                case Direction4.South:
                    return new Xz(0, -1);
                case Direction4.West:
                    return new Xz(-1, 0);
            }
            throw new ArgumentException();
        }

        public static BuildingRotation GetRotation(Direction4 direction)
        {
            switch (direction)
            {
                // Rotation steps 90 degrees clockwise from North, so East is 90, South 180 and
                // West 270.
                case Direction4.North:
                    return BuildingRotation.Rotate0;
                case Direction4.East:
                    return BuildingRotation.Rotate90;
                case Direction4.South:
                    return BuildingRotation.Rotate180;
                case Direction4.West:
                    return BuildingRotation.Rotate270;
            }
            throw new ArgumentException();
        }
    }
}
