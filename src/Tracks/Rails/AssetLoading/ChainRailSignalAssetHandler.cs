/*
 * Imports a "chainrailsignal" asset through the shared rail signal import, attaching a
 * ChainBlockRailSignal component and returning it as the asset.
 */
namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class ChainRailSignalAssetHandler : RailSignalAssetHandler
	{
		public override string Extension => "chainrailsignal";

		protected internal override object Import(QuateRel.AssetLoading.AssetInfo assetInfo)
		{
			RailSignalAssetSurrogate surrogate;
			ChainBlockRailSignal railSignal;
			Import<RailSignalAssetSurrogate, ChainBlockRailSignal>(assetInfo, out surrogate, out railSignal);
			return railSignal;
		}
	}
}
