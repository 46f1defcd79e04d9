/*
 * Tells each active child of a scroll view's content whether it overlaps the viewport, through an
 * IScrollRectViewportAware component on that child. Update re-collects the active children every
 * frame and marks dirty when their count changes, and scrolling marks dirty as well. LateUpdate
 * then runs one check. Grid items are tested per row and other layouts item by item, using
 * screen-space bounds along the scroll axis widened by SafeArea.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.Utils;

namespace QuateRel.UI.Controls
{
	[HideFromR]
	[RequireComponent(typeof(ScrollRect))]
	public class ScrollRectViewportAwareNotifier : UIBehaviour
	{
		private readonly List<RectTransform> _items = new();
		private bool _dirty = true;

		[SerializeField]
		[Min(0)]
		private float _safeArea = 0;

		private ScrollRect _scrollRect;

		public float SafeArea
		{
			get => _safeArea;
			set => _safeArea = value;
		}

		protected override void Awake()
		{
			base.Awake();
			_scrollRect = GetComponent<ScrollRect>();
			// Any change of scroll position, on either axis, schedules a recheck in the next
			// LateUpdate.
			_scrollRect.onValueChanged.AddListener(_ => _dirty = true);
		}

		private static void Notify(Transform itemRectTransform, bool inside)
		{
			if (itemRectTransform.TryGetComponent(out IScrollRectViewportAware component))
			{
				if (inside)
				{
					component.OnInsideViewport();
				}
				else
				{
					component.OnOutsideViewport();
				}
			}
		}

		/// <summary>
		/// The first tuple is the viewport and the second the item. Touching edges count as
		/// overlap, so a viewport of 0..100 and an item of 100..150 overlap.
		/// </summary>
		private bool BoundsOverlap((float Bottom, float Top) b1, (float Min, float Max) b2)
		{
			return b1.Bottom <= b2.Max && b1.Top >= b2.Min;
		}

		private void CheckItems(int itemsInRow, bool horizontal)
		{
			var viewportBounds = GetRectTransformBounds(_scrollRect.viewport, horizontal);

			var itemsCount = _items.Count;
			// Only the first item of each row is measured, and the other items in that row get the
			// same result.
			for (var i = 0; i < itemsCount; i += itemsInRow)
			{
				var item = _items[i];
				var itemBounds = GetRectTransformBounds(item, horizontal);
				// SafeArea pads the item on both sides, so an item up to that distance outside the
				// viewport still counts as inside.
				itemBounds.Min -= SafeArea;
				itemBounds.Max += SafeArea;

				var isBoundsOverlap = BoundsOverlap(viewportBounds, itemBounds);

				Notify(item, isBoundsOverlap);

				for (var j = 1; j < itemsInRow; j++)
				{
					var idx = i + j;
					if (idx >= itemsCount)
					{
						break;
					}
					Notify(_items[idx], isBoundsOverlap);
				}
			}
		}

		private int GetColumns(GridLayoutGroup gridLayoutGroup)
		{
			var parentRectTransform = (RectTransform)gridLayoutGroup.transform;
			int columns;

			switch (gridLayoutGroup.constraint)
			{
				case GridLayoutGroup.Constraint.Flexible:
					// Counts flexible grid columns. For example, width 500, padding 20, spacing 10
					// and cell 90 give floor((500-20+10+0.001)/100) = 4 columns, and the result is
					// never less than one.
					columns = Mathf.Max(1, Mathf.FloorToInt((parentRectTransform.rect.width - gridLayoutGroup.padding.horizontal + gridLayoutGroup.spacing.x + 0.001f) / (gridLayoutGroup.cellSize.x + gridLayoutGroup.spacing.x)));
					break;
				case GridLayoutGroup.Constraint.FixedColumnCount:
					columns = gridLayoutGroup.constraintCount;
					break;
				case GridLayoutGroup.Constraint.FixedRowCount:
					throw new NotSupportedException();
				default:
					throw new InvalidEnumArgumentException();
			}

			return columns;
		}

		private (float Min, float Max) GetRectTransformBounds(RectTransform rectTransform, bool horizontal)
		{
			if (horizontal)
			{
				return (
					GetRectTransformCorner(rectTransform, RectTransformCorner.TopLeft).x,
					GetRectTransformCorner(rectTransform, RectTransformCorner.TopRight).x
					);
			}

			// Vertical bounds run from the bottom edge to the top edge, both taken as screen
			// points.
			return (
				GetRectTransformCorner(rectTransform, RectTransformCorner.BottomLeft).y,
				GetRectTransformCorner(rectTransform, RectTransformCorner.TopLeft).y
				);
		}

		private Vector3 GetRectTransformCorner(RectTransform rectTransform, RectTransformCorner corner)
		{
			return UIManager.Current.RectTransformCornerToScreenPoint(rectTransform, corner);
		}

		private void Invalidate()
		{
			var layoutGroup = _scrollRect.content.GetComponent<LayoutGroup>();

			switch (layoutGroup)
			{
				case GridLayoutGroup gridLayoutGroup:
					CheckItems(GetColumns(gridLayoutGroup), false);
					break;
				case VerticalLayoutGroup:
					CheckItems(1, false);
					break;
				case HorizontalLayoutGroup:
					CheckItems(1, true);
					break;

				default:
					throw new NotSupportedException($"Only {nameof(GridLayoutGroup)}, {nameof(VerticalLayoutGroup)}, or {nameof(HorizontalLayoutGroup)} are supported.");
			}
		}

		private void LateUpdate()
		{
			if (_dirty)
			{
				Invalidate();
				_dirty = false;
			}
		}

		private void PopulateItemsList()
		{
			var content = _scrollRect.content;

			for (int i = 0, count = content.childCount; i < count; i++)
			{
				var item = (RectTransform)content.GetChild(i);

				// activeSelf checks only the child's own flag and not whether its parents are
				// active.
				if (item.gameObject.activeSelf)
				{
					_items.Add(item);
				}
			}
		}

		private void Update()
		{
			// Only the count is compared, so replacing one active child with another while keeping
			// the count does not mark dirty here.
			var lastCount = _items.Count;
			_items.Clear();
			PopulateItemsList();

			if (lastCount != _items.Count)
			{
				_dirty = true;
			}
		}
	}
}
