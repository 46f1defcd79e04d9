/*
 * Common fields of a recipe track: asset id, position, rotation and a rebuild mode.
 */
using QuateRel.Tracks;

namespace QuateRel.Buildings
{
	public class BuildingRecipeTrack
	{
		public int AssetId { get; set; }

		public Xyz Position { get; set; }

		public RebuildMode RebuildMode { get; set; }

		public BuildingRotation Rotation { get; set; }
	}
}
