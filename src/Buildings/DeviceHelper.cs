/*
 * Static helpers that link a building to its child conveyors and pick a recipe from the items
 * present on them. Two coroutines poll the connections each frame: one until a recipe's inputs
 * have arrived, one until an item is accepted for output.
 */
using System.Collections;
using System.Collections.Generic;
using QuateRel.Recipes;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;
using UnityEngine;

namespace QuateRel.Buildings
{
	public static class DeviceHelper
	{
		public static List<TrackConnection> GetConveyorConnections(Building building)
		{
			var connections = new List<TrackConnection>();
			for (int i = 0; i < building.ChildrenCount; ++i)
			{
				if (building.GetChild(i) is Conveyor conveyor)
				{
					connections.Add(TrackHelper.GetConnection(conveyor, building.transform.position, false, default(Vector3)));
				}
			}
			return connections;
		}

		/// <summary>
		/// Returns the first recipe in array order whose input items all appear on some connection,
		/// or null when the connections carry no items at all.
		/// </summary>
		public static Recipe GetRecipe(Recipe[] recipes, List<TrackConnection> connections)
		{
			using (var existedItems = PooledHashSet<Item>.Take())
			{
				foreach (var connection in connections)
				{
					var item = ConveyorCargoHelper.GetItem(connection);
					if (item != null)
					{
						existedItems.Add(item);
					}
				}
				if (existedItems.Count == 0)
				{
					return null;
				}
				foreach (var recipe in recipes)
				{
					bool validRecipe = true;
					foreach (var recipeItem in recipe.InputItems)
					{
						if (!existedItems.Contains(recipeItem.Item))
						{
							validRecipe = false;
							break;
						}
					}
					if (validRecipe)
					{
						return recipe;
					}
				}
			}
			return null;
		}

		public static IEnumerator WaitForConsumeItems(Recipe recipe, IList<TrackConnection> connections, IDictionary<Item, int> waitingItems)
		{
			// Required counts are rounded, and items that round to zero are never waited for.
			waitingItems.Clear();
			foreach (var recipeItem in recipe.InputItems)
			{
				var itemCount = Mathf.RoundToInt(recipeItem.Count);
				if (itemCount > 0)
				{
					waitingItems[recipeItem.Item] = itemCount;
				}
			}
			while (true)
			{
				foreach (var recipeItem in recipe.InputItems)
				{
					var item = recipeItem.Item;
					// Every connection is tried for each still-needed item, so a count of 2 can be
					// met in one frame by two connections.
					foreach (var connection in connections)
					{
						if (waitingItems.TryGetValue(item, out int count) && count > 0)
						{
							if (ConveyorCargoHelper.InputItem(connection, item))
							{
								count--;
								if (count > 0)
								{
									waitingItems[item] = count;
								}
								else
								{
									waitingItems.Remove(item);
								}
							}
						}
					}
				}
				if (waitingItems.Count == 0)
				{
					break;
				}
				yield return null;
			}
		}

		/// <summary>
		/// Retries every frame until a single connection accepts the item, then ends.
		/// </summary>
		public static IEnumerator WaitForOutputItem(IList<TrackConnection> connections, Item item)
		{
			while (true)
			{
				foreach (var connection in connections)
				{
					if (ConveyorCargoHelper.OutputItem(connection, item, false))
					{
						yield break;
					}
				}
				yield return null;
			}
		}
	}
}
