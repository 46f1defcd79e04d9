/*
 * Road entry of a depot asset, with optional spawn and despawn connection indices.
 */
namespace QuateRel.Tracks.Roads.AssetLoading {
	public class VehicleDepotRoadInfoSurrogate : RoadInfoSurrogate {
		public int? DespawnConnectionIndex {
			get;
			set;
		}

		public int? SpawnConnectionIndex {
			get;
			set;
		}
	}
}
