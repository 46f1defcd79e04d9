/*
 * Normalizes a section's count limits so that 0 <= MinCount <= Count <= MaxCount and MaxCount >=
 * 1.
 */
using UnityEngine;

namespace QuateRel.Tracks
{
	public class VehicleRecipeSection
	{
		public VehicleRecipeSection(int? count, int? min, int? max)
		{
			MinCount = Mathf.Max(min ?? 1, 0);
			
			MaxCount = Mathf.Max(new int[]
			{
				MinCount,
				1,
				max ?? 32767
			});
			
			// For example, count null, min 0 and max 5 give MinCount 0, MaxCount 5 and Count 1,
			// while min 3 and max 2 give MaxCount 3 and Count 3.
			Count = Mathf.Clamp(
				count ?? Mathf.Max(MinCount, 1),
				MinCount, MaxCount);
		}

		public bool Configurable
		{
			get
			{
				return MinCount != MaxCount;
			}
		}

		public int Count { get; private set; }

		public int MaxCount { get; private set; }

		public int MinCount { get; private set; }
		
		public VehicleRecipeSectionUnit[] Units { get; set; }
	}
}
