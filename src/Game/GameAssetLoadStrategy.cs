/*
 * Builds the game's asset loading setup from three calls. GetPacks picks the packs to load from
 * the pack ids enabled for the current save. RegisterHandlers adds every asset handler type to the
 * shared AssetLibrary. ShouldLoad lets every pack and extension through, so the only filtering
 * happens when packs are chosen. The class holds no state, so every instance behaves the same.
 */
using System.Collections.Generic;
using QuateRel.AssetLoading.Handlers;
using QuateRel.AssetLoading.Patching;
using QuateRel.AssetManagement;
using QuateRel.Buildings.AssetLoading;
using QuateRel.Cities.AssetLoading;
using QuateRel.Deposits.AssetLoading;
using QuateRel.Electricity.AssetLoading;
using QuateRel.Localization.AssetLoading;
using QuateRel.Recipes.AssetLoading;
using QuateRel.Researches.AssetLoading;
using QuateRel.Storages.AssetLoading;
using QuateRel.Theming;
using QuateRel.Tracks.AssetLoading;
using QuateRel.Tracks.Conveyors.AssetLoading;
using QuateRel.Tracks.Pipes.AssetLoading;
using QuateRel.Tracks.Rails.AssetLoading;
using QuateRel.Tracks.Roads.AssetLoading;

namespace QuateRel.Game;

/// <summary>
/// Implements the library's load strategy; AssetLibrary, not this class, decides when each of the
/// three methods is called.
/// </summary>
public class GameAssetLoadStrategy : IAssetLibraryLoadStrategy
{
	/// <summary>
	/// Only packs whose ids are returned by EnabledPacksPerSaveHelper are handed to the library;
	/// what happens to an id with no matching pack is up to PackManager.
	/// </summary>
	public IEnumerable<Pack> GetPacks()
	{
		return LazyManager<PackManager>.Current.GetPacks(EnabledPacksPerSaveHelper.GetEnabledPackIds());
	}

	/// <summary>
	/// Gets the AssetLibrary singleton once and registers each handler by type only, with no
	/// arguments, so this method creates no handler instances.
	/// </summary>
	public void RegisterHandlers()
	{
		AssetLibrary current = Manager<AssetLibrary>.Current;
		// Handlers for generic data (JSON, URI bindings, asset patches) come first, then text and
		// currency, then raw media formats (models, audio, video, images), themes and playlists.
		current.RegisterHandler<JsonAssetHandler>();
		current.RegisterHandler<UriBindingCollectionAssetHandler>();
		current.RegisterHandler<AssetPatchAssetHandler>();
		current.RegisterHandler<LocaleAssetHandler>();
		current.RegisterHandler<StringsAssetHandler>();
		current.RegisterHandler<CurrencyAssetHandler>();
		current.RegisterHandler<ObjAssetHandler>();
		current.RegisterHandler<WavAssetHandler>();
		current.RegisterHandler<OggAssetHandler>();
		current.RegisterHandler<Mp4AssetHandler>();
		current.RegisterHandler<PngAssetHandler>();
		current.RegisterHandler<ThemeAssetHandler>();
		current.RegisterHandler<PlaylistAssetHandler>();
		// Content definitions: categories, research, item groups and items, world dressing such as
		// plants, decorations, biomes and names, and recipes.
		current.RegisterHandler<AssetCategoryAssetHandler>();
		current.RegisterHandler<ResearchAssetHandler>();
		current.RegisterHandler<ItemGroupAssetHandler>();
		current.RegisterHandler<ItemAssetHandler>();
		current.RegisterHandler<PlantAssetHandler>();
		current.RegisterHandler<DecorationAssetHandler>();
		current.RegisterHandler<BiomeAssetHandler>();
		current.RegisterHandler<NamesAssetHandler>();
		current.RegisterHandler<RecipeTargetAssetHandler>();
		current.RegisterHandler<RecipeAssetHandler>();
		current.RegisterHandler<SmokeAssetHandler>();
		current.RegisterHandler<HouseAssetHandler>();
		current.RegisterHandler<StoreAssetHandler>();
		current.RegisterHandler<CityHallAssetHandler>();
		current.RegisterHandler<LabAssetHandler>();
		// Track families grouped together: conveyors, pipes, rails with signals, depots and train
		// parts, then roads with stations, depots and car parts.
		current.RegisterHandler<ConveyorAssetHandler>();
		current.RegisterHandler<ConveyorBridgeAssetHandler>();
		current.RegisterHandler<ConveyorTunnelAssetHandler>();
		current.RegisterHandler<PipeAssetHandler>();
		current.RegisterHandler<RailAssetHandler>();
		current.RegisterHandler<RailBridgeAssetHandler>();
		current.RegisterHandler<RailTunnelAssetHandler>();
		current.RegisterHandler<RailStationAssetHandler>();
		current.RegisterHandler<RegularRailSignalAssetHandler>();
		current.RegisterHandler<ChainRailSignalAssetHandler>();
		current.RegisterHandler<RailDepotAssetHandler>();
		current.RegisterHandler<TrainCouplingAssetHandler>();
		current.RegisterHandler<TrainAxleAssetHandler>();
		current.RegisterHandler<TrainBogieAssetHandler>();
		current.RegisterHandler<TrainSmokeAssetHandler>();
		current.RegisterHandler<TrainAudioAssetHandler>();
		current.RegisterHandler<TrainUnitAssetHandler>();
		current.RegisterHandler<TrainRecipeAssetHandler>();
		current.RegisterHandler<RoadAssetHandler>();
		current.RegisterHandler<RoadBridgeAssetHandler>();
		current.RegisterHandler<RoadTunnelAssetHandler>();
		current.RegisterHandler<RoadStationAssetHandler>();
		current.RegisterHandler<RoadDepotAssetHandler>();
		current.RegisterHandler<CarCouplingAssetHandler>();
		current.RegisterHandler<CarAxleAssetHandler>();
		current.RegisterHandler<CarSmokeAssetHandler>();
		current.RegisterHandler<CarAudioAssetHandler>();
		current.RegisterHandler<CarUnitAssetHandler>();
		current.RegisterHandler<CarRecipeAssetHandler>();
		// Remaining buildings, city spawn info, deposit recipes and the item and passenger storage
		// collection kinds.
		current.RegisterHandler<ConveyorConnectorAssetHandler>();
		current.RegisterHandler<WarehouseAssetHandler>();
		current.RegisterHandler<MineAssetHandler>();
		current.RegisterHandler<DeviceAssetHandler>();
		current.RegisterHandler<ConveyorFilterAssetHandler>();
		current.RegisterHandler<ConveyorBufferAssetHandler>();
		current.RegisterHandler<PoleAssetHandler>();
		current.RegisterHandler<HeadquartersAssetHandler>();
		current.RegisterHandler<CityBuildingSpawnInfoAssetHandler>();
		current.RegisterHandler<CityStoreSpawnInfoAssetHandler>();
		current.RegisterHandler<DepositRecipeAssetHandler>();
		current.RegisterHandler<ItemStorageCollectionAssetHandler>();
		current.RegisterHandler<HeapItemStorageCollectionAssetHandler>();
		current.RegisterHandler<StackItemStorageCollectionAssetHandler>();
		current.RegisterHandler<PassengerStorageCollectionAssetHandler>();
	}

	/// <summary>
	/// Always returns true, whatever the pack or extension, so every file of every selected pack
	/// goes on to its handler.
	/// </summary>
	public bool ShouldLoad(Pack pack, string extension)
	{
		return true;
	}

	public GameAssetLoadStrategy()
	{
	}
}
