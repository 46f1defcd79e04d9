/*
 * Picks how many fixed-width grid columns fit in a screen width, converting that width to layout
 * units by dividing by the UI scale, and can apply the count to a GridLayoutGroup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public static class GridLayoutHelper
	{
		public static float FitToWidth(
			float itemWidth,
			float horizontalPadding,
			float spacing,
			float maxWidth,
			out int columnCount)
		{
			maxWidth /= UIManager.Current.Scale;
			var itemWidthWithSpacing = itemWidth + spacing;
			var itemAreaWidth = maxWidth - horizontalPadding + spacing;

			// Spacing is added back because the last column has none, and at least one column is
			// kept. Item 100, spacing 10, padding 20 and width 450 at scale 1: 440/110 gives 4
			// columns, total width 450.
			columnCount = Mathf.Max(1, Mathf.FloorToInt(itemAreaWidth / itemWidthWithSpacing));
			return columnCount * itemWidthWithSpacing + horizontalPadding - spacing;
		}

		public static void FitToWidth(
			this GridLayoutGroup gridLayoutGroup,
			float maxWidth,
			out float preferredWidth)
		{
			preferredWidth = FitToWidth(
				gridLayoutGroup.cellSize.x,
				gridLayoutGroup.padding.horizontal,
				gridLayoutGroup.spacing.x,
				maxWidth,
				out var columnCount);
			gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
			gridLayoutGroup.constraintCount = columnCount;
		}
	}
}
