/*
 * Orders vehicles by their cargo. It walks both vehicles' item lists in step and compares each
 * pair by its position in the recipe manager's ordered item list.
 */
using System;
using System.Collections.Generic;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.FleetWindowContent.Comparers
{
	public class VehicleCargoComparer : IComparer<Vehicle>
	{
		public int Compare(Vehicle vehicle1, Vehicle vehicle2)
		{
			var orderedItems = Manager<RecipeManager>.Current.GetOrderedItems();

			var items1 = vehicle1.Items;
			var items2 = vehicle2.Items;

			var min = Math.Min(items1.Count, items2.Count);

			for (var i = 0; i < min; i++)
			{
				var index1 = orderedItems.IndexOf(items1[i]);
				var index2 = orderedItems.IndexOf(items2[i]);

				if (index1 != index2)
				{
					// The first position whose ranks differ decides. If one list is a prefix of
					// the other, the shorter list sorts first: for example [A, B] before [A, B,
					// C].
					return index1.CompareTo(index2);
				}
			}

			return items1.Count.CompareTo(items2.Count);
		}
	}
}
