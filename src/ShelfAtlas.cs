/*
 * Packs rectangles into a series of render textures using shelf packing and returns each placement
 * as a sprite. Allocate first tries to continue the current shelf to the right, then tries to open
 * a new shelf below the tallest item so far, and only then starts a fresh texture. _x and _y hold
 * the last placement set by TryAllocate. _maxX and _maxY track the right edge of the current shelf
 * and the lowest bottom edge reached, both including padding. Every texture created is kept so
 * that Dispose and WritePNG can reach it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
    public class ShelfAtlas : IDisposable
    {
        private readonly Color? _clearColor;

        private readonly int _height;
        private readonly int _padding;
        private readonly int _width;
        private readonly List<RenderTexture> _textures = new List<RenderTexture>();

        /// <summary>
        /// Example with a 256-wide texture and padding 2: a 100x50 rect goes at (2,2), which leaves
        /// _maxX 104 and _maxY 54. A second one goes at (104,2), which leaves _maxX 206. A third
        /// fails at x 206 because 206+100+2 &gt; 256, so it opens a new shelf at (2,54).
        /// </summary>
        private int _maxX;
        private int _maxY;

        private RenderTexture _texture;
        private int _x;
        private int _y;

        public ShelfAtlas(int width, int height, int padding, Color? clearColor)
        {
            _width = width;
            _height = height;
            _padding = padding;
            _clearColor = clearColor;
        }

        public RawSprite Allocate(int width, int height)
        {
            if (_texture == null || !TryAllocate(_maxX, _y, width, height))
            {
                // A new shelf starts at the left padding, so _maxX drops back to _padding before
                // it grows again below.
                if (_texture != null && TryAllocate(_padding, _maxY, width, height))
                {
                    _maxX = _x;
                }
                else if (TryAllocate(_padding, _padding, width, height))
                {
                    // Reached when there is no texture yet or the current one is full; the rect is
                    // placed at (padding, padding) of the new texture.
                    _texture = new RenderTexture(_width, _height, 0, RenderTextureFormat.ARGB32)
                    {
                        wrapMode = TextureWrapMode.Clamp,
                        antiAliasing = 1,
                        depthStencilFormat = UnityEngine.Experimental.Rendering.GraphicsFormat.None,
                        useMipMap = true,
                        mipMapBias = -0.5f
                    };

                    _texture.Create();

                    if (_clearColor != null)
                    {
                        var previousRenderTexture = RenderTexture.active;

                        RenderTexture.active = _texture;
                        GL.Clear(false, true, _clearColor.Value);
                        RenderTexture.active = previousRenderTexture;
                    }

                    _textures.Add(_texture);
                    _maxX = _x;
                    _maxY = _y;
                }
                else
                {
                    // Thrown only when the rect plus padding does not fit even an empty texture.
                    throw new InvalidOperationException($"Can't allocate: {width}x{height}");
                }
            }

            _maxX = Mathf.Max(_maxX, _x + width + _padding);
            _maxY = Mathf.Max(_maxY, _y + height + _padding);

            return RawSprite.Create(_texture, new RectInt(_x, _y, width, height));
        }

        public void Dispose()
        {
            // Each texture is both released and destroyed, and the list is emptied.
            foreach (var texture in _textures)
            {
                texture.Release();
                UnityEngine.Object.Destroy(texture);
            }

            _textures.Clear();
        }

        public void WritePNG(string filenameFormat)
        {
            // RenderTexture.active is saved before the writes and restored afterwards, so callers
            // see it unchanged; file i is named from filenameFormat with index i.
            var previousRenderTexture = RenderTexture.active;

            for (var i = 0; i < _textures.Count; i++)
            {
                var filename = StringHelper.Format(filenameFormat, i);
                Helper.WritePNG(_textures[i], filename);
            }

            RenderTexture.active = previousRenderTexture;
        }

        private bool TryAllocate(int x, int y, int width, int height)
        {
            // A rect fits only if it leaves room for one trailing padding inside the texture; _x
            // and _y change only on success.
            if (x + width + _padding <= _width && y + height + _padding <= _height)
            {
                _x = x;
                _y = y;

                return true;
            }

            return false;
        }
    }
}
