/*
 * Imports a heap storage collection. It reads the file, builds one keyframe list that maps fill
 * ratio to pose, then creates and registers one heap storage for each resolved item. Each storage
 * gets the keyframes, the debug bounds and a mesh. When bounds are absent, position, rotation and
 * size stay zero.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;

namespace QuateRel.Storages.AssetLoading
{
    public class HeapItemStorageCollectionAssetHandler : ItemStorageCollectionAssetHandler
    {
        public override string Extension => "heapstorages";

        protected internal override object Import(AssetInfo assetInfo)
        {
            var surrogate = LoadData<HeapItemStorageCollectionAssetSurrogate>(assetInfo);
            BoundsInfo.TryGetValues(surrogate.Bounds, out var position, out var rotation, out var size);

            var keyframes = new List<HeapItemStorageSharedData.Keyframe>();
            if (surrogate.Keyframes != null)
            {
                // The renderer interpolates between consecutive keyframes, so one keyframe would
                // give it no segment. The dictionary keys are times, sorted ascending here.
                AssetHandlerHelper.Assert(surrogate.Keyframes.Count > 1, "At least 2 keyframes required.");

                keyframes.AddRange(surrogate.Keyframes.OrderBy(x => x.Key)
                    .Select(x => new HeapItemStorageSharedData.Keyframe(x.Key, x.Value.Position, x.Value.Rotation,
                        x.Value.SizeX, x.Value.SizeZ, x.Value.ScaleY)));
            }
            else
            {
                // The default curve is empty and flat at 0, reaches the full footprint at half
                // height by 0.2, and at 1.0 is raised by size.y minus 0.05 (never below zero) at
                // full height scale.
                keyframes.Add(new HeapItemStorageSharedData.Keyframe(0.0f, position, rotation, 0.0f, 0.0f, 0.0f));
                keyframes.Add(new HeapItemStorageSharedData.Keyframe(0.2f, position, rotation, size.x, size.z, 0.5f));
                keyframes.Add(new HeapItemStorageSharedData.Keyframe(1.0f,
                    position + new Vector3(0, Mathf.Max(size.y - 0.05f, 0.0f), 0), rotation, size.x, size.z, 1.0f));
            }

            foreach (var (item, itemInfo, defaultItemInfo) in GetItems(surrogate.ItemGroups, surrogate.Items))
            {
                var storage = CreateStorage<HeapItemStorage, HeapItemStorageSharedData>(assetInfo, surrogate, item,
                    itemInfo, defaultItemInfo, out var sharedData);
                sharedData.DebugPosition = position;
                sharedData.DebugRotation = rotation;
                sharedData.DebugSize = size;
                // ToArray gives each storage its own array holding the same keyframe values.
                sharedData.Keyframes = keyframes.ToArray();

                // The item's own mesh URI comes before its group's URI. With neither, the mesh is
                // found on the item by MeshTag.
                var uri = itemInfo?.MeshUri ?? defaultItemInfo?.MeshUri;
                sharedData.Mesh = uri != null
                    ? LazyManager<MeshVariantManager>.Current.Get(uri)
                    : item.Meshes[surrogate.MeshTag];

                LazyManager<StorageManager>.Current.Register(storage);
            }

            return null;
        }
    }
}
