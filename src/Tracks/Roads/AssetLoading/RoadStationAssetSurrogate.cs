/*
 * Holds a road station asset's values as read from its file. Import fills in defaults for null
 * Range and RangeMultiplier and converts Roads into recipe roads.
 */
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Tracks.Roads.AssetLoading {
	public class RoadStationAssetSurrogate : BuildingAssetSurrogate {
		public bool Freight {
			get;
			set;
		}

		public bool Passenger {
			get;
			set;
		}

		public int? Range {
			get;
			set;
		}

		public float? RangeMultiplier {
			get;
			set;
		}

		public string ResearchUri {
			get;
			set;
		}

		public VehicleStationRoadInfoSurrogate[] Roads {
			get;
			set;
		}

		public bool UseSimpleNames {
			get;
			set;
		}
	}
}
