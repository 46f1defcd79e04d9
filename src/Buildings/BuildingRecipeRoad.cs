/*
 * Recipe road entry with the road type used to fetch the asset.
 */
using QuateRel.Tracks.Roads;

namespace QuateRel.Buildings
{
	public class BuildingRecipeRoad : BuildingRecipeTrack
	{
		public RoadType RoadType { get; set; }
	}
}
