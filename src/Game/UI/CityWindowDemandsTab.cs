/*
 * Holds the city window's Demands tab: a header and a body of demand cards. The tab listens for
 * changes to the city's demand collection and passes each change to the body, which rebuilds its
 * cards. The listener is removed when the frame closes.
 */
using UnityEngine;
using QuateRel.Cities;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class CityWindowDemandsTab : MonoBehaviour, IFrameCloseHandler
  {
    private CityWindowDemandsTabBody _body;
    private City _city;

    public void Initialize(CityWindow window)
    {
      this._city = window.City;
      this.transform.Find<CityWindowDemandsTabHeader>("Header").Initialize(window);
      this._body = this.transform.Find<CityWindowDemandsTabBody>("Body");
      this._body.Initialize(window);
      // Subscribing from the tab keeps the city referencing this tab's handler until OnFrameClose
      // runs.
      this._city.Demands.Changed += new System.Action(this.OnDemandsCollectionChanged);
    }

    public void OnFrameClose()
    {
      // A new delegate for the same instance and method still matches the one added in Initialize,
      // so this removes it.
      this._city.Demands.Changed -= new System.Action(this.OnDemandsCollectionChanged);
    }

    private void OnDemandsCollectionChanged() => this._body.OnDemandsCollectionChanged();
  }
}
