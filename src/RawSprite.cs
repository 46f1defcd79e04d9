/*
 * Describes a sub-rectangle of a RenderTexture in pixels and converts it to the normalised UV
 * rectangle that a RawImage expects.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace QuateRel
{
    public readonly struct RawSprite
    {
        [NotNull]
        public RenderTexture Texture { get; }
        public RectInt PixelRect { get; }

        private RawSprite([NotNull] RenderTexture texture, RectInt pixelRect)
        {
            // Rejects a null texture up front, so UVRect can always read its size.
            Texture = texture ?? throw new System.ArgumentNullException(nameof(texture));
            PixelRect = pixelRect;
        }

        /// <summary>
        /// Divides each pixel coordinate by the texture size; for a 256x128 texture and PixelRect
        /// (64, 0, 32, 32) this gives (0.25, 0, 0.125, 0.25).
        /// </summary>
        public Rect UVRect
        {
            get
            {
                var textureWidth = (float)Texture.width;
                var textureHeight = (float)Texture.height;
                return new Rect(
                    PixelRect.x / textureWidth, 
                    PixelRect.y / textureHeight, 
                    PixelRect.width / textureWidth, 
                    PixelRect.height / textureHeight);
            }
        }

        /// <summary>
        /// Public factory for the private constructor, with the same null check.
        /// </summary>
        public static RawSprite Create(RenderTexture texture, RectInt pixelRect) => new RawSprite(texture, pixelRect);
    }
}
