/*
 * Keeps a scroll view's height between MinHeight and MaxHeight and attaches a drag resizer to it.
 * The height is written to the scroll rect's LayoutElement preferredHeight. Initialize must run
 * first, because it stores the scroll rect, its LayoutElement and the content's
 * VerticalLayoutGroup that the other methods use.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
	public class ResizableScrollRectContainer : MonoBehaviour
	{
		protected ScrollRect ScrollRect { get; private set; }
		public float MaxHeight { get; set; }
		public float MinHeight { get; set; }

		public PanelColor ResizerColor
        {
			get => new PanelColor(_resizer.Graphic.color, _resizer.Graphic.BlurAmount);
            set => value.Apply(_resizer.Graphic);
        }

		private WindowResizer _resizer;

		private VerticalLayoutGroup _scrollContentLayoutGroup;
		private LayoutElement _scrollLayoutElement;

		public void Initialize(ScrollRect scrollRect, float minHeight, float maxHeight, Transform resizerContainer = null)
		{
			ScrollRect = scrollRect;
			MinHeight = minHeight;
			MaxHeight = maxHeight;

			_scrollLayoutElement = ScrollRect.GetComponent<LayoutElement>();
			_scrollContentLayoutGroup = ScrollRect.content.GetComponent<VerticalLayoutGroup>();

			// The resizer goes under resizerContainer when one is given, otherwise under this
			// object.
			var resizer = Instantiate(R.UI.WindowResizer, resizerContainer == null ? transform : resizerContainer);
			resizer.Resize += delta =>
			{
				// Dragging subtracts delta from the current height but never exceeds the content
				// height; for example, height 300, delta -50 and content 320 give min(350, 320) =
				// 320 before clamping.
				SetScrollRectHeight(Mathf.Min(_scrollLayoutElement.preferredHeight - delta, CalculateScrollRectPrefferedHeight()));
			};
			resizer.RestoreSize += () =>
			{
				InvalidateHeight();
			};
			_resizer = resizer;
		}

		public void InvalidateHeight()
		{
			SetScrollRectHeight(CalculateScrollRectPrefferedHeight());
		}

		public bool ShouldAutoresize()
		{
			// True when the content fits within the current height.
			return CalculateScrollRectPrefferedHeight() <= _scrollLayoutElement.preferredHeight;
		}

		private float CalculateScrollRectPrefferedHeight()
		{
			float value = 0;
			// Content height is the sum of each direct child's sizeDelta.y plus the top and bottom
			// padding.
			foreach (Transform transform in ScrollRect.content)
			{
				var rt = transform.GetComponent<RectTransform>();
				value += rt.sizeDelta.y;
			}
			return value + _scrollContentLayoutGroup.padding.top + _scrollContentLayoutGroup.padding.bottom;
		}

		private void SetScrollRectHeight(float height)
		{
			_scrollLayoutElement.preferredHeight = Mathf.Clamp(height, MinHeight, MaxHeight);
		}
	}
}
