/*
 * Specializes the vehicle station builder for roads. The recipe's roads serve as the track
 * recipes, and stops, track index and the built track are read from each road entry. The casts
 * assume that every entry is a RoadStationRecipeRoad.
 */
using QuateRel.Buildings;
using QuateRel.Tracks;

namespace QuateRel.Tools.Builder
{
  public class RoadStationBuilderTool : VehicleStationBuilderTool
  {
    public RoadStationBuilderTool(RoadStationRecipe recipe)
      : base(recipe)
    {
    }

    protected RoadStationRecipe Recipe
    {
      get => (RoadStationRecipe) base.Recipe;
      set => base.Recipe = value;
    }

    protected override BuildingRecipeTrack[] GetRecipes() => this.Recipe.Roads;

    protected override int[] GetStops(BuildingRecipeTrack trackRecipe) => ((RoadStationRecipe.RoadStationRecipeRoad) trackRecipe).Stops;

    protected override Track GetTrack(BuildingRecipeTrack trackRecipe) => RoadHandler.GetTrack((BuildingRecipeRoad) trackRecipe);

    protected override int? GetTrackIndex(BuildingRecipeTrack trackRecipe) => ((RoadStationRecipe.RoadStationRecipeRoad) trackRecipe).TrackIndex;
  }
}
