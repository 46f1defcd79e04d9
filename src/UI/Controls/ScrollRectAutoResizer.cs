/*
 * Acts as a layout element for a scroll view and sizes it from its content. The vertical pass
 * rebuilds the content immediately and takes its preferred height, or MaxHeight when not fitting
 * height. When a UI manager exists, that height is passed through its screen fit. Changes to
 * settings, content dimensions or screen size set a dirty flag, and the next Update then marks
 * this rect for a layout rebuild, which leads the layout system back into the calculation methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;
using QuateRel.Utils;

namespace QuateRel.UI.Controls
{
	[RequireComponent(typeof(ScrollRect))]
	[HideFromR]
	public class ScrollRectAutoResizer : UIBehaviour, ILayoutElement
	{
		[SerializeField]
		private bool _fitToContentWidth;

		[SerializeField]
		private int _minHeight = 50;

		[SerializeField]
		private int _maxHeight = 600;

		[SerializeField]
		private int _guardZone = 250;

		[FormerlySerializedAs("_fitToContent")]
		[SerializeField]
		private bool _fitToContentHeight = true;

		private RectTransform _rectTransform;
		private RectTransform _scrollViewContent;
		private bool _suppressDirty;
		private bool _dirty;

		protected ScrollRectAutoResizer()
		{
		}

		public float preferredWidth { get; private set; } = -1;

		public float minHeight { get; private set; } = -1;

		public float preferredHeight { get; private set; } = -1;

		public int MinHeight
		{
			get => _minHeight;
			set
			{
				// Only a real change of value dirties the layout, so repeated assignments of the
				// same value do not cause rebuilds.
				if (Helper.Set(ref _minHeight, value))
				{
					SetDirty();
				}
			}
		}

		public int MaxHeight
		{
			get => _maxHeight;
			set
			{
				if (Helper.Set(ref _maxHeight, value))
				{
					SetDirty();
				}
			}
		}

		public int GuardZone
		{
			get => _guardZone;
			set
			{
				if (Helper.Set(ref _guardZone, value))
				{
					SetDirty();
				}
			}
		}

		public bool FitToContentWidth
		{
			get => _fitToContentWidth;
			set
			{
				if (Helper.Set(ref _fitToContentWidth, value))
				{
					SetDirty();
				}
			}
		}

		public bool FitToContentHeight
		{
			get => _fitToContentHeight;
			set
			{
				if (Helper.Set(ref _fitToContentHeight, value))
				{
					SetDirty();
				}
			}
		}

		public float minWidth => -1;

		public float flexibleWidth => -1;

		public float flexibleHeight => -1;

		/// <summary>
		/// Priority 10 makes these values win over lower-priority layout elements on the same
		/// object.
		/// </summary>
		public int layoutPriority => 10;

		public void CalculateLayoutInputHorizontal()
		{
			preferredWidth = FitToContentWidth ?
				LayoutUtility.GetPreferredWidth(ScrollViewContent) :
				-1;
		}

		public void CalculateLayoutInputVertical()
		{
			// The flag is set while the content is force-rebuilt, so the resulting content
			// dimension change cannot re-dirty this rect and request yet another rebuild.
			_suppressDirty = true;
			LayoutRebuilder.ForceRebuildLayoutImmediate(ScrollViewContent);
			_suppressDirty = false;

			var height = FitToContentHeight ?
				LayoutUtility.GetPreferredHeight(ScrollViewContent) :
				_maxHeight;

			if (UIManager.Current == null)
			{
				preferredHeight = height;
			}
			else
			{
				preferredHeight = UIManager.Current.FitHeightToScreen(height, _maxHeight, _guardZone);
			}

			// Empty content gives no minimum; otherwise the minimum is the smaller of the raw
			// content height and MinHeight, so 30 and 50 give 30.
			minHeight = ScrollViewContent.childCount == 0 ? -1 : Mathf.Min(height, _minHeight);
		}

		private RectTransform RectTransform
		{
			get
			{
				if (_rectTransform == null)
				{
					_rectTransform = GetComponent<RectTransform>();
				}

				return _rectTransform;
			}
		}

		private RectTransform ScrollViewContent
		{
			get
			{
				if (_scrollViewContent == null)
				{
					_scrollViewContent = GetComponent<ScrollRect>().content.GetComponent<RectTransform>();
				}

				return _scrollViewContent;
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetDirty();

			if (UIManager.Current != null)
				UIManager.Current.ScreenSizeChanged.AddListener(OnScreenSizeChanged);
		}

		protected override void OnDisable()
		{
			// Requests a rebuild so the surrounding layout is recalculated without this element's
			// inputs.
			LayoutRebuilder.MarkLayoutForRebuild(RectTransform);

			if (UIManager.Current != null)
				UIManager.Current.ScreenSizeChanged.RemoveListener(OnScreenSizeChanged);

			base.OnDisable();
		}

		protected override void Awake()
		{
			// Content size changes feed into SetDirty, which ignores them while this component is
			// inactive.
			ScrollViewContent.gameObject.GetOrAddComponent<RectTransformDimensionsChangeDetector>().Changed += SetDirty;
		}

		private void SetDirty()
		{
			if (!IsActive() || _suppressDirty)
				return;

			_dirty = true;
		}

		/// <summary>
		/// Deferring the rebuild request to Update merges several dirtying events in one frame into
		/// a single request.
		/// </summary>
		private void Update()
		{
			if (_dirty)
			{
				LayoutRebuilder.MarkLayoutForRebuild(RectTransform);
				_dirty = false;
			}
		}

		private void OnScreenSizeChanged()
		{
			SetDirty();
		}
	}
}
