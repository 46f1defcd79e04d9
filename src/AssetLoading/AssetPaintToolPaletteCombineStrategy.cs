/*
 * Forwards palette application and mesh combining to the current AssetPaintToolManager, keeping no
 * state of its own, so code using IPaletteCombineStrategy reaches that manager.
 */
using UnityEngine;

namespace QuateRel.AssetLoading
{
    public class AssetPaintToolPaletteCombineStrategy : IPaletteCombineStrategy
    {
        public void ApplyPalette()
        {
            LazyManager<QuateRel.AssetEditing.AssetPaintToolManager>.Current.ApplyPalette();
        }

        public void Combine(Mesh mesh, Palette palette, AssetInfo assetInfo, string variantKey)
        {
            LazyManager<QuateRel.AssetEditing.AssetPaintToolManager>.Current.Combine(mesh, palette, assetInfo, variantKey);
        }
    }
}
