/*
 * Fixed sets of building rotations in quarter turns. Rotations is one shared array holding all
 * four. Each GetRotations method builds a new array on every call, so a caller may change its
 * result without affecting anyone else.
 */
using UnityEngine;

namespace QuateRel
{
    public static class BuildingRotationHelper
    {
        /// <summary>
        /// readonly fixes only the array reference; elements written here would be seen by every
        /// user of the field.
        /// </summary>
        public static readonly BuildingRotation[] Rotations = new BuildingRotation[]
        {
            BuildingRotation.Rotate0,
            BuildingRotation.Rotate90,
            BuildingRotation.Rotate180,
            BuildingRotation.Rotate270
        };

        /// <summary>
        /// The one- and two-element sets list their rotations in ascending order: 0, 90, 180, 270.
        /// </summary>
        public static BuildingRotation[] GetRotations0() => new BuildingRotation[]
        {
            BuildingRotation.Rotate0
        };

        public static BuildingRotation[] GetRotations90() => new BuildingRotation[]
        {
            BuildingRotation.Rotate90
        };

        public static BuildingRotation[] GetRotations180() => new BuildingRotation[]
        {
            BuildingRotation.Rotate180
        };

        public static BuildingRotation[] GetRotations270() => new BuildingRotation[]
        {
            BuildingRotation.Rotate270
        };

        public static BuildingRotation[] GetRotations0And90() => new BuildingRotation[]
        {
            BuildingRotation.Rotate0,
            BuildingRotation.Rotate90
        };

        public static BuildingRotation[] GetRotations0And180() => new BuildingRotation[]
        {
            BuildingRotation.Rotate0,
            BuildingRotation.Rotate180
        };

        public static BuildingRotation[] GetRotations0And270() => new BuildingRotation[]
        {
            BuildingRotation.Rotate0,
            BuildingRotation.Rotate270
        };

        public static BuildingRotation[] GetRotations90And180() => new BuildingRotation[]
        {
            BuildingRotation.Rotate90,
            BuildingRotation.Rotate180
        };

        public static BuildingRotation[] GetRotations90And270() => new BuildingRotation[]
        {
            BuildingRotation.Rotate90,
            BuildingRotation.Rotate270
        };

        public static BuildingRotation[] GetRotations180And270() => new BuildingRotation[]
        {
            BuildingRotation.Rotate180,
            BuildingRotation.Rotate270
        };

        /// <summary>
        /// Holds the same four rotations as Rotations but returns a fresh copy on each call.
        /// </summary>
        public static BuildingRotation[] GetRotations() => new BuildingRotation[]
        {
            BuildingRotation.Rotate0,
            BuildingRotation.Rotate90,
            BuildingRotation.Rotate180,
            BuildingRotation.Rotate270
        };
    }
}
