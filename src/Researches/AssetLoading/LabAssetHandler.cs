/*
 * Imports lab assets. It builds the lab building and its shared data from the surrogate, copies
 * the efficiency, adds animation, sounds and smoke, and registers a storage network recipe tied to
 * the research URI and the hidden flag.
 */
using QuateRel.AssetLoading;
using QuateRel.Tools.Builder;

namespace QuateRel.Researches.AssetLoading
{
	public class LabAssetHandler : AssetHandler
	{
		public override string Extension => "lab";

		protected internal override object Import(AssetInfo assetInfo)
		{
			AssetHandlerHelper.ImportBuilding<LabAssetSurrogate, Lab, LabSharedData>(assetInfo, out var surrogate, out var lab, out var sharedData);
			sharedData.Efficiency = surrogate.Efficiency;

			AssetHandlerHelper.AddAnimation(lab, surrogate.Submeshes, surrogate.Sounds);
			AssetHandlerHelper.AddSmokes(lab, surrogate.Smokes);

			AssetHandlerHelper.RegisterBuildingRecipe<StorageNetworkBuildingRecipe>(lab, surrogate.ResearchUri, surrogate.Hidden);

			return lab;
		}
	}
}
