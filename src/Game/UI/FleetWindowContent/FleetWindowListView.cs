/*
 * Supplies row views for a fleet page's vehicle list: each row is instantiated from the
 * FleetWindowPageRow resource and bound to the page given to Initialize, and every row has one
 * fixed height.
 */
using System;
using QuateRel.Tracks;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI.FleetWindowContent
{
	public class FleetWindowListView : ListView<Vehicle, FleetWindowPageRow>
	{
		private FleetWindowPage _page;

		public void Initialize(FleetWindowPage page, IItemSource<Vehicle> itemSource)
		{
			// The page is stored before the item source is set because CreateItemView passes it to
			// each new row.
			this._page = page;
			this.SetItemSource(itemSource);
		}

		protected override FleetWindowPageRow CreateItemView(Type concreteItemType)
		{
			FleetWindowPageRow fleetWindowPageRow = UnityEngine.Object.Instantiate(R.Game.UI.FleetWindow.FleetWindowPageRow);
			fleetWindowPageRow.Initialize(this._page);
			return fleetWindowPageRow;
		}

		protected override int GetItemViewHeight(Vehicle item)
		{
			return 33;
		}
	}
}
