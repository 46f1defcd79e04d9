/*
 * Imports "trainrecipe" assets through the shared vehicle recipe import, typed as train recipes
 * whose section units are train units.
 */
using QuateRel.AssetLoading;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tracks.AssetLoading
{
	public class TrainRecipeAssetHandler : VehicleRecipeAssetHandler
	{
		public override string Extension
		{
			get
			{
				return "trainrecipe";
			}
		}

		protected internal override object Import(AssetInfo assetInfo)
		{
			return this.Import<TrainRecipe, TrainUnit>(assetInfo);
		}
	}
}
