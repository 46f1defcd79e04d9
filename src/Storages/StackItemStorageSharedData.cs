/*
 * Layout read by the stack renderer: placement, footprint size, padding, spacing, and the grid
 * resolution passed to the mesh generator.
 */
using UnityEngine;

namespace QuateRel.Storages
{
    public class StackItemStorageSharedData : StorageSharedData
    {
        public Mesh Mesh { get; set; }
        public Vector3 Padding { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Rotation { get; set; }
        public Vector3 Size { get; set; }
        public Vector3 Spacing { get; set; }
        public Xyz Resolution { get; set; }
    }
}
