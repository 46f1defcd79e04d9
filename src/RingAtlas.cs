/*
 * A fixed grid of equal, padded slots on a render texture, filled round-robin. A new path takes
 * the next slot and evicts the path that held it; its image is then downloaded and blitted in by
 * RingAtlasManager. Paths already present return their cached sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
	public class RingAtlas : IDisposable
	{
		private readonly Dictionary<int, string> _indices = new Dictionary<int, string>();

		private readonly Vector3Int _itemSize;

		private readonly int _padding;

		private readonly Dictionary<string, RawSprite> _sprites = new Dictionary<string, RawSprite>();
		private int _index;

		private RenderTexture _texture;

		public RingAtlas(int width, int height, int itemWidth, int itemHeight, int padding)
		{
			_texture = new RenderTexture(width, height, 24);
			_texture.Create();
			_itemSize = new Vector3Int(itemWidth, itemHeight);
			_padding = padding;
		}

		public void Dispose()
		{
			_texture.Release();
			UnityEngine.Object.Destroy(_texture);
			_texture = null;
		}

		public RawSprite GetSprite(string path)
		{
			if (_sprites.TryGetValue(path, out var sprite))
				return sprite;

			// Dropping the evicted path makes a later request for it load again, instead of
			// returning a sprite that now shows another image.
			if (_indices.Remove(_index, out var oldPath))
				_sprites.Remove(oldPath);

			_indices[_index] = path;
			var slot = _index;
			var itemWidth = _itemSize.x + _padding * 2;
			var itemHeight = _itemSize.y + _padding * 2;
			// Example: a 1024x1024 texture with 64x64 items and padding 2 has 68-wide slots,
			// giving 15 columns, 15 rows and 225 slots. Index 16 sits at column 1, row 1, with
			// rect origin (70,70).
			var columnCount = _texture.width / itemWidth;
			var rowCount = _texture.height / itemHeight;
			var ix = _index % columnCount;
			var iy = _index / columnCount;
			var rectX = ix * itemWidth + _padding;
			var rectY = iy * itemHeight + _padding;
			_index = (_index + 1) % (columnCount * rowCount);
			sprite = RawSprite.Create(_texture, new RectInt(rectX, rectY, _itemSize.x, _itemSize.y));
			_sprites[path] = sprite;

			LazyManager<RingAtlasManager>.Current.DownloadAndBlit(path, _texture, sprite,
				() => _indices.TryGetValue(slot, out var slotPath) && slotPath == path);
			return sprite;
		}
	}
}
