/*
 * Bridge fields as read from an asset file, with references still stored as URI strings.
 * TrackBridgeAssetHandler.ImportSharedData later resolves them to meshes and research.
 */
using QuateRel.Buildings.AssetLoading;
using QuateRel.Lofting.AssetLoading;

namespace QuateRel.Tracks.AssetLoading
{
	public abstract class TrackBridgeAssetSurrogate : PrimitiveBuildingAssetSurrogate
	{
		public int DefaultHeight
		{
			get;
			set;
		}

		public LofterIngredientSurrogate[] LofterIngredients
		{
			get;
			set;
		}

		public int MaxHeight
		{
			get;
			set;
		}

		public int MinHeight
		{
			get;
			set;
		}

		/// <summary>
		/// When this is null, the bottom pier mesh is not assigned on import; the pier and top pier
		/// URIs work the same way.
		/// </summary>
		public string PierBottomMeshUri
		{
			get;
			set;
		}

		public string PierMeshUri
		{
			get;
			set;
		}

		public float PierOffset
		{
			get;
			set;
		}

		public string PierTopMeshUri
		{
			get;
			set;
		}

		public string ResearchUri
		{
			get;
			set;
		}
	}
}
