/*
 * Scrolls a ScrollRect vertically by setting its content's anchored y so that a child item lines
 * up with the viewport. Both public item methods pass into one private routine that measures the
 * item downward from the content's top and treats the content's anchored y as the current scroll
 * offset.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel
{
	public static class ScrollRectExtensions
	{
		public static void BringItemIntoView(this ScrollRect scrollRect, Transform targetItem, float extraMargin = 0f)
		{
			scrollRect.ScrollToItem(targetItem, bringIntoView: true, extraMargin);
		}

		public static void ScrollToEnd(this ScrollRect scrollView)
		{
			if (scrollView.horizontal)
			{
				scrollView.horizontalNormalizedPosition = 1f;
			}
			else if (scrollView.vertical)
			{
				// A vertical normalized position of 0 is the bottom of the content.
				scrollView.verticalNormalizedPosition = 0f;
			}
		}

		public static void ScrollToItem(this ScrollRect scrollRect, Transform targetItem, float extraMargin = 0f)
		{
			scrollRect.ScrollToItem(targetItem, bringIntoView: false, extraMargin);
		}

		private static void ScrollToItem(this ScrollRect scrollRect, Transform targetItem, bool bringIntoView, float extraMargin = 0f)
		{
			if (scrollRect == null)
			{
				throw new ArgumentNullException("scrollRect");
			}
			if (targetItem == null)
			{
				throw new ArgumentNullException("targetItem");
			}
			float height = scrollRect.viewport.rect.height;
			// The cast throws if the item is not a RectTransform.
			RectTransform rectTransform = (RectTransform)targetItem;
			// Converts the item's negative anchored y into a downward distance and adds the part
			// of its height below the pivot. Example: y -300, height 100, pivot 0.5 gives itemEnd
			// 350 and itemStart 250; a margin of 10 widens this to 240 and 360.
			float itemEnd = (0f - rectTransform.anchoredPosition.y) + rectTransform.rect.height * rectTransform.pivot.y;
			float itemStart = itemEnd - rectTransform.rect.height - extraMargin;
			itemEnd += extraMargin;
			float? targetPosition = null;
			if (bringIntoView)
			{
				float y = scrollRect.content.anchoredPosition.y;
				// With viewport height 200 and offset 0, an itemEnd of 360 lies below the view, so
				// the content moves to 160. An item already fully visible leaves the target null
				// and nothing moves.
				if (itemEnd > y + height)
				{
					targetPosition = itemEnd - height;
				}
				else if (itemStart < y)
				{
					targetPosition = itemStart;
				}
			}
			else
			{
				targetPosition = itemStart;
			}
			if (targetPosition.HasValue)
			{
				scrollRect.content.anchoredPosition = new Vector2(scrollRect.content.anchoredPosition.x, targetPosition.Value);
			}
		}
	}
}
