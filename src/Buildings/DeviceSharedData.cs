/*
 * Per-building shared data that carries a device's recipe target.
 */
using QuateRel.Recipes;

namespace QuateRel.Buildings
{
	public class DeviceSharedData : BuildingSharedData
	{
		public RecipeTarget RecipeTarget { get; set; }
	}
}
