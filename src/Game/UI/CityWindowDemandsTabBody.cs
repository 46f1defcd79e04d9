/*
 * Lists one card for each of the city's current demands inside a scroll view. The list is rebuilt
 * completely at setup and on every change to the demand collection.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;

namespace QuateRel.Game.UI
{
  public class CityWindowDemandsTabBody : MonoBehaviour
  {
    private City _city;
    private RectTransform _content;

    public void Initialize(CityWindow window)
    {
      this._city = window.City;
      this._content = this.transform.Find<UnityEngine.UI.ScrollRect>("ScrollView").content;
      this.InvalidateCards();
    }

    public void OnDemandsCollectionChanged() => this.InvalidateCards();

    private void InvalidateCards()
    {
      // The content is cleared before rebuilding so that each rebuild starts from an empty list.
      this._content.Clear(false);
      CityDemandCollection demandCollection = this._city.Demands;
      // Cards follow the collection's index order; an empty collection leaves the list empty.
      for (int index = 0; index < demandCollection.Count; ++index)
      {
        CityDemand demand = demandCollection[index];
        CityWindowDemandsTabCard demandsTabCard = Object.Instantiate<CityWindowDemandsTabCard>(R.Game.UI.CityWindow.DemandsTab.CityWindowDemandsTabCard, this._content);
        demandsTabCard.Initialize(demand);
      }
    }
  }
}
