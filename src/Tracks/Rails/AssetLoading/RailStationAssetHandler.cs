/*
 * Imports a rail station. The surrogate's legacy platform settings are rewritten first.
 * RailStationSharedData is then built with platforms, size limits and range, and attached to a new
 * RailStation. Last, a recipe sized to the default width and length is generated and registered.
 * GetPlatform converts each platform surrogate and loads only the meshes that are given.
 */
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Buildings;
using QuateRel.Researches;
using QuateRel.Tools.Builder;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailStationAssetHandler : AssetHandler
	{
		public override string Extension => "railstation";

		protected internal override object Import(AssetInfo assetInfo)
		{
			var surrogate = LoadData<RailStationAssetSurrogate>(assetInfo);
			RailStation railStation = AssetHandlerHelper.CreateGameObject(assetInfo.Uri).AddComponent<RailStation>();
			// Legacy rewrites edit the surrogate in place before anything reads it, so the
			// platform setup below sees the new values, and the right platform always becomes a
			// mirrored copy of the left.
			if (surrogate.Legacy)
			{
				surrogate.MirrorLeftPlatform = true;
				if (surrogate.LeftPlatform != null)
				{
					surrogate.LeftPlatform.Width = 1;
					surrogate.LeftPlatform.Offset = new Vector3(0.5f, 0f, 0f);
					surrogate.LeftPlatform.Mirror = false;
				}
				if (surrogate.MiddlePlatform != null)
				{
					surrogate.MiddlePlatform.Width = 0;
					surrogate.MiddlePlatform.Offset = default(Vector3);
					surrogate.MiddlePlatform.Mirror = false;
				}
			}
			RailStationSharedData sharedData = AssetHandlerHelper.CreateBuildingSharedData<RailStationSharedData>(assetInfo, surrogate, Xyz.One);
			sharedData.Freight = surrogate.Freight;
			sharedData.Passenger = surrogate.Passenger;
			sharedData.Height = surrogate.Height;
			sharedData.Rail = Manager<AssetLibrary>.Current.Get<Rail>(surrogate.RailUri);
			sharedData.LeftPlatform = GetPlatform(surrogate.LeftPlatform);
			sharedData.MiddlePlatform = GetPlatform(surrogate.MiddlePlatform);
			// With MirrorLeftPlatform set, the left surrogate is reused for the right side with
			// its mirror flag flipped.
			sharedData.RightPlatform = GetPlatform(surrogate.MirrorLeftPlatform ? surrogate.LeftPlatform : surrogate.RightPlatform, surrogate.MirrorLeftPlatform);
			sharedData.SetWidth(surrogate.MinWidth, surrogate.MaxWidth, surrogate.DefaultWidth);
			sharedData.SetLength(surrogate.MinLength, surrogate.MaxLength, surrogate.DefaultLength);
			RailStationSharedData railStationSharedData = sharedData;
			// A missing Range becomes 22 for passenger and 20 for other stations, then is
			// multiplied by RangeMultiplier (or 1) and rounded; e.g. no Range, not passenger,
			// multiplier 1.5 gives 30.
			railStationSharedData.Range = Mathf.RoundToInt((surrogate.Range ?? (sharedData.Passenger ? 22 : 20)) * (surrogate.RangeMultiplier ?? 1f));
			sharedData.UseSimpleNames = surrogate.UseSimpleNames;
			railStation.SharedData = sharedData;
			// Size and recipe read the defaults held after SetWidth and SetLength, so these lines
			// must come after them.
			railStation.Size = railStation.GetSize(sharedData.DefaultWidth, sharedData.DefaultLength);
			var railStationRecipe = RailStationRecipe.GenerateRecipe(sharedData.DefaultWidth, sharedData.DefaultLength, railStation);
			railStationRecipe.Hidden = surrogate.Hidden;
			if (surrogate.ResearchUri != null)
			{
				railStationRecipe.Research = Manager<AssetLibrary>.Current.Get<Research>(surrogate.ResearchUri);
			}
			LazyManager<BuildingRecipeManager>.Current.Register(railStationRecipe);
			return railStation;
		}

		private RailStationPlatform GetPlatform(RailStationAssetSurrogate.Platform surrogate, bool mirror = false)
		{
			// A missing platform surrogate yields a null platform, not an empty one.
			if (surrogate == null)
			{
				return null;
			}
			// XOR flips the stored flag for the mirrored copy: a left platform with Mirror false
			// becomes a right platform with Mirror true, and the reverse.
			RailStationPlatform railStationPlatform = new RailStationPlatform
			{
				Width = surrogate.Width,
				Offset = surrogate.Offset,
				Mirror = (surrogate.Mirror ^ mirror)
			};
			if (surrogate.Mesh != null)
			{
				railStationPlatform.Mesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.Mesh);
			}
			if (surrogate.Cap1Mesh != null)
			{
				railStationPlatform.Cap1Mesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.Cap1Mesh);
			}
			if (surrogate.Cap2Mesh != null)
			{
				railStationPlatform.Cap2Mesh = LazyManager<MeshVariantManager>.Current.Get(surrogate.Cap2Mesh);
			}
			if (surrogate.Decorations != null)
			{
				// Null decoration entries stay null, so each decoration keeps its index.
				railStationPlatform.SetDecorations(surrogate.Decorations.Select((string x) => (x == null) ? null : LazyManager<MeshVariantManager>.Current.Get(x)).ToList());
			}
			return railStationPlatform;
		}
	}
}
