/*
 * Recipe conveyor entry that adds the conveyor type and a flip flag, both applied by
 * BuildingRecipe.Instantiate.
 */
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Buildings
{
	public class BuildingRecipeConveyor : BuildingRecipeTrack
	{
		public ConveyorType ConveyorType { get; set; }

		public bool IsFlipped { get; set; }
	}
}
