// Stand-in for the Unity engine: DataUtility (UnityEngine.Sprites), a sprite's UV rectangles and padding.
namespace UnityEngine.Sprites {
	public static class DataUtility {
		// The sprite's rectangle in its texture, as (xMin, yMin, xMax, yMax) in UV space.
		public static Vector4 GetOuterUV(Sprite sprite) {
			if (sprite == null || sprite.texture == null || sprite.texture.width == 0 || sprite.texture.height == 0) return new Vector4(0f, 0f, 1f, 1f);
			Rect r = sprite.textureRect;
			float w = sprite.texture.width, h = sprite.texture.height;
			return new Vector4(r.xMin / w, r.yMin / h, r.xMax / w, r.yMax / h);
		}

		// The rectangle inside the sprite's borders, in UV space.
		public static Vector4 GetInnerUV(Sprite sprite) {
			if (sprite == null || sprite.texture == null || sprite.texture.width == 0 || sprite.texture.height == 0) return new Vector4(0f, 0f, 1f, 1f);
			Rect r = sprite.textureRect;
			Vector4 b = sprite.border;
			float w = sprite.texture.width, h = sprite.texture.height;
			return new Vector4((r.xMin + b.x) / w, (r.yMin + b.y) / h, (r.xMax - b.z) / w, (r.yMax - b.w) / h);
		}

		// Transparent margins trimmed off the sprite: none, since sprites here keep their full rectangle.
		public static Vector4 GetPadding(Sprite sprite) { return Vector4.zero; }
	}
}
