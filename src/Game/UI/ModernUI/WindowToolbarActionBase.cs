/*
 * Action that counts as active while it holds a window. Toggling creates and shows a window, or
 * closes it and drops the reference.
 */
using QuateRel.UI;
using UIManager = QuateRel.UI.UIManager;

namespace QuateRel.Game.UI.ModernUI
{
	public abstract class WindowToolbarActionBase : ToolbarAction
	{
		private Frame _window;

		public override bool IsActive => _window != null;
		
		public override void Toggle()
		{
			if (!IsActive)
			{
				_window = CreateWindow();
				_window.Show();
			}
			else
			{
				_window.Close();
				_window = null;
			}
		}

		public override void Update()
		{
			if (_window == null)
			{
				_window = null;
			}
		}

		protected abstract Frame CreateWindow();
	}
}
