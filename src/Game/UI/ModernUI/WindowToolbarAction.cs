/*
 * Window action whose factory delegate builds a new window each time the action is switched on.
 */
using System;
using QuateRel.UI;

namespace QuateRel.Game.UI.ModernUI
{
	public class WindowToolbarAction : WindowToolbarActionBase
	{
		private readonly Func<Frame> _createWindow;

		public WindowToolbarAction(Func<Frame> createWindow)
		{
			_createWindow = createWindow;
		}

		protected override Frame CreateWindow()
		{
			return _createWindow();
		}
	}
}
