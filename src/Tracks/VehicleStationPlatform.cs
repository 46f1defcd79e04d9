/*
 * Describes a station platform with one or two stops; Position averages both stops or uses Stop1
 * alone, and a null station marks the platform removed.
 */
using UnityEngine;

namespace QuateRel.Tracks
{
	public class VehicleStationPlatform
	{
		public Vector3 Position => Stop2 == null ? Stop1.Position : (Stop1.Position + Stop2.Position) / 2;

		public bool Removed => VehicleStation == null;

		public TrackConnection Stop1 { get; set; }

		public TrackConnection Stop2 { get; set; }

		public Track[] Tracks { get; set; }

		public VehicleStation VehicleStation { get; set; }
	}
}
