/*
 * Road entry of a station asset. The write-only StopConnectionIndex becomes a one-element Stops,
 * and null leaves Stops as it is.
 */
using System;

namespace QuateRel.Tracks.Roads.AssetLoading {
	public class VehicleStationRoadInfoSurrogate : RoadInfoSurrogate {
		[Obsolete]
		public int? StopConnectionIndex {
			set {
				if (value != null) {
					Stops = new[] { value.Value };
				}
			}
		}

		public int[] Stops {
			get;
			set;
		}

		public int? TrackIndex {
			get;
			set;
		}
	}
}
