/*
 * Copies the settings that every track bridge kind shares from a loaded surrogate onto the
 * bridge's shared data. A subclass such as the conveyor bridge handler calls it after its own
 * building import. Heights, pier offset and lofter ingredients are copied unchanged. Mesh and
 * research references are looked up by URI.
 */
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Tracks.AssetLoading
{
	public abstract class TrackBridgeAssetHandler : AssetHandler
	{
		protected void ImportSharedData<TSurrogate, TSharedData>(TSurrogate surrogate, TSharedData sharedData) where TSurrogate : TrackBridgeAssetSurrogate where TSharedData : TrackBridgeSharedData
		{
			sharedData.MinHeight = surrogate.MinHeight;
			sharedData.MaxHeight = surrogate.MaxHeight;
			sharedData.DefaultHeight = surrogate.DefaultHeight;
			// LINQ Select throws on a null source, so a bridge asset must supply
			// LofterIngredients, even if the array is empty.
			sharedData.LofterIngredients = surrogate.LofterIngredients.Select(x => x.ToLofterIngredient()).ToArray();
			// Each pier mesh URI that is null is skipped, so the matching shared-data mesh keeps
			// whatever value it already held.
			if (surrogate.PierBottomMeshUri != null)
			{
				sharedData.PierBottomMesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.PierBottomMeshUri);
			}
			if (surrogate.PierMeshUri != null)
			{
				sharedData.PierMesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.PierMeshUri);
			}
			if (surrogate.PierTopMeshUri != null)
			{
				sharedData.PierTopMesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.PierTopMeshUri);
			}
			sharedData.PierOffset = surrogate.PierOffset;
			if (surrogate.ResearchUri != null)
			{
				sharedData.Research = Manager<AssetLibrary>.Current.Get<Researches.Research>(surrogate.ResearchUri);
			}
		}
	}
}
