/*
 * Fills the overview tab's scroll view with three cards: growth, economy and passengers, in that
 * order. Each card is made from a shared card prefab, given its concrete card component, and
 * initialized with the city.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;

namespace QuateRel.Game.UI
{
  public class CityWindowOverviewTabBody : MonoBehaviour
  {
    private City _city;
    private RectTransform _content;
    private CityWindow _window;

    public void Initialize(CityWindow window)
    {
      this._window = window;
      this._city = window.City;
      this._content = this.transform.Find<ScrollRect>("ScrollView").content;
      this.AddCard<CityWindowOverviewTabGrowthCard>();
      this.AddCard<CityWindowOverviewTabEconomyCard>();
      this.AddCard<CityWindowOverviewTabPassengersCard>();
    }

    private void AddCard<T>() where T : CityWindowOverviewTabCard
    {
      // The prefab has only the layout. The concrete card type is added as a component at runtime
      // and then initialized with the city.
      Object.Instantiate<VerticalLayoutGroup>(R.Game.UI.CityWindow.OverviewTab.CityWindowOverviewTabCard, this._content).gameObject.AddComponent<T>().Initialize(this._city);
    }
  }
}
