/*
 * Turns a conveyor asset into a Conveyor prototype. The primitive building import creates the
 * surrogate, the conveyor and the shared data. Conveyor-specific lofting lists and mesh tables are
 * then filled in, and a building recipe is registered for it. The mesh tables are keyed by
 * ConveyorType, and each URI is resolved to a mesh.
 */
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.Buildings;
using QuateRel.Buildings.AssetLoading;
using QuateRel.Lofting;

namespace QuateRel.Tracks.Conveyors.AssetLoading
{
	public class ConveyorAssetHandler : AssetHandler
	{
		public override string Extension
		{
			get
			{
				return "conveyor";
			}
		}

		protected internal override object Import(AssetInfo assetInfo)
		{
			ConveyorAssetSurrogate primitiveSurrogate;
			Conveyor conveyor;
			ConveyorSharedData sharedData;
			AssetHandlerHelper.ImportPrimitiveBuilding(assetInfo, out primitiveSurrogate, out conveyor, out sharedData);
			sharedData.Height = primitiveSurrogate.Height;
			// An asset without MaxLength gets 75; a given value such as 40 is kept.
			sharedData.MaxLength = primitiveSurrogate.MaxLength ?? 75;
			sharedData.LofterIngredients = primitiveSurrogate.LofterIngredients.Select(x => x.ToLofterIngredient()).ToArray();
			// Embankment ingredients are appended after the plain ones, so the embankment variant
			// also lofts the base pieces. For example, 2 plain ingredients and 1 embankment
			// ingredient give 3.
			sharedData.WithEmbankmentLofterIngredients = sharedData.LofterIngredients.Concat(primitiveSurrogate.EmbankmentLofterIngredients.Select(x => x.ToLofterIngredient())).ToArray();
			sharedData.BeltLofterIngredients = primitiveSurrogate.BeltLofterIngredients.Select(x => x.ToLofterIngredient()).ToArray();
			sharedData.Meshes = primitiveSurrogate.Meshes.ToDictionary(x => x.Key, x => LazyManager<MeshVariantManager>.Current.Get(x.Value));
			sharedData.MeshesWithEmbankment = primitiveSurrogate.MeshesWithEmbankment.ToDictionary(x => x.Key, x => LazyManager<MeshVariantManager>.Current.Get(x.Value));
			// Belts hold several meshes per type, each fetched from the asset library as a Unity
			// mesh, while the other tables hold one mesh variant per type.
			sharedData.BeltMeshes = primitiveSurrogate.BeltMeshes.ToDictionary(x => x.Key, x => x.Value.Select(y => Manager<AssetLibrary>.Current.Get<UnityEngine.Mesh>(y)).ToArray());
			conveyor.SetType(ConveyorType.Straight, false);
			// The recipe's conveyor entries come from AssetHandlerHelper.Extend over Straight and
			// Cap, and the lambda stamps each entry with its ConveyorType.
			AssetHandlerHelper.RegisterBuildingRecipe<BuildingRecipe>(conveyor, primitiveSurrogate.ResearchUri, primitiveSurrogate.Hidden).Conveyors = AssetHandlerHelper.Extend<BuildingRecipeConveyor, ConveyorType>(conveyor.AssetId, ConveyorType.Straight, ConveyorType.Cap, (x, y) => x.ConveyorType = y);
			return conveyor;
		}
	}
}
