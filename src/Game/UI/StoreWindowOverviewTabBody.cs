/*
 * Fills the body's scroll view with a card for the window's demand. Each call to InvalidateCards
 * adds a new card under the scroll content and does not remove earlier ones.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;

namespace QuateRel.Game.UI
{
	public class StoreWindowOverviewTabBody : MonoBehaviour
	{
		private RectTransform _content;

		private CityDemand _demand;

		public void Initialize(StoreWindow window)
		{
			_demand = window.Demand;
			_content = transform.Find<ScrollRect>("ScrollView").content;
			InvalidateCards();
		}

		private void InvalidateCards()
		{
			Instantiate(R.Game.UI.StoreWindow.OverviewTab.StoreWindowOverviewTabCard, _content).Initialize(_demand);
		}
	}
}
