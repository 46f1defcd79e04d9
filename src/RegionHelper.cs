/*
 * Works out square-ring positions of region grid coordinates and counts the regions in
 * RegionManager.Current that are Unlocked. Positive coordinates are shifted down by one, so tier 0
 * is the 2×2 block where x and z are each 0 or 1.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
  public static class RegionHelper
  {
    public static int GetTier(Xz xz)
    {
      return Mathf.Max(Mathf.Abs(xz.X - (xz.X > 0 ? 1 : 0)), Mathf.Abs(xz.Z - (xz.Z > 0 ? 1 : 0)));
    }

    public static int GetRingIndex(Xz xz)
    {
      var tier = GetTier(xz);
      var t2 = tier + 1;
      // Indices run up the left column from 0, then along the top row, down the right column and
      // back along the bottom; at tier 1, (2,2) gives 1+2+2+1 = 6.
      if (xz.X == -tier)
      {
        return xz.Z + tier;
      }
      if (xz.Z == t2)
      {
        return 1 + tier * 2 + xz.X + tier;
      }
      if (xz.X == t2)
      {
        return 2 + tier * 4 + t2 - xz.Z;
      }
      if (xz.Z == -tier)
      {
        return 3 + tier * 6 + t2 - xz.X;
      }
      return 0;
    }

    public static int GetRingLength(Xz xz)
    {
      // Tier 0 holds 4 cells; tier 1, the 4×4 square minus the inner 2×2, holds 12.
      return GetTier(xz) * 8 + 4;
    }

    public static void GetUnlockedRegions(List<Region> result)
    {
      var regions = RegionManager.Current.Regions;
      for (var i = 0; i < regions.Count; ++i)
      {
        var r = regions[i];
        if (r.State == RegionState.Unlocked)
        {
          result.Add(r);
        }
      }
    }

    public static int GetUnlockedRegionsCount()
    {
      var result = 0;
      var regions = RegionManager.Current.Regions;
      for (var i = 0; i < regions.Count; ++i)
      {
        if (regions[i].State == RegionState.Unlocked)
        {
          result++;
        }
      }
      return result;
    }
  }
}
