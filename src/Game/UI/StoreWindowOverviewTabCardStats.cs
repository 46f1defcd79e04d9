using UnityEngine;
using QuateRel.Cities;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	/// <summary>
	/// Figures of a demand card over the last 30 days: how much was delivered and what it earned.
	/// Each row refreshes itself once a second and when the tab is selected.
	/// </summary>
	public class StoreWindowOverviewTabCardStats : MonoBehaviour
	{
		public void Initialize(CityDemand demand)
		{
			transform.Clear(true);
			AddItem(S.DemandCardStatsDelivered, () => StringHelper.Nicify(demand.DeliveredCounter.Sum()));
			AddItem(S.MoneyEarned, () => UIFormat.Money.SimplifyFormat(demand.MoneyEarnedCounter.Sum()));
		}

		private void AddItem(DisplayString label, System.Func<string> valueProvider)
		{
			var item = Instantiate(R.Game.UI.StoreWindow.OverviewTab.StoreWindowOverviewTabCardStatsItem, transform);
			item.Initialize(label, valueProvider);
			item.Invalidate();
		}
	}
}
