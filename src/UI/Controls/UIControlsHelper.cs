/*
 * Creates a Material from the shader on first use and stores it in the caller's field, so later
 * calls return the stored instance.
 */
using UnityEngine;

namespace QuateRel.UI.Controls
{
    public static class UIControlsHelper
    {
        public static Material GetCachedMaterial(ref Material field, Shader shader)
        {
            return field ?? (field = new Material(shader));
        }
    }
}
