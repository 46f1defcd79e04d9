using UnityEngine;

namespace QuateRel.Recipes
{
	/// <summary>
	/// Describes an item that is required or produced by a recipe.
	/// </summary>
	public class RecipeItem
	{
		/// <summary>
		/// The number of items per cycle.
		/// </summary>
		public float Count { get; set; }

		public int Index { get; set; }

		/// <summary>
		/// An item.
		/// </summary>
		public Item Item { get; set; }

		/// <summary>
		/// A probability that <see cref="Count"/> items is produced.
		/// </summary>
		public float Probability { get; set; }

		public float GetCountWithProbability()
		{
			// Probability 1 skips the random draw. A probability of 0.25 yields Count on about a
			// quarter of calls and 0 otherwise.
			if (Probability == 1)
				return Count;

			return Random.value <= Probability ? Count : 0;
		}
	}
}
