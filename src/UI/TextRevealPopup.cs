/*
 * Popup that shows a copy of another Text's string, color, font and size in a pixel-perfect
 * canvas, capped at 400 wide and laid out horizontally with padding. InitializeFrame must create
 * the inner Text before Initialize copies into it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public class TextRevealPopup : Popup
	{
		private Text _text;

		public void Initialize(Text targetText, PanelColor backgroundColor)
		{
			Background = backgroundColor;

			_text.text = targetText.text;
			_text.color = targetText.color;
			_text.font = targetText.font;
			_text.fontSize = targetText.fontSize;
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();

			_text = ContentContainer.AddUIChild("Text").AddComponent<Text>();
			Canvas.pixelPerfect = true;
			Canvas.overridePixelPerfect = true;
			MaxWidth = 400;
		}

		protected override HorizontalOrVerticalLayoutGroup SetupContentLayoutGroup(Transform transform)
		{
			return LayoutHelper.MakeLayoutGroup(transform, LayoutHelper.Orientation.Horizontal,
				new RectOffset(12, 12, 6, 6), 10, TextAnchor.MiddleLeft,
				LayoutHelper.ChildSizing.ChildControlsSize);
		}
	}
}
