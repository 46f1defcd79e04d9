/*
 * Frame that draws the cursor texture as a 32x32 image, with a very high priority and UI layer 2,
 * and does not take input.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public class SoftwareCursor : Frame
	{
		private static readonly Vector2 _defaultSize = new Vector2(32, 32);

		private RawImage _rawImage;

		public void Set(CursorInfo cursor)
		{
			_rawImage.texture = cursor.Texture;
			// The cursor position becomes a normalized pivot with y flipped; e.g. position (4, 8)
			// gives pivot (4, 24) / 32 = (0.125, 0.75).
			RectTransform.pivot = new Vector2(cursor.Position.x, _defaultSize.y - cursor.Position.y) / _defaultSize;
			RectTransform.anchoredPosition = Input.mousePosition / UIManager.Scale;
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			_rawImage = Instantiate(R.UI.SoftwareCursorContent, transform);
			RectTransform.sizeDelta = _defaultSize;
			Interactable = false;
			Priority = 1000000;
			UILayer = 2;
		}
	}
}
