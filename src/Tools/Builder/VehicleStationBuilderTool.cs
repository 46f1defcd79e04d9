/*
 * Builder tool for vehicle stations that turns the recipe's track entries into platforms and
 * manages the station's destination location. As the ghost moves, PlaceGhost looks for an
 * overlapping dead location of the same vehicle type and highlights it. BuildGhost then assigns
 * the platforms. It either revives that highlighted location for the new station or creates a
 * location with the next generated name. Subclasses supply the track recipes and explain how to
 * read the stops, track index and built track from each one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tools.Builder
{
  public abstract class VehicleStationBuilderTool : StorageNetworkBuildingBuilderTool
  {
    private VehicleStationLocation _location;

    protected VehicleStationBuilderTool(StorageNetworkBuildingRecipe recipe)
      : base(recipe)
    {
    }

    protected VehicleStation Ghost
    {
      get => (VehicleStation) base.Ghost;
      set => base.Ghost = value;
    }

    /// <summary>
    /// The highlighted location is released only when the base tool agrees to deactivate.
    /// </summary>
    public override bool Deactivate(bool soft)
    {
      if (!base.Deactivate(soft))
        return false;
      if (this._location != null)
      {
        this._location.Indicator.Highlight = false;
        this._location = null;
      }
      return true;
    }

    protected override void BuildGhost()
    {
      this.Ghost.Platforms = this.GetPlatforms();
      base.BuildGhost();
      if (this._location != null)
      {
        // A dead location found while placing is reused, and its highlight is switched off.
        LazyManager<VehicleDestinationLocationManager>.Current.Resurrect(this._location, this.Ghost);
        this.Ghost.SetLocation(this._location);
        this._location.Indicator.Highlight = false;
      }
      else
      {
        string nextName = LazyManager<VehicleDestinationLocationManager>.Current.GetNextName(this.Ghost, this.Ghost.SharedData.UseSimpleNames);
        VehicleStationLocation location = LazyManager<VehicleDestinationLocationManager>.Current.CreateLocation(this.Ghost, nextName);
        this.Ghost.SetLocation(location);
      }
    }

    /// <summary>
    /// A house with at least one target node in the storage network gets the company tint color.
    /// Every other building keeps the base tint.
    /// </summary>
    protected override Color GetDefaultTintColor(Building building) => building is House house && LazyManager<StorageNetworkManager>.Current.GetTargetNodes(house).Count > 0 ? GameColors.WhiteModeCompanyTintColor : base.GetDefaultTintColor(building);

    protected override void PlaceGhost(Xyz position)
    {
      base.PlaceGhost(position);
      // Any previous highlight is cleared first, so this tool highlights at most one dead location
      // at a time.
      if (this._location != null)
      {
        this._location.Indicator.Highlight = false;
        this._location = null;
      }
      VehicleStationLocation overlappingDeadLocation = LazyManager<VehicleDestinationLocationManager>.Current.FindOverlappingDeadLocation<VehicleStationLocation>(this.Ghost, this.Ghost.VehicleType);
      if (overlappingDeadLocation != null)
      {
        overlappingDeadLocation.Indicator.Highlight = true;
        this._location = overlappingDeadLocation;
      }
    }

    protected abstract BuildingRecipeTrack[] GetRecipes();

    protected abstract int[] GetStops(BuildingRecipeTrack trackRecipe);

    protected abstract Track GetTrack(BuildingRecipeTrack trackRecipe);

    protected abstract int? GetTrackIndex(BuildingRecipeTrack trackRecipe);

    /// <summary>
    /// A platform holds at most two stops. The first fills Stop1, the second fills Stop2, and any
    /// further stops are dropped.
    /// </summary>
    private void AddStop(VehicleStationPlatform vehicleStationTrack, TrackConnection stop)
    {
      if (vehicleStationTrack.Stop1 == null)
      {
        vehicleStationTrack.Stop1 = stop;
      }
      else
      {
        if (vehicleStationTrack.Stop2 != null)
          return;
        vehicleStationTrack.Stop2 = stop;
      }
    }

    private VehicleStationPlatform[] GetPlatforms()
    {
      // Recipes are grouped by track index. Entries without an index, such as the end rails of a
      // rail recipe, belong to no platform.
      Dictionary<int, List<BuildingRecipeTrack>> dictionary1 = new Dictionary<int, List<BuildingRecipeTrack>>();
      foreach (BuildingRecipeTrack buildingRecipeTrack in this.GetRecipes())
      {
        int? trackIndex = this.GetTrackIndex(buildingRecipeTrack);
        if (trackIndex.HasValue)
        {
          List<BuildingRecipeTrack> recipeTrackList;
          if (!dictionary1.TryGetValue(trackIndex.Value, out recipeTrackList))
            dictionary1.Add(trackIndex.Value, recipeTrackList = new List<BuildingRecipeTrack>());
          recipeTrackList.Add(buildingRecipeTrack);
        }
      }
      List<VehicleStationPlatform> list1 = new List<VehicleStationPlatform>();
      // One platform is created per track index, in dictionary enumeration order.
      foreach (var data in dictionary1)
      {
        VehicleStationPlatform vehicleStationTrack = new VehicleStationPlatform()
        {
          VehicleStation = this.Ghost
        };
        List<Track> list2 = new List<Track>();
        foreach (BuildingRecipeTrack trackRecipe in data.Value)
        {
          Track track = this.GetTrack(trackRecipe);
          // Recipes whose track can't be resolved are skipped, so a platform can end up with fewer
          // tracks or none. The Unity null check also treats destroyed objects as null.
          if ((Object) track != (Object) null)
          {
            list2.Add(track);
            int[] stops = this.GetStops(trackRecipe);
            if (stops != null)
            {
              // Each stop index becomes a connection on its track. For example, a rail station of
              // length 3 gives connection 1 of the first segment as Stop1 and connection 0 of the
              // last segment as Stop2.
              foreach (int num in stops)
                this.AddStop(vehicleStationTrack, track.GetConnection(num));
            }
          }
        }
        vehicleStationTrack.Tracks = list2.ToArray();
        list1.Add(vehicleStationTrack);
      }
      return list1.ToArray();
    }
  }
}
