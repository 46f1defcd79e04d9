/*
 * Shows the city's current demand limit next to the limit one step higher, along with the
 * population that step requires. The values are computed from the city's population thresholds.
 * They are refreshed once at setup, again whenever the header is re-enabled, and at most every
 * half second while it is active.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Cities;

namespace QuateRel.Game.UI
{
  public class CityWindowDemandsTabHeader : MonoBehaviour
  {
    private City _city;
    private Text _currentDemandsText;
    private Text _currentPopulationText;
    /// <summary>
    /// Guards OnEnable, which can run before Initialize has set _city.
    /// </summary>
    private bool _initialized;
    private Text _nextDemandsText;
    private Text _nextPopulationText;

    public void Initialize(CityWindow window)
    {
      this._city = window.City;
      this._currentDemandsText = this.transform.Find<Text>("DemandsLimit/ValueContainer/CurrentValue");
      this._nextDemandsText = this.transform.Find<Text>("DemandsLimit/ValueContainer/NextValue");
      this._currentPopulationText = this.transform.Find<Text>("RequiredPopulation/ValueContainer/CurrentValue");
      this._nextPopulationText = this.transform.Find<Text>("RequiredPopulation/ValueContainer/NextValue");
      this.transform.Find<Text>("RequiredPopulation/Label").text = S.RequiredPopulation.ToUpper();
      this.transform.Find<Text>("DemandsLimit/Label").text = S.DemandsLimit.ToUpper();
      this.Invalidate();
      this._initialized = true;
    }

    protected void OnEnable()
    {
      if (!this._initialized)
        return;
      this.Invalidate();
    }

    protected void Update()
    {
      if (!TimeHelper.OncePerTime(0.5))
        return;
      this.Invalidate();
    }

    private void Invalidate()
    {
      // The default target is the population needed for one demand above the base limit.
      int population1 = this._city.GetPopulation(this._city.BaseDemandLimit + 1);
      if (this._city.Type == CityType.Industrial && this._city.Status != CityStatus.Megapolis)
      {
        int population2 = this._city.GetPopulation((CityStatus) ((int) this._city.Status + 1));
        // Industrial cities get one more demand per status, so below Megapolis the next status
        // threshold is used instead when it is still ahead of the current population and comes sooner.
        if (population2 > this._city.Population && population2 < population1)
          population1 = population2;
      }
      // When no positive threshold is found, the current population is used as the target, so both
      // population fields show the same number.
      if (population1 <= 0)
        population1 = Mathf.Max(population1, this._city.Population);
      this._currentDemandsText.text = this._city.DemandLimit.ToString();
      this._nextDemandsText.text = (this._city.DemandLimit + 1).ToString();
      // The current value is capped at the target. With 1200 people and a target of 1000, both
      // fields read 1000.
      this._currentPopulationText.text = StringHelper.Nicify(Mathf.Min(this._city.Population, population1));
      this._nextPopulationText.text = StringHelper.Nicify(population1);
    }
  }
}
