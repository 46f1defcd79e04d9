/*
 * Loads an image file into a panel texture and gives Unity's layout system a preferred height that
 * keeps the texture's aspect ratio at the rect's current width. Every other layout input is -1, so
 * it is left unset. Initialize must run before the vertical layout pass, because that pass reads
 * the panel's texture.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Controls.Views
{
	public class RichViewImageView : MonoBehaviour, ILayoutElement
	{
		private Panel _panel;
		public float flexibleHeight => -1;
		public float flexibleWidth => -1;
		public int layoutPriority => 1;
		public float minHeight => -1;
		public float minWidth => -1;
		public float preferredHeight { get; private set; }
		public float preferredWidth => -1;

		public void CalculateLayoutInputHorizontal()
		{
		}

		public void CalculateLayoutInputVertical()
		{
			var width = ((RectTransform)transform).rect.width;
			var texture = _panel.Texture;
			// For a 200×100 texture in a 300-wide rect, ratio is 0.5 and preferredHeight is 150.
			var ratio = (float)texture.height / texture.width;
			preferredHeight = ratio * width;
		}

		public void Initialize(RichView.Image image)
		{
			_panel = GetComponent<Panel>();
			_panel.Texture = Helper.LoadTexture(File.ReadAllBytes(image.Filename));
		}

		private void OnDestroy()
		{
			// Clears the texture reference on the panel and releases the loaded texture when the view goes away.
			var texture = _panel.Texture;
			_panel.Texture = null;
			if (texture != null)
				Destroy(texture);
		}
	}
}
