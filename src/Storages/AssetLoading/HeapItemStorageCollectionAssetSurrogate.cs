/*
 * Deserialized contents of a heap storage collection file: the bounds, per-item and per-group
 * settings, an optional keyframe map keyed by fill time, and a mesh tag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Storages.AssetLoading
{
    public class HeapItemStorageCollectionAssetSurrogate : StorageCollectionAssetSurrogateBase
    {
        public BoundsInfo Bounds { get; set; }

        public Dictionary<string, ItemInfo> ItemGroups { get; set; }
        public Dictionary<string, ItemInfo> Items { get; set; }
        public Dictionary<float, Keyframe> Keyframes { get; set; }
        public string MeshTag { get; set; }

        public class ItemInfo : ItemInfoBase
        {
            /// <summary>
            /// When set, this is used instead of the MeshTag lookup for this item or group.
            /// </summary>
            public string MeshUri { get; set; }
        }

        public class Keyframe
        {
            public Vector3 Position { get; set; }
            public Vector3 Rotation { get; set; }
            public float ScaleY { get; set; }
            public float SizeX { get; set; }
            public float SizeZ { get; set; }
        }
    }
}
