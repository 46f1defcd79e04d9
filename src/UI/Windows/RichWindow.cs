/*
 * Builds a window with a header panel above a content container; the header has rounded top
 * corners, an optional title, a toolbar and a close button. InitializeFrame creates these pieces
 * in a fixed order and calls the virtual GetHeaderHeight and Setup*LayoutGroup hooks while doing
 * so. Each update hides the toolbar while it has no children, and hides the title row until a
 * non-null title is set. The Header*, Title* and TitleBarButtons properties forward to the created
 * components, so they are usable only after InitializeFrame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI.Windows
{
	public class RichWindow : Window
	{
		[Flags]
		public enum RichWindowTitleBarButtons
		{
			None = 0,
			Close = 1
		}

		private ButtonEx _closeButton;

		private Panel _headerBackground;

		private HorizontalOrVerticalLayoutGroup _headerLayoutGroup;

		/// <summary>
		/// Holds the last title passed to SetTitle. While it is null, OnUpdate keeps the title row
		/// hidden.
		/// </summary>
		private string _title;

		private LayoutElement _titleWrapper;

		private RichWindowTitleBarButtons _windowControls;

		public Color HeaderBackground
		{
			get
			{
				return _headerBackground.color;
			}
			set
			{
				_headerBackground.color = value;
			}
		}

		public float HeaderBlurAmount
		{
			get
			{
				return _headerBackground.BlurAmount;
			}
			set
			{
				_headerBackground.BlurAmount = value;
			}
		}

		public RectOffset HeaderPadding
		{
			get
			{
				return _headerLayoutGroup.padding;
			}
			set
			{
				_headerLayoutGroup.padding = value;
			}
		}

		public float HeaderSpacing
		{
			get
			{
				return _headerLayoutGroup.spacing;
			}
			set
			{
				_headerLayoutGroup.spacing = value;
			}
		}

		public string Title
		{
			get
			{
				return TitleElement.text;
			}
			set
			{
				SetTitle(value);
			}
		}

		public RichWindowTitleBarButtons TitleBarButtons
		{
			get
			{
				return _windowControls;
			}
			set
			{
				SetWindowControls(value);
			}
		}

		public Color TitleColor
		{
			get
			{
				return TitleElement.color;
			}
			set
			{
				SetTitleColor(value);
			}
		}

		public float TitleHeight
		{
			get
			{
				return _titleWrapper.GetComponent<LayoutElement>().preferredHeight;
			}
			set
			{
				_titleWrapper.GetComponent<LayoutElement>().preferredHeight = value;
			}
		}

		protected Transform ContentContainer { get; private set; }

		protected Transform HeaderContainer { get; private set; }

		protected Text TitleElement { get; private set; }

		protected Transform ToolbarContainer { get; private set; }

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			// The header is parented to Root before Content is, so it comes first among Root's
			// children.
			GameObject gameObject = new GameObject("Header");
			gameObject.transform.SetParent(base.Root);
			Panel obj = gameObject.AddComponent<Panel>();
			UIColors.RichWindow.HeaderBackground.Apply(obj);
			obj.CornersType = PanelCornerType.Round10;
			obj.EnabledCorners = PanelCorners.Top;
			_headerBackground = obj;
			LayoutElement layoutElement = gameObject.AddComponent<LayoutElement>();
			// GetHeaderHeight returns 24 unless overridden. It runs during base initialisation,
			// before a subclass's own InitializeFrame code.
			layoutElement.minHeight = GetHeaderHeight();
			layoutElement.layoutPriority = 0;
			HeaderContainer = gameObject.transform;
			_headerLayoutGroup = SetupHeaderLayoutGroup(HeaderContainer);
			ContentContainer = LayoutHelper.AddUIChild(base.Root, "Content").transform;
			// The returned group is not kept here; subclasses that need it look it up on
			// ContentContainer.
			SetupContentLayoutGroup(ContentContainer);
			// AddTitle needs HeaderContainer. Running it before the toolbar and close button are
			// added makes the title wrapper the header's first child.
			AddTitle();
			ToolbarContainer = LayoutHelper.AddUIChild(HeaderContainer, "ToolbarContainer").transform;
			LayoutHelper.MakeLayoutGroup(ToolbarContainer, LayoutHelper.Orientation.Vertical, new RectOffset(), 0f, TextAnchor.MiddleCenter, LayoutHelper.ChildSizing.All);
			_closeButton = WindowControlsHelper.AddCloseButton(HeaderContainer, OnCloseButtonClick);
			// This call needs _closeButton, so it follows AddCloseButton. An offset of 23 moves
			// the button 23 units down.
			SetWindowControlsOffset(23f);
			SetWindowControls(RichWindowTitleBarButtons.Close);
		}

		protected void AddToolbarControl(UIControl control)
		{
			AddControl(control, ToolbarContainer);
		}

		protected virtual float GetHeaderHeight()
		{
			return 24f;
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
			// Inactive children are ignored by layout groups, so an empty toolbar takes no space
			// in the header.
			ToolbarContainer.SetActive(ToolbarContainer.childCount > 0);
			// The row appears on the update after a non-null Title is set and hides again once
			// Title is set to null.
			_titleWrapper.SetActive(_title != null);
		}

		protected virtual HorizontalOrVerticalLayoutGroup SetupContentLayoutGroup(Transform container)
		{
			return LayoutHelper.MakeLayoutGroup(container, LayoutHelper.Orientation.Vertical, new RectOffset(), 0f, TextAnchor.UpperLeft, LayoutHelper.ChildSizing.ChildControlsSize);
		}

		protected virtual HorizontalOrVerticalLayoutGroup SetupHeaderLayoutGroup(Transform container)
		{
			return LayoutHelper.MakeLayoutGroup(container, LayoutHelper.Orientation.Vertical, new RectOffset(8, 8, 8, 8), 8f, TextAnchor.MiddleCenter, LayoutHelper.ChildSizing.ChildControlsSize);
		}

		protected void SetWindowControls(RichWindowTitleBarButtons value)
		{
			// Bitwise test: Close, or any value that contains it, shows the button, while None
			// hides it.
			_closeButton.SetActive((value & RichWindowTitleBarButtons.Close) == RichWindowTitleBarButtons.Close);
			_windowControls = value;
		}

		protected void SetWindowControlsOffset(float y)
		{
			RectTransform component = _closeButton.GetComponent<RectTransform>();
			Vector2 anchoredPosition = component.anchoredPosition;
			// Only y changes: an offset of 23 gives anchoredPosition.y = -23, and x is kept.
			anchoredPosition.y = 0f - y;
			component.anchoredPosition = anchoredPosition;
		}

		private void AddTitle()
		{
			LayoutElement layoutElement = LayoutHelper.AddUIChild(HeaderContainer, "TitleWrapper").AddComponent<LayoutElement>();
			// A fixed 34-unit row that stretches across the header through flexibleWidth.
			layoutElement.minHeight = (layoutElement.preferredHeight = 34f);
			layoutElement.flexibleWidth = 1f;
			RectMask2D rectMask2D = LayoutHelper.AddUIChild(layoutElement.transform, "TitleMask").AddComponent<RectMask2D>();
			// Edges fade over 60 units horizontally. The negative left padding extends the mask
			// 100 units past its left side.
			rectMask2D.softness = new Vector2Int(60, 0);
			rectMask2D.padding = new Vector4(-100f, 0f, 0f, 0f);
			LayoutHelper.Stretch(rectMask2D.transform, new RectOffset(40, 40, 0, 0));
			Text text = LayoutHelper.AddUIChild(rectMask2D.transform, "Title").AddComponent<Text>();
			text.font = R.Fonts.OpenSans.OpenSansSemiBold;
			text.color = Color.white.WithAlpha(0.8f);
			text.alignment = TextAnchor.MiddleCenter;
			text.fontSize = 13;
			// The text is anchored at the horizontal centre over the full height, and the
			// ContentSizeFitter sets its width to the text's preferred width.
			text.rectTransform.anchorMin = new Vector2(0.5f, 0f);
			text.rectTransform.anchorMax = new Vector2(0.5f, 1f);
			text.rectTransform.sizeDelta = new Vector2(0f, 0f);
			text.gameObject.AddComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
			OverflowClipper overflowClipper = text.gameObject.AddComponent<OverflowClipper>();
			overflowClipper.Initialize(text, rectMask2D);
			overflowClipper.gameObject.AddComponent<OverflowAligner>();
			// Starts hidden; OnUpdate shows it once a title is set.
			layoutElement.SetActive(false);
			_titleWrapper = layoutElement;
			TitleElement = text;
		}

		private void OnCloseButtonClick()
		{
			TryClose();
		}

		private void SetTitle(string title)
		{
			_title = title;
			TitleElement.text = title;
		}

		private void SetTitleColor(Color color)
		{
			TitleElement.color = color;
		}
	}
}
