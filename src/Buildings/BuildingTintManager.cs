/*
 * Keeps an optional default color for each building instance. Setting null removes the entry,
 * after which TryGetDefaultColor returns false for that building.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Buildings
{
	public class BuildingTintManager : LazyManager<BuildingTintManager>
	{
		private readonly Dictionary<Building, Color> _buildingToDefaultColor = new Dictionary<Building, Color>();

		public void SetDefaultColor(Building building, Color? color)
		{
			if (color.HasValue)
			{
				_buildingToDefaultColor[building] = color.Value;
			}
			else
			{
				_buildingToDefaultColor.Remove(building);
			}
		}

		public bool TryGetDefaultColor(Building building, out Color color)
		{
			return _buildingToDefaultColor.TryGetValue(building, out color);
		}
	}
}
