/*
 * Creates, attaches, reads back and frees a pair of same-sized render textures that a material
 * samples through its _MainTex and _SecondaryTex properties. The expected order is CreateTextures,
 * then SetTextures on a material whose two slots are empty, then GetTextures while the pair is in
 * use. ReleaseTextures comes last: it destroys both textures and empties the slots, so SetTextures
 * can be called on that material again.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace QuateRel
{
    public static class PaletteTextureHelper
    {
        /// <summary>
        /// The property ids are looked up once here and reused by every call.
        /// </summary>
        private static readonly int _mainTextureID = Shader.PropertyToID("_MainTex");
        private static readonly int _secondaryTextureID = Shader.PropertyToID("_SecondaryTex");

        public static (RenderTexture mainTexture, RenderTexture secondaryTexture) CreateTextures(int resolution, int scale = 4)
        {
            // Each side is resolution times scale, so a resolution of 64 with the default scale of
            // 4 gives two 256×256 textures.
            var layerResolution = resolution * scale;

            // The textures are color-only ARGB32 targets with no depth buffer and no mip levels.
            var descriptor = new RenderTextureDescriptor(layerResolution, layerResolution, RenderTextureFormat.ARGB32)
            {
                depthBufferBits = 0,
                useMipMap = false,
                autoGenerateMips = false
            };

            // Point filtering keeps each texel sharp when sampled, and Create allocates the
            // texture now rather than on first use.
            var mainTexture = new RenderTexture(descriptor) { filterMode = FilterMode.Point };
            mainTexture.Create();

            var secondaryTexture = new RenderTexture(descriptor) { filterMode = FilterMode.Point };
            secondaryTexture.Create();

            return (mainTexture, secondaryTexture);
        }

        public static (RenderTexture mainTexture, RenderTexture secondaryTexture) GetTextures(
            [NotNull] Material material)
        {
            if (material == null)
            {
                throw new System.ArgumentNullException(nameof(material));
            }

            // The cast throws InvalidCastException if a slot holds a texture that is not a
            // RenderTexture; an empty slot yields null.
            var mainTexture = (RenderTexture)material.GetTexture(_mainTextureID);
            var secondaryTexture = (RenderTexture)material.GetTexture(_secondaryTextureID);

            return (mainTexture, secondaryTexture);
        }
        
        public static void ReleaseTextures([NotNull] Material material)
        {
            if (material == null)
            {
                throw new System.ArgumentNullException(nameof(material));
            }

            var (mainTexture, secondaryTexture) = GetTextures(material);
            // Unity's bool conversion skips slots that are empty or whose texture is already
            // destroyed.
            if (mainTexture)
            {
                mainTexture.Release();
                Object.Destroy(mainTexture);
            }

            if (secondaryTexture)
            {
                secondaryTexture.Release();
                Object.Destroy(secondaryTexture);
            }

            // Clearing both slots is what lets a later SetTextures call on this material pass its
            // check.
            material.SetTexture(_mainTextureID, null);
            material.SetTexture(_secondaryTextureID, null);
        }

        public static void SetTextures([NotNull] Material material, RenderTexture mainTexture, RenderTexture secondaryTexture)
        {
            if (material == null)
            {
                throw new System.ArgumentNullException(nameof(material));
            }

            // Neither slot may be overwritten while it holds something, so the previous pair must
            // go through ReleaseTextures first.
            if (material.GetTexture(_mainTextureID) != null || material.GetTexture(_secondaryTextureID) != null)
            {
                throw new System.InvalidOperationException("Material already has textures set. Possible resource leak.");
            }

            material.SetTexture(_mainTextureID, mainTexture);
            material.SetTexture(_secondaryTextureID, secondaryTexture);
        }

    }
}
