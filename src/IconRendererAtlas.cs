/*
 * Packs rectangular pixel regions, copied from the active render target, into large atlas textures
 * using rows of slots. ReadSprite looks for a free slot first to the right on the current row,
 * then at the start of a new row below, then in a fresh texture. It copies the pixels there and
 * returns a sprite over that region. Each copy marks this atlas dirty with the IconRenderer
 * manager, and Invalidate applies the pending pixel changes on every texture created so far.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
    public class IconRendererAtlas
    {
        private readonly int _height;
        private readonly int _margin;
        private readonly int _width;
        /// <summary>
        /// _maxX is the x where the next slot on the current row may start, and _maxY is the lowest
        /// free y below all rows so far, margin included; _offsetX and _offsetY hold the last slot
        /// chosen.
        /// </summary>
        private int _maxX;
        private int _maxY;
        private int _offsetX;
        private int _offsetY;
        private Texture2D _texture;

        private readonly List<Texture2D> _textures = new List<Texture2D>();

        public IconRendererAtlas(int width, int height, int margin)
        {
            _width = width;
            _height = height;
            _margin = margin;
        }

        public IconRendererAtlas(int width = 2048, int margin = 4)
            : this(width, width, margin)
        {
        }

        /// <summary>
        /// Texture2D.ReadPixels changes only CPU-side pixels, so Apply must run before the new
        /// icons show on the GPU.
        /// </summary>
        public void Invalidate()
        {
            foreach (var texture in _textures)
            {
                texture.Apply();
            }
        }

        public void ReadPixels(Sprite sprite)
        {
            var r = sprite.rect;

            ReadPixels(
                sprite.texture,
                (int) r.width,
                (int) r.height,
                (int) r.x,
                (int) r.y);
        }

        public Sprite ReadSprite(int width, int height)
        {
            // Example with a 2048 atlas and margin 4: the first 64x64 icon creates a texture at
            // (4,4) and leaves _maxX = _maxY = 72, so the next 64x64 icon fits at (72,4) on the
            // same row.
            if (_texture == null || !TrySetOffset(_maxX, _offsetY, width, height))
            {
                if (_texture != null && TrySetOffset(_margin, _maxY, width, height))
                {
                    // A new row restarts at the left margin, so the row's right edge is reset to
                    // it.
                    _maxX = _offsetX;
                }
                else if (TrySetOffset(_margin, _margin, width, height))
                {
                    _texture = new Texture2D(_width, _height)
                    {
                        wrapMode = TextureWrapMode.Clamp
                    };

                    // Fills the new texture with all-zero Color32, i.e. transparent black, so
                    // unused space stays transparent.
                    _texture.SetPixels32(new Color32[_width * _height]);
                    _textures.Add(_texture);

                    _maxX = _offsetX;
                    _maxY = _offsetY;
                }
                else
                {
                    // Reached only when the size plus margins cannot fit even in an empty texture.
                    return null;
                }
            }

            _maxX = Mathf.Max(
                _maxX,
                _offsetX + width + _margin);

            _maxY = Mathf.Max(
                _maxY,
                _offsetY + height + _margin);

            ReadPixels(_texture, width, height, _offsetX, _offsetY);

            // The pivot is at the bottom-left, with 100 pixels per unit and a full-rect mesh.
            return Sprite.Create(_texture,
                new Rect(_offsetX, _offsetY, width, height),
                Vector2.zero,
                100f,
                0,
                SpriteMeshType.FullRect);
        }

        private void ReadPixels(Texture2D texture, int width, int height, int destX, int destY)
        {
            // Copies the width x height block at the bottom-left of the active render target to
            // (destX, destY) in the texture.
            texture.ReadPixels(new Rect(0, 0, width, height), destX, destY);

            LazyManager<IconRenderer>.Current.MarkDirty(this);
        }

        private bool TrySetOffset(int x, int y, int width, int height)
        {
            // Margin space is required past the right and top edges as well as before the slot.
            if (x + width + _margin <= _width && y + height + _margin <= _height)
            {
                _offsetX = x;
                _offsetY = y;

                return true;
            }

            return false;
        }
    }
}
