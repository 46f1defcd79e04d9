/*
 * Shared import path for rail signal assets. A subclass picks the surrogate and component types
 * and calls Import from its own Import override. Import loads the surrogate and fills a
 * RailSignalSharedData. It then builds the signal's game object and collider from the first mesh
 * and adds a child quad that marks the signal's direction.
 */
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Buildings;
using QuateRel.Researches;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public abstract class RailSignalAssetHandler : AssetHandler
	{
		protected void Import<TSurrogate, TRailSignal>(AssetInfo assetInfo, out TSurrogate surrogate, out TRailSignal railSignal) where TSurrogate : RailSignalAssetSurrogate where TRailSignal : RailSignal
		{
			surrogate = LoadData<TSurrogate>(assetInfo);
			RailSignalSharedData railSignalSharedData = AssetHandlerHelper.CreateSharedData<RailSignalSharedData>(assetInfo);
			railSignalSharedData.AssetId = assetInfo.Id;
			railSignalSharedData.DisplayName = AssetHandlerHelper.GetDisplayNameOrKey(assetInfo);
			railSignalSharedData.BasePrice = surrogate.Price;
			// Meshes keep the order of MeshUris; only the first one is used below, so a signal
			// asset needs at least one mesh URI.
			railSignalSharedData.Meshes = surrogate.MeshUris.Select((string x) => (LazyManager<MeshVariantManager>.Current.Get(x))).ToArray();
			railSignalSharedData.Generation = Generation.Parse(surrogate.Generation);
			// An empty category URI counts as missing, while ResearchUri is only checked for null.
			if (!string.IsNullOrEmpty(surrogate.CategoryUri))
			{
				railSignalSharedData.Category = Manager<AssetLibrary>.Current.Get<AssetCategory>(surrogate.CategoryUri);
			}
			if (surrogate.ResearchUri != null)
			{
				railSignalSharedData.Research = Manager<AssetLibrary>.Current.Get<Research>(surrogate.ResearchUri);
			}
			Mesh mesh = railSignalSharedData.Meshes[0];
			GameObject gameObject = AssetHandlerHelper.CreateGameObject(assetInfo.Uri, mesh);
			MeshCollider meshCollider = gameObject.AddComponent<MeshCollider>();
			// The collider reuses the first mesh as a convex shape.
			meshCollider.convex = true;
			meshCollider.sharedMesh = mesh;
			railSignal = gameObject.AddComponent<TRailSignal>();
			railSignal.SharedData = railSignalSharedData;
			AddDirection(gameObject.transform);
		}

		private void AddDirection(Transform parent)
		{
			GameObject gameObject = new GameObject("Direction");
			// With worldPositionStays false the child keeps an identity local transform, so the
			// quad sits at the signal's origin.
			gameObject.transform.SetParent(parent, worldPositionStays: false);
			gameObject.layer = 15;
			gameObject.AddComponent<MeshFilter>().sharedMesh = LazyManager<QuadManager>.Current.GetXZ();
			MeshRenderer meshRenderer = gameObject.AddComponent<MeshRenderer>();
			meshRenderer.sharedMaterial = R.Materials.Signals.BlockGreen;
			meshRenderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
			meshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
			meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			meshRenderer.receiveShadows = false;
		}
	}
}
