/*
 * Deserialized form of a stack-storage asset, with optional asset-wide and per-item overrides for
 * padding, spacing and resolution. Older assets describe placement through separate position,
 * rotation and size fields. After deserialization these are folded into Bounds and the asset is
 * marked Legacy. The ShouldSerialize methods keep Json.NET from writing the old fields back out.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using UnityEngine;
using QuateRel.AssetLoading;

namespace QuateRel.Storages.AssetLoading
{
    public class StackItemStorageCollectionAssetSurrogate : StorageCollectionAssetSurrogateBase
    {
        /// <summary>
        /// Stays null unless a Size value is read, which lets OnDeserialized tell whether Size was
        /// present.
        /// </summary>
        private Vector3? _size;

        public BoundsInfo Bounds { get; set; }
        public Dictionary<string, ItemInfo> ItemGroups { get; set; }
        public Dictionary<string, ItemInfo> Items { get; set; }

        /// <summary>
        /// Legacy is set only by OnDeserialized and is not read from the file.
        /// </summary>
        [JsonIgnore]
        public bool Legacy { get; set; }

        public string MeshTag { get; set; }
        public Vector3? Padding { get; set; }

        [Obsolete]
        public Vector3 Position { get; set; }

        public Xyz? Resolution { get; set; }

        [Obsolete]
        public Vector3 Rotation { get; set; }

        [Obsolete]
        public Vector3 Size
        {
            get => _size.GetValueOrDefault();
            set => _size = value;
        }

        [Obsolete]
        public float SizeX { get; set; }

        [Obsolete]
        public float SizeZ { get; set; }

        public Vector3? Spacing { get; set; }

        public bool ShouldSerializePosition() => false;
        public bool ShouldSerializeRotation() => false;
        public bool ShouldSerializeSize() => false;
        public bool ShouldSerializeSizeX() => false;
        public bool ShouldSerializeSizeZ() => false;

        [Obsolete]
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (_size == null)
            {
                // When Size is absent, SizeX is used for both x and y, so SizeX 2 and SizeZ 1 give
                // (2,2,1).
                _size = new Vector3(SizeX, SizeX, SizeZ);
            }
            // Only assets without Bounds are marked legacy, which makes the handler default their
            // padding to zero.
            if (Bounds == null)
            {
                Bounds = new BoundsInfo
                {
                    Position = Position,
                    Rotation = Rotation,
                    Size = Size
                };
                Legacy = true;
            }
        }

        public class ItemInfo : ItemInfoBase
        {
            public string MeshUri { get; set; }
            public Vector3? Padding { get; set; }
            public Xyz? Resolution { get; set; }
            public Vector3? Spacing { get; set; }
        }
    }
}
