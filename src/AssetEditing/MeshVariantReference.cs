using System;
using QuateRel.AssetLoading;

namespace QuateRel.AssetEditing
{
    /// <summary>
    /// Names one variant of a mesh asset, as the paint tool tracks edits per variant. Two
    /// references to the same asset and variant are equal. ToUri gives the "uri#variant" form that
    /// MeshVariantManager looks meshes up by.
    /// </summary>
    public sealed class MeshVariantReference : IEquatable<MeshVariantReference>
    {
        public MeshVariantReference(AssetInfo assetInfo, string variantKey)
        {
            AssetInfo = assetInfo ?? throw new ArgumentNullException(nameof(assetInfo));
            VariantKey = variantKey ?? throw new ArgumentNullException(nameof(variantKey));
        }

        public AssetInfo AssetInfo { get; }

        public string VariantKey { get; }

        public bool Equals(MeshVariantReference other)
        {
            return other != null && AssetInfo.Uri == other.AssetInfo.Uri && VariantKey == other.VariantKey;
        }

        public override bool Equals(object obj) => Equals(obj as MeshVariantReference);

        public override int GetHashCode() => HashCode.Combine(AssetInfo.Uri, VariantKey);

        public override string ToString() => ToUri();

        public string ToUri() => AssetInfo.Uri + "#" + VariantKey;
    }
}
