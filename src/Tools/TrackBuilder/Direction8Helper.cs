/*
 * Converts between a ground-plane vector, eight compass directions, their grid steps, a four-way
 * building rotation and a diagonal flag. Diagonals share a rotation with a neighbouring axis
 * direction, and GetDiagonal tells them apart. Any value outside the eight cases throws
 * ArgumentException.
 */
using System;
using UnityEngine;
using QuateRel;

namespace QuateRel.Tools.TrackBuilder
{
    public static class Direction8Helper
    {
        public static Direction8 GetDirection(Vector3 vector)
        {
            // The normalised vector is rounded component by component. A diagonal such as (0.707,
            // 0.707) rounds to (1, 1), which is Northeast. A shallow vector such as (0.958, 0.287)
            // rounds to (1, 0), which is East.
            Xz xz = (Xz)Xyz.Round(vector.WithY().normalized);
            if (xz == new Xz(0, 1))
            {
                return Direction8.North;
            }
            if (xz == new Xz(1, 1))
            {
                return Direction8.Northeast;
            }
            if (xz == new Xz(1, 0))
            {
                return Direction8.East;
            }
            if (xz == new Xz(1, -1))
            {
                return Direction8.Southeast;
            }
            if (xz == new Xz(0, -1))
            {
                return Direction8.South;
            }
            if (xz == new Xz(-1, -1))
            {
                return Direction8.Southwest;
            }
            if (xz == new Xz(-1, 0))
            {
                return Direction8.West;
            }
            if (xz == new Xz(-1, 1))
            {
                return Direction8.Northwest;
            }
            throw new ArgumentException();
        }

        public static Xz GetForward(Direction8 direction)
        {
            switch (direction)
            {
                case Direction8.North:
                    return new Xz(0, 1);
                // Diagonal steps are not normalised. Northeast moves one cell in both X and Z.
                case Direction8.Northeast:
                    return new Xz(1, 1);
                case Direction8.East:
                    return new Xz(1, 0);
                case Direction8.Southeast:
                    return new Xz(1, -1);
                case Direction8.South:
                    return new Xz(0, -1);
                case Direction8.Southwest:
                    return new Xz(-1, -1);
                case Direction8.West:
                    return new Xz(-1, 0);
                case Direction8.Northwest:
                    return new Xz(-1, 1);
            }
            throw new ArgumentException();
        }

        public static BuildingRotation GetRotation(Direction8 direction)
        {
            switch (direction)
            {
                // Each diagonal takes the rotation of the axis direction 45 degrees
                // counter-clockwise from it. For example, Northeast uses North's Rotate0 and
                // Southeast uses East's Rotate90. Callers need GetDiagonal to tell these pairs
                // apart.
                case Direction8.North:
                case Direction8.Northeast:
                    return BuildingRotation.Rotate0;
                case Direction8.East:
                case Direction8.Southeast:
                    return BuildingRotation.Rotate90;
                case Direction8.South:
                case Direction8.Southwest:
                    return BuildingRotation.Rotate180;
                case Direction8.West:
                case Direction8.Northwest:
                    return BuildingRotation.Rotate270;
            }
            throw new ArgumentException();
        }

        public static bool GetDiagonal(Direction8 direction)
        {
            switch (direction)
            {
                case Direction8.North:
                case Direction8.East:
                case Direction8.South:
                case Direction8.West:
                    return false;
                case Direction8.Northeast:
                case Direction8.Southeast:
                case Direction8.Southwest:
                case Direction8.Northwest:
                    return true;
            }
            throw new ArgumentException();
        }
    }
}
