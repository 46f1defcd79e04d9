/*
 * Builds and updates a popup that shows an optional glyph icon, an optional bold title and body
 * text split into paragraphs. InitializeFrame creates the child hierarchy: an Icon text next to a
 * vertical Content column, which holds the Title and a Texts group of paragraph Text objects. The
 * Icon, Title and Text setters write into those children and then re-run the small Invalidate
 * helpers, so InitializeFrame must have run first. The static For methods attach or reuse a
 * TooltipTarget on a component's GameObject, and that target creates and fills these tooltips.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI
{
	public class Tooltip : Popup
	{
		private const int CompactIconSize = 14;
		private const int DefultIconSize = 24;
		private static readonly Color DefaultForegroundColor = Colors.Light.Foreground;
		private HorizontalOrVerticalLayoutGroup _contentLayoutGroup;
		private FontIcon? _fontIcon;
		private Color? _foregroundColor;
		private Text _icon;
		private string _text;
		private Font _textFont;
		private int _textFontSize = 11;
		private Transform _textsGroup;
		private HorizontalOrVerticalLayoutGroup _contentGroup;
		private Text _title;

		/// <summary>
		/// While the tooltip follows the cursor, the canvas stops overriding its parent's
		/// pixel-perfect setting; when the tooltip stays put, the canvas forces pixel-perfect
		/// rendering.
		/// </summary>
		public override bool FollowCursor
		{
			get => base.FollowCursor;
			set
			{
				base.FollowCursor = value;

				Canvas.pixelPerfect = true;
				Canvas.overridePixelPerfect = !value;
			}
		}

		public FontIcon? Icon
		{
			get => _fontIcon;
			set
			{
				if (_fontIcon == value) return;

				_fontIcon = value;

				// A null icon clears the old glyph, so the visibility check below, which looks at
				// the text that is left over, hides the icon.
				if (value != null)
					_icon.SetFontIcon(value.Value);
				else
					_icon.text = string.Empty;

				InvalidateVisibility(_icon);
				InvalidateIconSize();
			}
		}

		public string Text
		{
			get => _text;
			set
			{
				if (_text == value) return;

				_text = value;

				InvalidateText();
				// Adding or removing a line break in the text can change which icon size applies.
				InvalidateIconSize();
			}
		}

		public string Title
		{
			get => _title.text;
			set
			{
				if (_title.text == value) return;

				_title.text = value;

				InvalidateVisibility(_title);

				// When a title is shown, the row aligns to the top; with no title, the icon and
				// the text block are centred vertically.
				_contentLayoutGroup.childAlignment = _title.gameObject.activeSelf ? TextAnchor.UpperLeft : TextAnchor.MiddleLeft;
				InvalidateIconSize();
			}
		}

		public static TooltipTarget For(Component target, string text, float? delay = null)
		{
			return For(target, null, null, text, delay);
		}

		public static TooltipTarget For(Component target, Func<string> dynamicText, float? delay = null)
		{
			return For(target, null, null, dynamicText, delay);
		}

		/// <summary>
		/// GetOrAddComponent reuses an existing target, so calling For again on the same object
		/// reconfigures that target instead of adding a second one.
		/// </summary>
		public static TooltipTarget For(Component target, FontIcon? icon, string title, string text, float? delay = null)
		{
			var targetComponent = target.gameObject.GetOrAddComponent<TooltipTarget>();
			targetComponent.Set(icon, title, text, delay);
			return targetComponent;
		}

		public static TooltipTarget For(Component target, FontIcon? icon, string title, Func<string> dynamicText, float? delay = null)
		{
			var targetComponent = target.gameObject.GetOrAddComponent<TooltipTarget>();
			targetComponent.Set(icon, title, dynamicText, delay);
			return targetComponent;
		}

		public void SetCustomFont(Font font, int size, Color? color = null)
		{
			_textFont = font;
			_textFontSize = size;
			_foregroundColor = color;

			// A null colour falls back to the default foreground. The title and icon are
			// recoloured now, and the paragraphs through InvalidateText; the title keeps its own
			// bold font and size.
			var color1 = _foregroundColor ?? DefaultForegroundColor;
			_title.color = _icon.color = color1;

			InvalidateText();
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();

			// The icon and title start hidden; their setters show them once they hold non-empty
			// text.
			_icon = ContentContainer.AddUIChild("Icon").AddComponent<Text>();
			_icon.fontSize = CompactIconSize;
			_icon.font = R.Fonts.Ketizoloto;
			_icon.color = _foregroundColor ?? DefaultForegroundColor;
			_icon.alignByGeometry = true;
			_icon.verticalOverflow = VerticalWrapMode.Overflow;
			_icon.gameObject.SetActive(false);

			var contentGroupTransform = ContentContainer.AddUIChild("Content").transform;
			_contentGroup = contentGroupTransform.MakeLayoutGroup(LayoutHelper.Orientation.Vertical, new RectOffset(0, 0, 0, 0), 0f, TextAnchor.UpperLeft, LayoutHelper.ChildSizing.ChildControlsSize);

			_title = contentGroupTransform.AddUIChild("Title").AddComponent<Text>();
			_title.fontSize = 11;
			_title.font = R.Fonts.OpenSans.OpenSansBold;
			_title.color = _foregroundColor ?? DefaultForegroundColor;
			_title.gameObject.SetActive(false);

			_textsGroup = contentGroupTransform.AddUIChild("Texts").transform.MakeLayoutGroup(LayoutHelper.Orientation.Vertical, new RectOffset(), 6f, TextAnchor.UpperLeft, LayoutHelper.ChildSizing.ChildControlsSize).transform;

			Canvas.pixelPerfect = true;
			Canvas.overridePixelPerfect = true;
			// At scale 1 this places the tooltip 10 pixels left of the cursor and 16 pixels below
			// it.
			FollowCursorOffset = new Vector2(-10, -16);
			MaxWidth = 400;
		}

		protected override HorizontalOrVerticalLayoutGroup SetupContentLayoutGroup(Transform transform)
		{
			_contentLayoutGroup = transform.MakeLayoutGroup(LayoutHelper.Orientation.Horizontal, new RectOffset(12, 12, 6, 6), 10f, TextAnchor.MiddleLeft, LayoutHelper.ChildSizing.ChildControlsSize);

			return _contentLayoutGroup;
		}

		private void AddParagraph(string text)
		{
			var paragraph = _textsGroup.AddUIChild("Text").AddComponent<Text>();

			paragraph.fontSize = _textFontSize;
			paragraph.font = _textFont ?? R.Fonts.OpenSans.OpenSansRegular;
			paragraph.color = _foregroundColor ?? DefaultForegroundColor;
			paragraph.text = text;
		}

		private void InvalidateIconSize()
		{
			// The compact 14-point icon is used only when no title is visible and the text is a
			// single line. For example, "Save" gives 14, while "Save\nQuit", any visible title, or
			// null text gives 24.
			if (!_title.gameObject.activeSelf && _text != null && !_text.Contains("\n"))
			{
				_icon.fontSize = CompactIconSize;
				return;
			}

			_icon.fontSize = DefultIconSize;
		}

		private void InvalidateText()
		{
			_textsGroup.Clear(false);

			// When the text is null, the spacing below keeps whatever value it had before.
			if (_text == null) return;

			// Blocks separated by a blank line become separate Text objects. "A\n\nB" yields two
			// paragraphs and spacing 6 between title and texts. "A\nB" stays one paragraph with
			// its line break kept and gets spacing 3.
			var paragraphs = _text.Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);

			foreach (var paragraph in paragraphs) AddParagraph(paragraph);
			_contentGroup.spacing = paragraphs.Length > 1 ? 6 : 3;
		}

		private void InvalidateVisibility(Text text)
		{
			// A null or empty string hides the element, so clearing a title or icon also removes
			// it from the layout.
			text.gameObject.SetActive(!string.IsNullOrEmpty(text.text));
		}
	}
}
