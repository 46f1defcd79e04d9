/*
 * Per-asset data shared by every heap storage made for one item: the mesh, the debug bounds drawn
 * as a gizmo, and the keyframes the renderer interpolates.
 */
using UnityEngine;

namespace QuateRel.Storages
{
    public class HeapItemStorageSharedData : StorageSharedData
    {
        public Vector3 DebugPosition { get; set; }
        public Vector3 DebugRotation { get; set; }
        public Vector3 DebugSize { get; set; }
        /// <summary>
        /// Sorted by ascending Time, which the renderer compares against Count divided by Capacity.
        /// </summary>
        public Keyframe[] Keyframes { get; set; }
        public Mesh Mesh { get; set; }

        public struct Keyframe
        {
            public Keyframe(float time, Vector3 position, Vector3 rotation, float sizeX, float sizeZ, float scaleY)
            {
                Time = time;
                Position = position;
                Rotation = rotation;
                SizeX = sizeX;
                SizeZ = sizeZ;
                ScaleY = scaleY;
            }

            public Vector3 Position { get; set; }
            public Vector3 Rotation { get; set; }
            public float ScaleY { get; set; }
            public float SizeX { get; set; }
            public float SizeZ { get; set; }
            public float Time { get; set; }
        }
    }
}
