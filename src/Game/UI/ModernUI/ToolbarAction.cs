/*
 * Base for a toolbar action: active state, toggle and a per-frame hook.
 */
namespace QuateRel.Game.UI.ModernUI
{
	public abstract class ToolbarAction
	{
		public abstract bool IsActive { get; }

		public abstract void Toggle();

		public virtual void Update()
		{
			// Nothing by default.
		}
	}
}
