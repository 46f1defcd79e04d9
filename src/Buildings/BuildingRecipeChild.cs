/*
 * A building with the position and rotation it takes within a recipe.
 */
namespace QuateRel.Buildings
{
	public class BuildingRecipeChild
	{
		public Building Building { get; set; }

		public Xyz Position { get; set; }

		public BuildingRotation Rotation { get; set; }
	}
}
