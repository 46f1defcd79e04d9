/*
 * Imports a stack-storage asset by reading its surrogate data and registering one storage per
 * listed item; the import returns null instead of an asset object. Each storage gets its mesh and
 * the shared bounds. Padding, spacing and resolution are each taken from the item entry, then the
 * fallback entry, then the asset-wide value, then a default. Resolution components left at zero or
 * below are then filled from a grid estimate built from the mesh's proportions and the free space
 * inside the bounds.
 */
using Newtonsoft.Json;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.AssetManagement;
using QuateRel.Serialization;

namespace QuateRel.Storages.AssetLoading
{
    public class StackItemStorageCollectionAssetHandler : ItemStorageCollectionAssetHandler
    {
        private const float DefaultSpacing = 0.03f;

        public override string Extension => "stackstorages";

        protected internal override object Import(AssetInfo assetInfo)
        {
            var surrogate = LoadData<StackItemStorageCollectionAssetSurrogate>(assetInfo, null, null);
            BoundsInfo.TryGetValues(
                surrogate.Bounds,
                out var position,
                out var rotation,
                out var size);
            foreach (var (item, itemInfo, fallbackItemInfo) in GetItems<StackItemStorageCollectionAssetSurrogate.ItemInfo>(surrogate.ItemGroups, surrogate.Items))
            {
                var storage = CreateStorage<StackItemStorage, StackItemStorageSharedData>(
                    assetInfo,
                    surrogate,
                    item,
                    itemInfo,
                    fallbackItemInfo,
                    out var sharedData);
                // A mesh URI from the item or fallback entry wins; otherwise the item's own mesh
                // under the asset's MeshTag is used.
                var meshUri = itemInfo?.MeshUri ?? fallbackItemInfo?.MeshUri;
                sharedData.Mesh = meshUri != null
                    ? LazyManager<MeshVariantManager>.Current.Get(meshUri)
                    : item.Meshes[surrogate.MeshTag];
                sharedData.Position = position;
                sharedData.Rotation = rotation;
                sharedData.Size = size;
                // Legacy assets default to zero padding; other assets get DefaultSpacing on x and
                // z only.
                sharedData.Padding = itemInfo?.Padding ?? fallbackItemInfo?.Padding ?? surrogate.Padding ?? GetDefaultPadding(surrogate.Legacy);
                sharedData.Spacing = itemInfo?.Spacing ?? fallbackItemInfo?.Spacing ?? surrogate.Spacing ?? GetDefaultSpacing();
                // The default resolution is -1 on every axis, which MergeResolution treats as
                // unset.
                sharedData.Resolution = itemInfo?.Resolution ?? fallbackItemInfo?.Resolution ?? surrogate.Resolution ?? GetDefaultResolution();
                sharedData.Resolution = MergeResolution(
                    sharedData.Resolution,
                    GetFallbackResolution(
                        sharedData.Mesh,
                        sharedData.Size,
                        sharedData.Padding,
                        sharedData.Spacing));
                LazyManager<StorageManager>.Current.Register(storage);
            }
            return null;
        }

        private Vector3 GetDefaultPadding(bool legacy)
        {
            if (legacy)
            {
                return Vector3.zero;
            }
            return new Vector3(DefaultSpacing, 0f, DefaultSpacing);
        }

        private Xyz GetDefaultResolution()
        {
            return new Xyz(-1, -1, -1);
        }

        private Vector3 GetDefaultSpacing()
        {
            return new Vector3(DefaultSpacing, DefaultSpacing, DefaultSpacing);
        }

        /// <summary>
        /// Usable space is the size minus padding on both sides, plus one spacing, because n items
        /// need only n-1 gaps. Items are taken as 0.3 on their longest side. For example, size x 1,
        /// padding 0.03 and spacing 0.03 give 1-0.06+0.03=0.97, and 0.97/(0.3+0.03)≈2.94 rounds to
        /// 3 along x.
        /// </summary>
        private Xyz GetFallbackResolution(Mesh mesh, Vector3 size, Vector3 padding, Vector3 spacing)
        {
            int Round(float value)
            {
                // Clamped so each axis holds at least one item.
                return Mathf.Max(Mathf.RoundToInt(value), 1);
            }

            size -= padding * 2f;
            size += spacing;
            var itemSize = GetNormalizedMeshSize(mesh) * 0.3f;
            var resolutionX = Round(size.x / (itemSize.x + spacing.x));
            var resolutionZ = Round(size.z / (itemSize.z + spacing.z));
            // Rescales the item so exactly resolutionX items fill the width. Continuing the
            // example, (0.97/3-0.03)/0.3≈0.978, and y is then counted with that scaled height.
            itemSize *= (size.x / resolutionX - spacing.x) / itemSize.x;
            var resolutionY = Round(size.y / (itemSize.y + spacing.y));
            return new Xyz(resolutionX, resolutionY, resolutionZ);
        }

        private Vector3 GetNormalizedMeshSize(Mesh mesh)
        {
            // Dividing by the largest dimension makes the longest side 1; swapping x and z then
            // sets the mesh's depth against the storage's width.
            var normalized = mesh.bounds.size / mesh.bounds.size.Max();
            Helper.Swap(ref normalized.x, ref normalized.z);
            return normalized;
        }

        /// <summary>
        /// Only components at zero or below are replaced, so (4,-1,-1) with fallback (3,2,5) gives
        /// (4,2,5).
        /// </summary>
        private Xyz MergeResolution(Xyz resolution, Xyz fallbackResolution)
        {
            for (var i = 0; i < 3; i++)
            {
                if (resolution[i] <= 0)
                {
                    resolution[i] = fallbackResolution[i];
                }
            }
            return resolution;
        }
    }
}
