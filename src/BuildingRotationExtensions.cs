namespace QuateRel
{
    /// <summary>
    /// Quarter-turn arithmetic on BuildingRotation. Rotations wrap around, so Rotate270 plus
    /// Rotate180 is Rotate90, and Rotate0 minus Rotate90 is Rotate270.
    /// </summary>
    public static class BuildingRotationExtensions
    {
        public static BuildingRotation Add(this BuildingRotation rotation, BuildingRotation other)
        {
            return (BuildingRotation)(((int)rotation + (int)other) % 4);
        }

        public static bool Is0Or180(this BuildingRotation rotation)
        {
            return rotation == BuildingRotation.Rotate0 || rotation == BuildingRotation.Rotate180;
        }

        public static bool Is90Or270(this BuildingRotation rotation)
        {
            return rotation == BuildingRotation.Rotate90 || rotation == BuildingRotation.Rotate270;
        }

        /// <summary>
        /// True when the two rotations are a quarter turn apart in either direction.
        /// </summary>
        public static bool IsPerpendicular(this BuildingRotation rotation, BuildingRotation other)
        {
            return rotation.Substract(other).Is90Or270();
        }

        /// <summary>
        /// Folds a half turn away, for pieces that look the same both ways round: Rotate180 gives
        /// Rotate0 and Rotate270 gives Rotate90.
        /// </summary>
        public static BuildingRotation Simplify(this BuildingRotation rotation)
        {
            return (BuildingRotation)((int)rotation % 2);
        }

        public static BuildingRotation Substract(this BuildingRotation rotation, BuildingRotation other)
        {
            return (BuildingRotation)(((int)rotation - (int)other + 4) % 4);
        }

        /// <summary>
        /// Clockwise yaw in degrees: 0, 90, 180 or 270.
        /// </summary>
        public static float ToDegrees(this BuildingRotation rotation)
        {
            return (int)rotation * 90f;
        }
    }
}
