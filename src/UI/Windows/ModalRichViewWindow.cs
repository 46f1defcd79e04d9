/*
 * A rich-view window that cannot be dragged, sits at priority 5000 and opens over an overlay that
 * clicks do not close.
 */
namespace QuateRel.UI.Windows
{
	public class ModalRichViewWindow : RichViewWindow
	{
		protected internal override void InitializeFrame()
		{
			base.InitializeFrame();
			Draggable = false;
			Priority = 5000;
		}

		protected override void Prepare()
		{
			base.Prepare();
			Overlay.ShowFor(this, false);
		}
	}
}
