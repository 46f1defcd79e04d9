using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Switches shader keywords on a material from a bool.
    /// </summary>
    public static class MaterialExtensions
    {
        public static void ToggleKeyword(this Material material, string keyword, bool enabled)
        {
            if (enabled)
            {
                material.EnableKeyword(keyword);
            }
            else
            {
                material.DisableKeyword(keyword);
            }
        }

        /// <summary>
        /// For a shader option made of two keywords, one for each state: exactly one of them is
        /// left enabled.
        /// </summary>
        public static void ToggleKeyword(this Material material, string onKeyword, string offKeyword, bool enabled)
        {
            material.ToggleKeyword(onKeyword, enabled);
            material.ToggleKeyword(offKeyword, !enabled);
        }
    }
}
