/*
 * Road station recipe whose road entries also record stop connection indices and a track index.
 * The builder uses the track index to group roads into platforms.
 */
using QuateRel.Buildings;

namespace QuateRel.Tools.Builder
{
  public class RoadStationRecipe : StorageNetworkBuildingRecipe
  {
    public RoadStationRecipe.RoadStationRecipeRoad[] Roads
    {
      get => (RoadStationRecipe.RoadStationRecipeRoad[]) base.Roads;
      set => base.Roads = value;
    }

    public class RoadStationRecipeRoad : BuildingRecipeRoad
    {
      public int[] Stops { get; set; }

      public int? TrackIndex { get; set; }
    }
  }
}
