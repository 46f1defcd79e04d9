/*
 * Shows a clickable label in the world above each city, made of a name badge and a population
 * badge. A city whose region is not unlocked gets a lock icon and the locked colour instead. The
 * label is placed at the city hall's hint position, or above the city's surface point when there
 * is no city hall. Clicking it opens the city's window.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.Cities;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class CityIndicator : LabelIndicator
  {
    private City _city;
    private Text _iconText;
    private Text _nameText;
    private Text _populationText;

    public override bool IsVisible
    {
      // The label shows or hides with the city-indicator visibility setting.
      get => VisibilitySettingsHelper.IsVisible(LazyManager<VisibilitySettings>.Current.CityIndicators);
    }

    public static CityIndicator For(City city)
    {
      CityIndicator cityIndicator = LabelIndicator.Create<CityIndicator>();
      cityIndicator.Initialize(city);
      return cityIndicator;
    }

    protected override Vector3 GetWorldPosition()
    {
      // Without a city hall, the label is lifted 5 units above the surface point and shifted 0.5
      // on X and Z.
      return (bool) _city.CityHall ? _city.CityHall.HintPosition : (Vector3) _city.GetSurfacePosition() + new Vector3(0.5f, 5f, 0.5f);
    }

    protected override void InvalidateContent()
    {
      // Nothing is refreshed until the city has a region, because the lock state is read from it.
      if (_city.Region == null)
        return;
      bool flag = _city.Region.State != RegionState.Unlocked;
      _iconText.text = flag ? I.Lock : I.City1;
      _nameText.text = _city.Name;
      _populationText.text = _city.Population.ToString();
      BadgeLabelComponent.BackgroundColor = flag ? GameColors.LockedColor : GameColors.CityColor;
    }

    protected override void OnClick()
    {
      GameUIHelper.ShowCityWindow(_city);
      Manager<SoundManager>.Current.PlayOnce((Sound) R.Audio.Click);
    }

    private void Initialize(City city)
    {
      _city = city;
      // The first badge gets an empty icon here; InvalidateContent fills it with either the lock
      // icon or the city icon.
      BadgeElements badgeElements1 = this.BadgeLabelComponent.AddBadge("", (DisplayString) city.Name);
      _iconText = badgeElements1.Icon;
      _nameText = badgeElements1.Text;
      // The population badge has no initial text; InvalidateContent writes the number into it.
      BadgeElements badgeElements2 = this.BadgeLabelComponent.AddBadge(I.Population, null);
      _populationText = badgeElements2.Text;
      InvalidateContent();
    }
  }
}
