/*
 * Builds the overview tab from its header, body and footer children, each initialized with the
 * window. Each frame it keeps the footer in step with whether the demand accepts funding. When
 * funding is accepted, the footer shows and the body background drops its bottom corners.
 * Otherwise the footer hides and the body rounds both bottom corners itself.
 */
using UnityEngine;
using QuateRel.Cities;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public class StoreWindowOverviewTab : MonoBehaviour
	{
		private Panel _bodyBackground;

		private CityDemand _demand;

		private StoreWindowOverviewTabFooter _footer;

		public void Initialize(StoreWindow window)
		{
			_demand = window.Demand;
			transform.Find<StoreWindowOverviewTabHeader>("Header").Initialize(window);
			var storeWindowOverviewTabBody = transform.Find<StoreWindowOverviewTabBody>("Body");
			storeWindowOverviewTabBody.Initialize(window);
			_bodyBackground = storeWindowOverviewTabBody.GetComponent<Panel>();
			_footer = transform.Find<StoreWindowOverviewTabFooter>("Footer");
			_footer.Initialize(window);
		}

		private void Update()
		{
			bool acceptsFunding = _demand.AcceptsFunding;
			_footer.SetActive(acceptsFunding);
			_bodyBackground.EnabledCorners = (acceptsFunding
				? PanelCorners.None
				: PanelCorners.BottomLeft | PanelCorners.BottomRight);
		}
	}
}
