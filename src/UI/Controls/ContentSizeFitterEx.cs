using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls
{
	/// <summary>
	/// ContentSizeFitter whose fitted width never exceeds MaxWidth, so long text wraps instead of
	/// widening a popup without end. A MaxWidth of 0 or less means no limit.
	/// </summary>
	public class ContentSizeFitterEx : ContentSizeFitter
	{
		private int _maxWidth;

		public int MaxWidth
		{
			get => _maxWidth;
			set
			{
				if (_maxWidth != value)
				{
					_maxWidth = value;
					LayoutRebuilder.MarkLayoutForRebuild((RectTransform)transform);
				}
			}
		}

		/// <summary>
		/// The width is capped after the base fit. The vertical pass runs after this one, so the
		/// preferred height is then measured at the capped width and wrapped text gets taller.
		/// </summary>
		public override void SetLayoutHorizontal()
		{
			base.SetLayoutHorizontal();
			if (_maxWidth <= 0 || horizontalFit == FitMode.Unconstrained)
			{
				return;
			}
			var rectTransform = (RectTransform)transform;
			if (rectTransform.rect.width > _maxWidth)
			{
				rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, _maxWidth);
			}
		}
	}
}
