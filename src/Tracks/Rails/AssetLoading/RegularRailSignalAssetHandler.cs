/*
 * Imports a "railsignal" asset through the shared rail signal import, attaching a BlockRailSignal
 * component and returning it as the asset.
 */
namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RegularRailSignalAssetHandler : RailSignalAssetHandler
	{
		public override string Extension => "railsignal";

		protected internal override object Import(QuateRel.AssetLoading.AssetInfo assetInfo)
		{
			RailSignalAssetSurrogate surrogate;
			BlockRailSignal railSignal;
			Import<RailSignalAssetSurrogate, BlockRailSignal>(assetInfo, out surrogate, out railSignal);
			return railSignal;
		}
	}
}
