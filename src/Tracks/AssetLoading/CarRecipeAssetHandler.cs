/*
 * Imports "carrecipe" assets through the shared vehicle recipe import, typed as car recipes built
 * from car units.
 */
using QuateRel.AssetLoading;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.AssetLoading
{
	public class CarRecipeAssetHandler : VehicleRecipeAssetHandler
	{
		public override string Extension
		{
			get
			{
				return "carrecipe";
			}
		}

		protected internal override object Import(AssetInfo assetInfo)
		{
			return this.Import<CarRecipe, CarUnit>(assetInfo);
		}
	}
}
