/*
 * Holds the deserialized fields of a rail asset on top of the primitive building fields;
 * RailAssetHandler copies them into the rail's shared data and its recipe.
 */
using System.Collections.Generic;
using QuateRel.Buildings.AssetLoading;
using QuateRel.Lofting.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailAssetSurrogate : PrimitiveBuildingAssetSurrogate
	{
		public double ElectrificationPrice { get; set; }

		public LofterIngredientSurrogate[] EmbankmentLofterIngredients { get; set; }

		public float Height { get; set; }

		public LofterIngredientSurrogate[] LofterIngredients { get; set; }

		public Dictionary<RailType, string> Meshes { get; set; }

		public string PoleMeshUri { get; set; }

		public string ResearchUri { get; set; }

		public float WireHeight { get; set; }
	}
}
