/*
 * Conveyor fields read from an asset file. Mesh URIs are grouped by ConveyorType, and belts allow
 * several URIs per type. The lofter ingredient lists are converted on import, and a null MaxLength
 * falls back to 75.
 */
using System.Collections.Generic;
using QuateRel.Buildings.AssetLoading;
using QuateRel.Lofting.AssetLoading;

namespace QuateRel.Tracks.Conveyors.AssetLoading
{
	public class ConveyorAssetSurrogate : PrimitiveBuildingAssetSurrogate
	{
		public LofterIngredientSurrogate[] BeltLofterIngredients
		{
			get;
			set;
		}

		/// <summary>
		/// Each URI in a type's array is loaded as a separate Unity mesh.
		/// </summary>
		public Dictionary<ConveyorType, string[]> BeltMeshes
		{
			get;
			set;
		}

		public LofterIngredientSurrogate[] EmbankmentLofterIngredients
		{
			get;
			set;
		}

		public float Height
		{
			get;
			set;
		}

		public LofterIngredientSurrogate[] LofterIngredients
		{
			get;
			set;
		}

		public int? MaxLength
		{
			get;
			set;
		}

		public Dictionary<ConveyorType, string> Meshes
		{
			get;
			set;
		}

		public Dictionary<ConveyorType, string> MeshesWithEmbankment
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
