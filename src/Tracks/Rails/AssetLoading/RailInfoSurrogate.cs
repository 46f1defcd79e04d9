/*
 * Describes one rail piece by URI, type, position and rotation, plus handle and signal flags.
 */
using QuateRel.Buildings;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailInfoSurrogate
	{
		public bool DisallowSignals { get; set; }

		public bool Handle { get; set; }

		public Xyz Position { get; set; }

		public RailType RailType { get; set; }

		public BuildingRotation Rotation { get; set; }

		public string Uri { get; set; }
	}
}
