/*
 * Opens the right window for a city or a vehicle location, falling back to a region or
 * dead-location window when the object is not usable.
 */
namespace QuateRel.Game.UI
{
  using System;
  using Cities;
  using Tracks;

  public static class GameUIHelper
  {
    public static void ShowCityWindow(City city)
    {
      // A city in a region that is not unlocked opens its region's details instead.
      if (city.Region.State == RegionState.Unlocked)
      {
        CityWindow.ShowUnique(city);
      }
      else
      {
        RegionDetailsWindow.ShowUnique(city.Region);
      }
    }

    public static void ShowWindow(VehicleDestinationLocation location)
    {
      if (!location.IsDead)
      {
        switch (location)
        {
          case VehicleStationLocation vehicleStationLocation:
            StationWindow.ShowFor(vehicleStationLocation);
            break;
          case VehicleDepotLocation vehicleDepotLocation:
            DepotWindow.ShowFor(vehicleDepotLocation);
            break;
          default:
            // Any live location other than a station or depot throws.
            throw new ArgumentOutOfRangeException(nameof(location));
        }
      }
      else
      {
        DeadLocationWindow.ShowFor(location);
      }

      // The click sound plays for every path, including dead locations.
      Audio.SoundManager.Current.PlayOnce(R.Audio.Click);
    }
  }
}
