/*
 * Orders vehicles by their consist. It compares each vehicle's units position by position, using
 * the rank of each unit's asset id in the unit manager's ordered id list.
 */
using System;
using System.Collections.Generic;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.FleetWindowContent.Comparers
{
	public class VehicleConsistComparer : IComparer<Vehicle>
	{
		public int Compare(Vehicle vehicle1, Vehicle vehicle2)
		{
			var orderedUnitAssetIds = LazyManager<VehicleUnitManager>.Current.GetOrderedUnitAssetIds();
			var units1 = vehicle1.Units;
			var units2 = vehicle2.Units;
			var min = Math.Min(units1.Count, units2.Count);

			for (var i = 0; i < min; i++)
			{
				var assetId1 = units1[i].SharedData.AssetId;
				var assetId2 = units2[i].SharedData.AssetId;
				var index1 = orderedUnitAssetIds.IndexOf(assetId1);
				var index2 = orderedUnitAssetIds.IndexOf(assetId2);

				// Only the first differing rank matters; units after it are never looked at.
				if (index1 != index2)
				{
					return index1.CompareTo(index2);
				}
			}

			// If all shared positions match, the vehicle with fewer units sorts first.
			return units1.Count.CompareTo(units2.Count);
		}
	}
}
