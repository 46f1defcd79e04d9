/*
 * Generates the rail layout of a rail station from a width, meaning the number of tracks, and a
 * length. It then turns the recipe back into a station that is sized, rotated and rebuilt.
 */
using System.Collections.Generic;
using QuateRel.Buildings;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tools.Builder
{
  public class RailStationRecipe : StorageNetworkBuildingRecipe
  {
    public int Length { get; private set; }

    public RailStationRecipe.RailStationRecipeRail[] Rails
    {
      get => (RailStationRecipe.RailStationRecipeRail[]) base.Rails;
      set => base.Rails = value;
    }

    public int Width { get; private set; }

    public static RailStationRecipe GenerateRecipe(
      int width,
      int length,
      RailStation asset)
    {
      List<RailStationRecipe.RailStationRecipeRail> stationRecipeRailList = new List<RailStationRecipe.RailStationRecipeRail>();
      for (int index1 = 0; index1 < width; ++index1)
      {
        // Each track gets length + 2 segments, from -1 to length. For length 3, positions -1 and 3
        // are the ends and 0 to 2 are the inner segments. End segments are punctual, are rebuilt
        // together with their connection, allow signals and have no track index. The -1 end is
        // also rotated 180 degrees. Inner segments are straight, allow no signals and carry the
        // track index.
        for (int index2 = -1; index2 < length + 1; ++index2)
        {
          using (PooledList<int> pooledList = PooledList<int>.Take())
          {
            bool flag1 = index2 == -1;
            bool flag2 = index2 == length;
            bool flag3 = flag1 || flag2;
            // The first inner segment gets stop connection 1 and the last gets connection 0. With
            // length 1, the single segment gets both, as [1, 0].
            if (index2 == 0)
              pooledList.Add(1);
            if (index2 == length - 1)
              pooledList.Add(0);
            // Tracks are spaced 2 + middle platform width apart along X, starting after the left
            // platform. For example, a left width of 1 and a middle width of 3 give X = 1, 6 and
            // 11.
            stationRecipeRailList.Add(new RailStationRecipe.RailStationRecipeRail()
            {
              AssetId = asset.SharedData.Rail.AssetId,
              Position = new Xyz(asset.SharedData.LeftPlatformWidth + index1 * (2 + asset.SharedData.MiddlePlatformWidth), 0, index2),
              Rotation = (flag1 ? BuildingRotation.Rotate180 : BuildingRotation.Rotate0),
              RailType = (flag3 ? RailType.Punctual : RailType.Straight),
              RebuildMode = (flag3 ? RebuildMode.ThisAndConnection : RebuildMode.ThisOnly),
              DisallowSignals = !flag3,
              TrackIndex = flag3 ? new int?() : new int?(index1),
              Stops = pooledList.Count > 0 ? pooledList.ToArray() : null
            });
          }
        }
      }
      return new RailStationRecipe()
      {
        Building = asset,
        Width = width,
        Length = length,
        Rails = stationRecipeRailList.ToArray()
      };
    }

    public override Building Instantiate()
    {
      Building instantiate = base.Instantiate();
      RailStation railStation = (RailStation) instantiate;
      // The size is computed from the recipe's width and length. The station is then rotated 270
      // degrees and rebuilt before it is returned.
      railStation.Size = railStation.GetSize(this.Width, this.Length);
      railStation.Rotate(BuildingRotation.Rotate270, true);
      railStation.Rebuild();
      return instantiate;
    }

    public class RailStationRecipeRail : BuildingRecipeRail
    {
      public int[] Stops { get; set; }

      public int? TrackIndex { get; set; }
    }
  }
}
