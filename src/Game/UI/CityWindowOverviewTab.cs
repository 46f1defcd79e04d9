/*
 * Connects the overview tab's header and body to the city window that owns them.
 */
using UnityEngine;

namespace QuateRel.Game.UI
{
  public class CityWindowOverviewTab : MonoBehaviour
  {
    private CityWindow _window;
    private CityWindowOverviewTabHeader _header;
    private CityWindowOverviewTabBody _body;

    public void Initialize(CityWindow cityWindow)
    {
      this._window = cityWindow;
      this._header = this.transform.Find<CityWindowOverviewTabHeader>("Header");
      this._body = this.transform.Find<CityWindowOverviewTabBody>("Body");
      // The header and body are both initialized from the same window.
      this._header.Initialize(this._window);
      this._body.Initialize(this._window);
    }
  }
}
