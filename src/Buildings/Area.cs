/*
 * Builds lists of integer grid cells around a world position. The public methods take a list from
 * PooledList and fill it through the internal overloads. Circle scans the bounding box of a
 * CircleArea and keeps only the cells that area contains. Square adds every cell between the
 * RectArea bounds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Buildings
{
	public static class Area
	{
		public static PooledList<Xz> Circle(Vector3 origin, int radius)
		{
			var result = PooledList<Xz>.Take();
			Circle(origin, radius, result);
			return result;
		}

		public static PooledList<Xz> Square(Vector3 origin, int halfSide)
		{
			var result = PooledList<Xz>.Take();
			Square(origin, halfSide, result);
			return result;
		}

		internal static void Circle(Vector3 origin, int radius, List<Xz> result)
		{
			var space = new CircleArea(origin, radius);
			// The bounds are inclusive on both ends, so every edge cell is tested.
			for (int x = space.MinX; x <= space.MaxX; x++)
				for (int z = space.MinZ; z <= space.MaxZ; z++)
				{
					var position = new Xz(x, z);
					if (space.Contains(position))
						result.Add(position);
				}
		}

		internal static void Square(Vector3 origin, int halfSide, List<Xz> result)
		{
			var rect = new RectArea(origin, halfSide);
			for (int x = rect.MinX; x <= rect.MaxX; x++)
				for (int z = rect.MinZ; z <= rect.MaxZ; z++)
				{
					// Unlike Circle, every cell in the bounds is kept, with no containment test.
					result.Add(new Xz(x, z));
				}
		}
	}
}
