/*
 * Lays out children left to right and starts a new row when the next child would exceed the
 * available width. Both layout-input passes rebuild the row list, and the set passes read it, so
 * the calculate passes must run before the set passes. childAlignment aligns the stacked rows as a
 * block, each row on its own width, and each child within its row's height.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
	public class WrapLayoutGroup : LayoutGroup
	{
		/// <summary>
		/// A run of consecutive children, stored as a start index and count, with their summed
		/// width and the tallest height.
		/// </summary>
		private struct Row
		{
			private int _itemsCount;
			private float _itemsWidth;

			/// <summary>
			/// For an empty row EndIndex is StartIndex - 1, so loops from start to end do nothing.
			/// </summary>
			public int EndIndex => StartIndex + _itemsCount - 1;
			public float Height { get; private set; }
			public int StartIndex { get; private set; }

			public static Row From(int startIndex)
			{
				return new Row
				{
					StartIndex = startIndex
				};
			}

			public void Add(Vector2 size)
			{
				_itemsWidth += size.x;
				Height = Mathf.Max(Height, size.y);
				_itemsCount++;
			}

			/// <summary>
			/// Items 40 and 60 wide with spacing 10 give 110; an empty row returns -spacing.
			/// </summary>
			public float GetWidth(float spacing)
			{
				return _itemsWidth + spacing * (_itemsCount - 1);
			}
		}

		private readonly List<Row> _rows = new List<Row>();

		private float _layoutHeight;

		[SerializeField] private Vector2 _spacing;

		public Vector2 Spacing
		{
			get => _spacing;
			set => SetProperty(ref _spacing, value);
		}

		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();

			CalculateRows();

			var maxWidth = 0f;

			foreach (RectTransform child in rectChildren)
			{
				maxWidth = Mathf.Max(LayoutUtility.GetMinWidth(child), maxWidth);
			}

			// Minimum width is the widest child's minimum plus padding; preferred and flexible
			// widths are passed as -1.
			SetLayoutInputForAxis(maxWidth + padding.horizontal, -1, -1, 0);
		}

		public override void CalculateLayoutInputVertical()
		{
			CalculateRows();

			// Min and preferred height both equal the wrapped height that CalculateRows computed
			// at the current width.
			SetLayoutInputForAxis(_layoutHeight, _layoutHeight, -1, 1);
		}

		public override void SetLayoutHorizontal()
		{
			LayoutRows(0);
		}

		public override void SetLayoutVertical()
		{
			LayoutRows(1);
		}

		/// <summary>
		/// Width is clipped to the available width, so a wide child fills a row instead of
		/// overflowing it.
		/// </summary>
		private static Vector2 GetChildSize(RectTransform item, float maxWidth) =>
			new Vector2(
				Mathf.Min(LayoutUtility.GetPreferredSize(item, 0), maxWidth),
				LayoutUtility.GetPreferredSize(item, 1));

		private void CalculateRows()
		{
			_rows.Clear();

			var totalHeight = 0f;
			var maxWidth = rectTransform.rect.width - padding.horizontal;

			var currentRow = Row.From(0);

			for (var i = 0; i < rectChildren.Count; i++)
			{
				var child = GetChildSize(rectChildren[i], maxWidth);

				// The extra Spacing.x is the gap before the new child. With maxWidth 200, spacing
				// 10 and a row holding 80 and 60 (width 150), a child of 50 gives 210 > 200 and
				// starts a row at i. For an empty row the check reduces to child.x > maxWidth,
				// which the clip in GetChildSize normally keeps false.
				if (currentRow.GetWidth(Spacing.x) + Spacing.x + child.x > maxWidth)
				{
					_rows.Add(currentRow);
					totalHeight += currentRow.Height;
					currentRow = Row.From(i);
				}

				currentRow.Add(child);
			}

			// The last row is always added, so with no children there is one empty row and
			// _layoutHeight equals padding.vertical.
			_rows.Add(currentRow);
			totalHeight += currentRow.Height;

			_layoutHeight = totalHeight + Spacing.y * (_rows.Count - 1) + padding.vertical;
		}

		private void LayoutRow(Row row, int axis, float offsetY)
		{
			var maxWidth = rectTransform.rect.width - padding.horizontal;
			var offsetX = padding.left + childAlignment.GetHorizontalOffsetForContent(row.GetWidth(Spacing.x), maxWidth);

			for (var i = row.StartIndex; i <= row.EndIndex; i++)
			{
				var child = rectChildren[i];
				var childSize = GetChildSize(child, maxWidth);

				if (axis == 0)
				{
					// Children get their clipped preferred width and are not stretched.
					SetChildAlongAxis(child, 0, offsetX, childSize.x);
				}
				else
				{
					// Shorter children are aligned within the row's height by childAlignment.
					var verticalPosition =
						offsetY + childAlignment.GetVerticalOffsetForContent(childSize.y, row.Height);

					SetChildAlongAxis(child, 1, verticalPosition, childSize.y);
				}

				if (i < row.EndIndex)
				{
					offsetX += childSize.x + Spacing.x;
				}
			}
		}

		private void LayoutRows(int axis)
		{
			// Aligns the whole wrapped block vertically inside the padded rect, using the height
			// from CalculateRows.
			var offsetY = padding.top +
			              childAlignment.GetVerticalOffsetForContent(_layoutHeight,
				              rectTransform.rect.height - padding.vertical);

			// Both axis passes walk the same rows, so the X and Y positions of each child come
			// from one row split.
			foreach (var row in _rows)
			{
				LayoutRow(row, axis, offsetY);
				offsetY += row.Height + Spacing.y;
			}
		}
	}
}
