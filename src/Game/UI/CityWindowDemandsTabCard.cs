/*
 * Builds one demand card. Its header and info parts are initialized from the demand, and clicking
 * the card opens the window of the demand's store building.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Cities;

namespace QuateRel.Game.UI
{
  public class CityWindowDemandsTabCard : MonoBehaviour
  {
    public void Initialize(CityDemand demand)
    {
      // The header and info use the store window's card components, fed with a city demand.
      this.transform.Find<StoreWindowOverviewTabCardHeader>("HeaderWrapper/Header").Initialize(demand);
      this.transform.Find<StoreWindowOverviewTabCardInfo>("InfoWrapper/Info").Initialize(demand);
      this.GetComponent<Button>().onClick.AddListener((UnityAction) (() => LazyManager<BuildingUIManager>.Current.ShowWindow((Building) demand.Store, true)));
    }
  }
}
