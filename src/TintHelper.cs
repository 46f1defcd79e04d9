/*
 * Gives the renderer the shared palette material, or a cached tinted copy when a color is given or
 * white mode is ignored.
 */
using UnityEngine;

namespace QuateRel
{
    public static class TintHelper
    {
        public static void SetTint(MeshRenderer renderer, Color? color, bool ignoreWhiteMode)
        {
            var templateMaterial = Manager<AssetLibrary>.Current.PaletteMaterial;

            renderer.sharedMaterial = color != null || ignoreWhiteMode
                ? LazyManager<TintMaterialCache>.Current.Get(templateMaterial, color, ignoreWhiteMode)
                : templateMaterial;
        }
    }
}
