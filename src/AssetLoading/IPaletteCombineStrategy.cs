/*
 * Declares a Combine step taking a mesh, palette, asset info and variant key, plus an
 * argument-free ApplyPalette.
 */
using UnityEngine;

namespace QuateRel.AssetLoading
{
    public interface IPaletteCombineStrategy
    {
        void Combine(Mesh mesh, Palette palette, AssetInfo assetInfo, string variantKey);

        void ApplyPalette();
    }
}
