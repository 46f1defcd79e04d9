/*
 * A centred dialog with a minimum width of 320 whose content area holds one RichView, exposed
 * through the RichView property.
 */
using QuateRel.UI.Controls;

namespace QuateRel.UI.Windows
{
	public class RichDialog : DialogBase
	{
		public RichView RichView { get; private set; }

		public static RichDialog CreateRichDialog()
		{
			return UIManager.Current.CreateFrame<RichDialog>(Anchoring.Center);
		}

		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			MinWidth = 320f;
			RichView = LayoutHelper.AddUIChild(ContentContainer.transform, "RichView").AddComponent<RichView>();
		}
	}
}
