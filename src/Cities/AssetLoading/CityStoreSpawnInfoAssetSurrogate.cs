/*
 * Holds the raw fields of a store spawn file. The nullable demand and price fields let the handler
 * tell an omitted value from zero, and the obsolete setters map older building field names onto
 * the store fields.
 */
namespace QuateRel.Cities.AssetLoading
{
	public class CityStoreSpawnInfoAssetSurrogate
	{
		[System.Obsolete]
		public string BuildingLiveryName { set => StoreLiveryName = value; }

		[System.Obsolete]
		public string BuildingUri { set => StoreUri = value; }

		public int? Demand { get; set; }

		public float? DemandMultiplier { get; set; }

		public string ItemUri { get; set; }

		public string ParentUri { get; set; }

		public double? Price { get; set; }

		public double? PriceMultiplier { get; set; }

		public string StoreLiveryName { get; set; }

		public string StoreUri { get; set; }

		public string Tag { get; set; }

		public int Tier { get; set; }
	}
}
