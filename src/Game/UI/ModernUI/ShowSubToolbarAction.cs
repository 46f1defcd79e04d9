using System.Collections.Generic;

namespace QuateRel.Game.UI.ModernUI
{
	/// <summary>
	/// Action of a toolbar category: toggling it opens or closes the category's sub-toolbar, whose
	/// buttons the toolbar builds from the items listed here.
	/// </summary>
	public class ShowSubToolbarAction : ToolbarAction
	{
		private readonly List<SubToolbarButton> _items = new List<SubToolbarButton>();
		private bool _isActive;

		public ShowSubToolbarAction(params SubToolbarButton[] items)
		{
			_items.AddRange(items);
		}

		public override bool IsActive => _isActive;

		public int ItemCount => _items.Count;

		public void AddItem(SubToolbarButton item)
		{
			_items.Add(item);
		}

		public SubToolbarButton GetItem(int index)
		{
			return _items[index];
		}

		public override void Toggle()
		{
			_isActive = !_isActive;
		}
	}
}
