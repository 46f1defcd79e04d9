/*
 * Hands one demand to each of the card's four sections: header, info, level and stats. Each
 * section is found by its fixed child path.
 */
using UnityEngine;
using QuateRel.Cities;

namespace QuateRel.Game.UI
{
	public class StoreWindowOverviewTabCard : MonoBehaviour
	{
		public void Initialize(CityDemand demand)
		{
			transform.Find<StoreWindowOverviewTabCardHeader>("HeaderWrapper/Header").Initialize(demand);
			transform.Find<StoreWindowOverviewTabCardInfo>("Info/Wrapper/Info").Initialize(demand);
			transform.Find<StoreWindowOverviewTabCardLevel>("Level").Initialize(demand);
			transform.Find<StoreWindowOverviewTabCardStats>("Stats").Initialize(demand);
		}
	}
}
