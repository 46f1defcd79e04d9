/*
 * Gives the rich window a padded content area with its own background panel whose bottom corners
 * are rounded, matching the header's rounded top. InitializeFrame lets the base class build the
 * header and content first. It then attaches the panel and looks the content layout group back up.
 * The Content* properties forward to those two components, so they can be used only after
 * InitializeFrame.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI.Controls;

namespace QuateRel.UI.Windows
{
	public class LegacyRichWindow : RichWindow
	{
		private Panel _contentBackground;

		private HorizontalOrVerticalLayoutGroup _contentLayoutGroup;

		public Color ContentBackground
		{
			get
			{
				return _contentBackground.color;
			}
			set
			{
				_contentBackground.color = value;
			}
		}

		public float ContentBlurAmount
		{
			get
			{
				return _contentBackground.BlurAmount;
			}
			set
			{
				_contentBackground.BlurAmount = value;
			}
		}

		public RectOffset ContentPadding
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

		public float ContentSpacing
		{
			get
			{
				return _contentLayoutGroup.spacing;
			}
			set
			{
				_contentLayoutGroup.spacing = value;
			}
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			// The base class discards the layout group returned by SetupContentLayoutGroup, so it
			// is fetched back from the container here.
			_contentLayoutGroup = ContentContainer.GetComponent<HorizontalOrVerticalLayoutGroup>();
			Panel obj = ContentContainer.gameObject.AddComponent<Panel>();
			UIColors.RichWindow.ContentBackground.Apply(obj);
			obj.CornersType = PanelCornerType.Round10;
			obj.EnabledCorners = PanelCorners.Bottom;
			_contentBackground = obj;
		}

		protected override HorizontalOrVerticalLayoutGroup SetupContentLayoutGroup(Transform container)
		{
			return LayoutHelper.MakeLayoutGroup(container, LayoutHelper.Orientation.Vertical, new RectOffset(7, 7, 8, 8), 0f, TextAnchor.UpperLeft, LayoutHelper.ChildSizing.ChildControlsSize);
		}
	}
}
