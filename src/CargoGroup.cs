/*
 * Counts cargo sharing an item and route. Combine keeps this group's item and route, adds the
 * counts and keeps the earlier spawn time, so 3 at 10 plus 5 at 7 gives 8 at 7.
 */
using UnityEngine;

namespace QuateRel
{
  public struct CargoGroup
  {
    public CargoGroup(Item item, CargoRoute route, int count, float minSpawnTime)
    {
      Item = item;
      Route = route;
      Count = count;
      MinSpawnTime = minSpawnTime;
    }

    public int Count { get; set; }
    public Item Item { get; set; }
    public float MinSpawnTime { get; set; }
    public CargoRoute Route { get; set; }

    public CargoGroup Combine(CargoGroup other)
    {
      return new CargoGroup(Item, Route, Count + other.Count, Mathf.Min(MinSpawnTime, other.MinSpawnTime));
    }
  }
}
