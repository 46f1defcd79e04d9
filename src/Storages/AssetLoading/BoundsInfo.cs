/*
 * Turns optional bounds from an asset file into a position, rotation and size. It accepts either
 * an explicit position and size or a pair of min and max corners.
 */
using UnityEngine;

namespace QuateRel.Storages.AssetLoading
{
    public class BoundsInfo
    {
        public Vector3? Max { get; set; }
        public Vector3? Min { get; set; }
        public Vector3? Position { get; set; }
        public Vector3 Rotation { get; set; }
        public Vector3? Size { get; set; }

        /// <summary>
        /// Position with Size is used before Min with Max, and Rotation is passed through as given
        /// in both cases. When boundsInfo is null or neither pair is complete, it returns false
        /// with zeroed outputs.
        /// </summary>
        public static bool TryGetValues(
            BoundsInfo boundsInfo,
            out Vector3 position,
            out Vector3 rotation,
            out Vector3 size)
        {
            if (boundsInfo != null)
            {
                if (boundsInfo.Position.HasValue && boundsInfo.Size.HasValue)
                {
                    position = boundsInfo.Position.Value;
                    rotation = boundsInfo.Rotation;
                    size = boundsInfo.Size.Value;
                    return true;
                }

                if (boundsInfo.Min.HasValue && boundsInfo.Max.HasValue)
                {
                    size = boundsInfo.Max.Value - boundsInfo.Min.Value;
                    // Gives the bottom centre: half the size along x and z, with Min.y kept. For
                    // example, Min (0,0,0) and Max (2,1,4) give size (2,1,4) and position (1,0,2).
                    position = boundsInfo.Min.Value + new Vector3(size.x / 2, 0, size.z / 2);
                    rotation = boundsInfo.Rotation;
                    return true;
                }
            }

            position = default;
            rotation = default;
            size = default;
            return false;
        }
    }
}
