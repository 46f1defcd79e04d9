/*
 * Holds one item in transit with its spawn time and an optional route. The station properties are
 * read from Route, and RouteIndex selects the next stop.
 */
using System;
using QuateRel.Tracks;

namespace QuateRel
{
  public struct Cargo
  {
    /// <summary>
    /// Uses the current world time as the spawn time.
    /// </summary>
    public Cargo(Item item) : this(item, TimeManager.Current.WorldTime)
    {
    }

    public Cargo(Item item, float spawnTime)
    {
      if (item == null)
      {
        throw new ArgumentNullException(nameof(item));
      }
      Item = item;
      SpawnTime = spawnTime;
      Route = null;
      RouteIndex = 0;
    }

    public Item Item { get; set; }
    public VehicleStation NextStation => Route.GetNextStation(RouteIndex);
    public CargoRoute Route { get; set; }
    public int RouteIndex { get; set; }
    public VehicleStation SourceStation => Route?.SourceStation;
    public float SpawnTime { get; set; }
    public VehicleStation TargetStation => Route?.TargetStation;
  }
}
