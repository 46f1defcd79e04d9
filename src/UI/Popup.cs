/*
 * A frame for popups that builds its own visuals at initialization. The root gets a content size
 * fitter, a sliced shadow image and a vertical layout whose padding is the shadow margin. A
 * "Content" child holds the background Panel and the content layout group, whose transform becomes
 * ContentContainer. The popup starts transparent and non-interactable at priority 2000, and show
 * and hide fade its CanvasGroup. It can follow the cursor each update, clamped to the screen.
 * Setting Parent subscribes to that frame's Closed event, so the popup closes along with its
 * parent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI
{
	[RequireComponent(typeof(CanvasGroup))]
	public class Popup : MovingFrame
	{
		public const int DefaultPriority = 2000;

		private PanelColor _background;

		private Panel _backgroundPanel;

		private HorizontalOrVerticalLayoutGroup _contentLayoutGroup;

		private ContentSizeFitterEx _contentSizeFitter;

		private Frame _parent;

		private HorizontalOrVerticalLayoutGroup _rootLayoutGroup;

		private Image _shadowImage;

		public PanelColor Background
		{
			get
			{
				return _background;
			}
			set
			{
				// The panel is only restyled when the value differs from the current one.
				if (value != _background)
				{
					SetBackground(value);
				}
			}
		}

		public virtual bool FollowCursor { get; set; }

		public Vector2 FollowCursorOffset { get; set; }

		public int MaxWidth
		{
			get
			{
				return _contentSizeFitter.MaxWidth;
			}
			set
			{
				_contentSizeFitter.MaxWidth = value;
			}
		}

		public RectOffset Padding
		{
			get
			{
				return _contentLayoutGroup.padding;
			}
			set
			{
				_contentLayoutGroup.padding = value;
			}
		}

		public Frame Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				// The old parent is unsubscribed before the new one is subscribed, so the setter
				// leaves this popup listening to one parent at a time.
				if ((bool)(_parent != value))
				{
					if ((bool)_parent)
					{
						_parent.Closed -= OnParentClosed;
					}
					if ((bool)value)
					{
						value.Closed += OnParentClosed;
					}
					_parent = value;
				}
			}
		}

		/// <summary>
		/// The root layout padding is the space between the shadow image's edge and the content.
		/// </summary>
		public RectOffset ShadowOffset
		{
			get
			{
				return _rootLayoutGroup.padding;
			}
			set
			{
				_rootLayoutGroup.padding = value;
			}
		}

		protected CanvasGroup CanvasGroup { get; private set; }

		protected Transform ContentContainer { get; private set; }

		protected internal override IEnumerator AnimateHide()
		{
			return Animations.AnimatePopupHide(CanvasGroup);
		}

		protected internal override IEnumerator AnimateShow()
		{
			return Animations.AnimatePopupShow(CanvasGroup);
		}

		/// <summary>
		/// CanvasGroup must be fetched before its alpha is zeroed; the content is built last.
		/// </summary>
		protected internal override void InitializeFrame()
		{
			CanvasGroup = GetComponent<CanvasGroup>();
			CanvasGroup.alpha = 0f;
			Priority = DefaultPriority;
			Interactable = false;
			ContentContainer = SetupContentContainer();
		}

		protected internal override void OnClose()
		{
			// Clearing Parent here unsubscribes from the old parent's Closed event.
			Parent = null;
			base.OnClose();
		}

		/// <summary>
		/// Keeps the whole rect on screen; for example with a 1920 screen width, a 300-wide popup
		/// at x 1800 is moved to 1620.
		/// </summary>
		protected override Vector2 ClampPositionToScreen(Rect rect, Vector2 screenSize)
		{
			Vector2 position = rect.position;
			return new Vector2(Mathf.Clamp(position.x, 0f, screenSize.x - rect.width), Mathf.Clamp(position.y, 0f, screenSize.y - rect.height));
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();
			if (FollowCursor)
			{
				// The mouse position and offset are in screen pixels; dividing by the UI scale
				// converts them to anchored units, so mouse (800,400) at scale 2 gives (400,200).
				RectTransform.anchoredPosition = (Vector2)Input.mousePosition + FollowCursorOffset;
				RectTransform.anchoredPosition /= UIManager.Scale;
				ClampPositionToScreen();
			}
		}

		/// <summary>
		/// Builds the shadowed root and the background panel; subclasses can replace only the inner
		/// layout through SetupContentLayoutGroup.
		/// </summary>
		protected virtual Transform SetupContentContainer()
		{
			_contentSizeFitter = base.gameObject.AddComponent<ContentSizeFitterEx>();
			_contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
			_contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
			_shadowImage = base.gameObject.AddComponent<Image>();
			_shadowImage.sprite = R.Textures.UI.PanelRounded5Shadow;
			_shadowImage.color = Color.black.WithAlpha(0.14f);
			_shadowImage.type = Image.Type.Sliced;
			_shadowImage.raycastTarget = false;
			// RectOffset order is left, right, top and bottom, so the shadow margin is 8, 8, 7 and
			// 10.
			_rootLayoutGroup = LayoutHelper.MakeLayoutGroup(base.transform, LayoutHelper.Orientation.Vertical, new RectOffset(8, 8, 7, 10), 0f, TextAnchor.UpperLeft, LayoutHelper.ChildSizing.ChildControlsSize);
			GameObject gameObject = LayoutHelper.AddUIChild(base.transform, "Content");
			_backgroundPanel = gameObject.AddComponent<Panel>();
			// This must run after _backgroundPanel is assigned, because SetBackground applies the
			// colour to it.
			SetBackground(new PanelColor(ColorHelper.FromHexString("f3f3f3ff"), 0f));
			_contentLayoutGroup = SetupContentLayoutGroup(gameObject.transform);
			return _contentLayoutGroup.transform;
		}

		protected virtual HorizontalOrVerticalLayoutGroup SetupContentLayoutGroup(Transform transform)
		{
			return LayoutHelper.MakeLayoutGroup(transform, LayoutHelper.Orientation.Vertical, new RectOffset(), 0f, TextAnchor.UpperLeft, LayoutHelper.ChildSizing.ChildControlsSize);
		}

		private void OnParentClosed()
		{
			Close();
		}

		private void SetBackground(PanelColor background)
		{
			_background = background;
			background.Apply(_backgroundPanel);
		}
	}
}
