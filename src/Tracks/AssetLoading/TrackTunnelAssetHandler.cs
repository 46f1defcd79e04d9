/*
 * Copies the settings that every track tunnel kind shares from a loaded surrogate onto the
 * tunnel's shared data. Depth limits are copied directly. The main mesh, both cap meshes and the
 * research are looked up by URI, but only for URIs that are non-null. A null URI leaves the
 * existing shared-data value unchanged.
 */
using QuateRel.AssetLoading;
using QuateRel.Buildings.AssetLoading;

namespace QuateRel.Tracks.AssetLoading
{
	public abstract class TrackTunnelAssetHandler : AssetHandler
	{
		protected void ImportSharedData<TSurrogate, TSharedData>(TSurrogate surrogate, TSharedData sharedData) where TSurrogate : TrackTunnelAssetSurrogate where TSharedData : TrackTunnelSharedData
		{
			if (surrogate.MeshUri != null)
			{
				sharedData.Mesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.MeshUri);
			}
			if (surrogate.InCapMeshUri != null)
			{
				sharedData.InCapMesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.InCapMeshUri);
			}
			if (surrogate.OutCapMeshUri != null)
			{
				sharedData.OutCapMesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.OutCapMeshUri);
			}
			// Depths pass through as integers exactly as the asset gives them.
			sharedData.MinDepth = surrogate.MinDepth;
			sharedData.MaxDepth = surrogate.MaxDepth;
			sharedData.DefaultDepth = surrogate.DefaultDepth;
			if (surrogate.ResearchUri != null)
			{
				sharedData.Research = Manager<AssetLibrary>.Current.Get<Researches.Research>(surrogate.ResearchUri);
			}
		}
	}
}
