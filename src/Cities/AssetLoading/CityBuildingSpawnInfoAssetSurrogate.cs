/*
 * Holds the raw fields of a city building spawn file. The obsolete write-only properties map older
 * field names onto Probability and BuildingUri.
 */
using UnityEngine;
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Cities.AssetLoading
{
	public class CityBuildingSpawnInfoAssetSurrogate
	{
		public string BuildingLiveryName { get; set; }

		public string BuildingUri { get; set; }

		public Vector2 Density { get; set; } = Vector2.up;

		public float Probability { get; set; } = 1f;

		[System.Obsolete]
		public int ProportionalCount
		{
			// A count of 50 becomes a probability of 0.5, and anything over 100 clamps to 1.
			set => Probability = Mathf.Clamp01(value / 100f);
		}

		public int Spacing { get; set; }

		public string Tag { get; set; }

		public Vector2 Status { get; set; } = Vector2.up;

		[System.Obsolete]
		public string Uri { set => BuildingUri = value; }
	}
}
