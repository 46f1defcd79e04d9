namespace QuateRel.Recipes
{
	/// <summary>
	/// Represents a target where a recipe could be running.
	/// </summary>
	public class RecipeTarget
	{
		/// <summary>
		/// Asset type ID.
		/// </summary>
		public int AssetId { get; set; }
	}
}
