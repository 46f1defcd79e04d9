/*
 * Recipe pipe entry that adds the pipe type used to fetch the asset.
 */
using QuateRel.Tracks.Pipes;

namespace QuateRel.Buildings
{
	public class BuildingRecipePipe : BuildingRecipeTrack
	{
		public PipeType PipeType { get; set; }
	}
}
