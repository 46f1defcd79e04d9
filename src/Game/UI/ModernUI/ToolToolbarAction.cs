/*
 * Toolbar action that switches a tool on and off in the UI manager. Each activation builds a fresh
 * tool from the factory. The action counts as active only while that tool is the manager's current
 * tool.
 */
using System;
using QuateRel.UI;
using UIManager = QuateRel.UI.UIManager;

namespace QuateRel.Game.UI.ModernUI
{
	public class ToolToolbarAction : ToolbarAction
	{
		private ITool _tool;
		private bool _wasActive;

		public ToolToolbarAction(Func<ITool> createTool)
		{
			CreateTool = createTool;
		}

		public Func<ITool> CreateTool { get; set; }

		public override bool IsActive => (_tool != null) && (_tool == UIManager.Current.Tool);

		public override void Toggle()
		{
			// When active, this clears the current tool. Otherwise it creates a new tool, stores
			// it in _tool and then sets it, so IsActive becomes true right away.
			UIManager.Current.SetTool(IsActive ? null : _tool = CreateTool());
		}

		public override void Update()
		{
			var isActive = (_tool != null) && (_tool == UIManager.Current.Tool);
			// Drops the tool reference once, on the frame the tool stops being current, for
			// example when another tool replaced it.
			if (!isActive && _wasActive)
			{
				_tool = null;
			}
			_wasActive = isActive;
		}
	}
}
