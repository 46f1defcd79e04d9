/*
 * Drives a small storage indicator widget. Initialize looks up the child parts by path, and every
 * other method depends on those fields, so it has to run first. The setters then change alpha,
 * colors, the count text, and whether an icon or a thumbnail is shown. SetIcon and SetThumb each
 * hide the other's element, so whichever runs last decides what is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class StorageIndicatorView : MonoBehaviour
	{
		private CanvasGroup _canvasGroup;

		private Text _icon;

		private Transform _noCapacity;

		private Text _text;

		private Graphic _textBackground;

		private RawImage _thumb;

		public void Initialize()
		{
			_thumb = base.transform.Find("IconContainer/Thumb").GetComponent<RawImage>();
			_noCapacity = base.transform.Find("IconContainer/NoCapacity");
			_icon = base.transform.Find("IconContainer/Icon").GetComponent<Text>();
			_text = base.transform.Find("TextContainer/Text").GetComponent<Text>();
			_textBackground = base.transform.Find("TextContainer").GetComponent<Graphic>();
			_canvasGroup = GetComponent<CanvasGroup>();
		}

		public void SetAlpha(float value)
		{
			_canvasGroup.alpha = value;
		}

		public void SetColors(Color textColor, Color backgroundColor)
		{
			_text.color = textColor;
			_textBackground.color = backgroundColor;
		}

		public void SetCount(int count)
		{
			_text.text = $"{count}";
		}

		public void SetCount(int count, int capacity)
		{
			var hex = ColorHelper.ToHexString(_text.color);
			// The capacity part reuses the current text color with "88" appended as its alpha, so
			// it follows whatever SetColors set last. For example, count 3 and capacity 10 give
			// "3/10", with "/10" drawn semi-transparent.
			_text.text = $"{count}<color=#{hex}88>/{capacity}</color>";
		}

		public void SetIcon(FontIcon? icon)
		{
			_thumb.SetActive(false);
			_icon.SetActive(icon.HasValue);
			if (icon.HasValue)
			{
				_icon.SetFontIcon(icon.Value);
			}
		}

		public void SetThumb(RawSprite? sprite)
		{
			_icon.SetActive(false);
			// The sprite is applied only when this SetActive call reports true. With no sprite,
			// the NoCapacity marker below is shown instead.
			if (_thumb.SetActive(sprite.HasValue))
			{
				_thumb.SetSpriteAndResizeHorizontally(sprite.Value);
			}

			_noCapacity.SetActive(!sprite.HasValue);
		}
	}
}
