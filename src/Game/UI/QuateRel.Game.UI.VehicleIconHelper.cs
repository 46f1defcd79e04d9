/*
 * Lays out a row of vehicle unit icons as RawImage children of a parent. The recipe and unit-list
 * overloads turn units into icon keys (asset, flip and livery) in the shared static key list. The
 * key overload then asks IconRenderer for icons fitted to a width. The private overload sizes and
 * places one image per icon, reusing existing children by index and hiding any extra ones. Both
 * static lists are cleared at the start of each call, so their contents are only valid until the
 * next call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Tracks;

namespace QuateRel.Game.UI
{
	// Token: 0x020004D2 RID: 1234
	public static class VehicleIconHelper
	{
		// Token: 0x06001A1D RID: 6685 RVA: 0x000B6740 File Offset: 0x000B4940
		public static VehicleIconHelper.ArrangeResult Arrange(VehicleRecipe recipe, RectTransform parent, float pixelsPerWorldUnit, float? maxWidth = null, string overrideLivery = null)
		{
			// Clears whatever the previous call left in the shared key list.
			VehicleIconHelper._keys.Clear();
			ImmutableList<VehicleRecipeSectionUnit> immutableList = recipe.Flatten();
			for (int i = 0; i < immutableList.Count; i++)
			{
				VehicleRecipeSectionUnit recipeUnit = immutableList[i];
				VehicleUnit unit = recipeUnit.Unit;
				VehicleUnitLivery livery;
				// The override livery is used only if it is non-null and the unit's shared data
				// has a livery with that name. Otherwise the unit's own livery is kept; for
				// example, an override naming a missing livery falls back to the unit's livery
				// name.
				VehicleIconHelper._keys.Add(new IconRenderer.VehicleUnitIconKey
				{
					AssetId = unit.AssetId,
					Flipped = recipeUnit.Flipped,
					Livery = ((overrideLivery == null || !unit.SharedData.Liveries.TryGetByName(overrideLivery, out livery)) ? unit.LiveryName : overrideLivery)
				});
			}
			// The key overload does not clear the key list, only the icon list, so the keys
			// collected here pass through unchanged.
			return VehicleIconHelper.Arrange(VehicleIconHelper._keys, parent, pixelsPerWorldUnit, maxWidth);
		}

		// Token: 0x06001A1E RID: 6686 RVA: 0x000B681C File Offset: 0x000B4A1C
		public static VehicleIconHelper.ArrangeResult Arrange(ImmutableList<VehicleUnit> units, RectTransform parent, float pixelsPerWorldUnit, float? maxWidth = null)
		{
			VehicleIconHelper._keys.Clear();
			for (int i = 0; i < units.Count; i++)
			{
				VehicleUnit unit = units[i];
				// Here the flip comes from the unit itself, whereas the recipe overload takes it
				// from the recipe entry.
				VehicleIconHelper._keys.Add(new IconRenderer.VehicleUnitIconKey
				{
					AssetId = unit.AssetId,
					Flipped = unit.Flipped,
					Livery = unit.LiveryName
				});
			}
			return VehicleIconHelper.Arrange(VehicleIconHelper._keys, parent, pixelsPerWorldUnit, maxWidth);
		}

		// Token: 0x06001A1F RID: 6687 RVA: 0x000B68B4 File Offset: 0x000B4AB4
		public static VehicleIconHelper.ArrangeResult Arrange(List<IconRenderer.VehicleUnitIconKey> keys, RectTransform parent, float pixelsPerWorldUnit, float? maxWidth = null)
		{
			VehicleIconHelper._icons.Clear();
			// The width limit is maxWidth when it is given, otherwise the parent's rect width; for
			// example, a null limit with a 400-wide parent gives 400. The renderer fills the icon
			// list and reports the sprite scale and whether the row was clipped.
			IconRenderer.GetVehicleUnitIconsResult vehicleUnitIcons = LazyManager<IconRenderer>.Current.GetVehicleUnitIcons(keys, VehicleIconHelper._icons, pixelsPerWorldUnit, (maxWidth != null) ? maxWidth.GetValueOrDefault() : parent.rect.width);
			float width;
			float height;
			// The reported width and height are measured from the placed icons, not taken from the
			// limit.
			VehicleIconHelper.Arrange(VehicleIconHelper._icons, parent, vehicleUnitIcons.SpriteScale, out width, out height);
			return new VehicleIconHelper.ArrangeResult
			{
				Clipped = vehicleUnitIcons.Clipped,
				Width = width,
				Height = height,
				FirstIcon = vehicleUnitIcons.FirstIcon,
				Scale = vehicleUnitIcons.SpriteScale
			};
		}

		// Token: 0x06001A20 RID: 6688 RVA: 0x000B6948 File Offset: 0x000B4B48
		private static void Arrange(List<IconRenderer.VehicleUnitIcon> icons, Transform parent, float scale, out float width, out float height)
		{
			int i = 0;
			width = 0f;
			height = 0f;
			while (i < icons.Count)
			{
				IconRenderer.VehicleUnitIcon vehicleUnitIcon = icons[i];
				// Size in UI units is the sprite's pixel size times the scale. For example, 100x40
				// pixels at scale 0.5 gives 50x20.
				Vector2 vector = Helper.ToRect(vehicleUnitIcon.Sprite.PixelRect).size * scale;
				// The right edge is the position plus the part of the width to the right of the
				// pivot. For example, position 30, width 50 and pivot x 0.5 give 55. The overall
				// width is the largest such edge.
				width = Mathf.Max(width, vehicleUnitIcon.Position + vector.x * (1f - vehicleUnitIcon.Pivot.x));
				// The overall height is the height of the tallest icon.
				height = Mathf.Max(height, vector.y);
				RawImage orCreateRawImage = VehicleIconHelper.GetOrCreateRawImage(i, parent);
				orCreateRawImage.uvRect = vehicleUnitIcon.Sprite.UVRect;
				RectTransform rectTransform = orCreateRawImage.rectTransform;
				rectTransform.pivot = vehicleUnitIcon.Pivot;
				rectTransform.sizeDelta = vector;
				// Each icon is placed along x only, with y fixed at 0. Newly created images are
				// anchored at their parent's lower-left corner.
				rectTransform.anchoredPosition = new Vector2(vehicleUnitIcon.Position, 0f);
				orCreateRawImage.texture = vehicleUnitIcon.Sprite.Texture;
				i++;
			}
			// The index continues from the icon count, and leftover children are deactivated
			// rather than destroyed so later calls can reuse them. For example, 5 children and 3
			// icons hide children 3 and 4.
			for (int j = parent.childCount; i < j; i++)
			{
				parent.GetChild(i).SetActiveFast(false);
			}
		}

		// Token: 0x06001A21 RID: 6689 RVA: 0x000B6A7C File Offset: 0x000B4C7C
		private static RawImage GetOrCreateRawImage(int i, Transform parent)
		{
			// An existing child at this index is reused and reactivated, since an earlier call may
			// have hidden it.
			if (i < parent.childCount)
			{
				Component child = parent.GetChild(i);
				child.SetActiveFast(true);
				return child.GetComponent<RawImage>();
			}
			RawImage rawImage = new GameObject("Icon").AddComponent<RawImage>();
			// Passing false keeps local layout values instead of the world position.
			rawImage.transform.SetParent(parent, false);
			// Icons are excluded from raycasts, so clicks pass through them.
			rawImage.raycastTarget = false;
			RectTransform rectTransform = rawImage.rectTransform;
			// Anchors at (0,0) make anchoredPosition measured from the parent's lower-left corner.
			rectTransform.anchorMin = default(Vector2);
			rectTransform.anchorMax = default(Vector2);
			return rawImage;
		}

		// Token: 0x04001113 RID: 4371
		private static readonly List<IconRenderer.VehicleUnitIcon> _icons = new List<IconRenderer.VehicleUnitIcon>();

		// Token: 0x04001114 RID: 4372
		private static readonly List<IconRenderer.VehicleUnitIconKey> _keys = new List<IconRenderer.VehicleUnitIconKey>();

		// Token: 0x020004D3 RID: 1235
		public struct ArrangeResult
		{
			// Token: 0x04001115 RID: 4373
			public bool Clipped;

			// Token: 0x04001116 RID: 4374
			public IconRenderer.VehicleUnitIcon FirstIcon;

			// Token: 0x04001117 RID: 4375
			public float Height;

			// Token: 0x04001118 RID: 4376
			public float Width;

			// Token: 0x04001119 RID: 4377
			public float Scale;
		}
	}
}
