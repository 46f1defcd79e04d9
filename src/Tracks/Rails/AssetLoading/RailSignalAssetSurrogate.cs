/*
 * Deserialized fields of a rail signal asset. Setting BuildPrice stores the value into Price,
 * reading it gives 0, and ShouldSerializeBuildPrice keeps it from being written out.
 */
namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailSignalAssetSurrogate
	{
		public string CategoryUri { get; set; }

		public string Generation { get; set; }

		public string[] MeshUris { get; set; }

		public double Price { get; set; }

		public string ResearchUri { get; set; }

		[System.ObsoleteAttribute]
		public double BuildPrice
		{
			get
			{
				return 0.0;
			}
			set
			{
				Price = value;
			}
		}

		public bool ShouldSerializeBuildPrice()
		{
			return false;
		}
	}
}
