/*
 * Reports whether a UI text's preferred width is wider than its rect, so the text would not fit on
 * one line.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel
{
	public static class TextExtensions
	{
		public static bool IsOverflowing(this Text text)
		{
			RectTransform rectTransform = (RectTransform)text.transform;
			return text.preferredWidth > rectTransform.rect.width;
		}
	}
}
