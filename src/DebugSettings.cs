/*
 * Holds 94 process-wide boolean flags as static auto-properties with nothing behind them. A write
 * only stores the value, validates nothing and raises no event. Code that reads a flag therefore
 * picks up a change on its next read rather than being told about it.
 */
namespace QuateRel
{
	/// <summary>
	/// Developer switches for debug drawing, logging and shortcuts. All start off, so a normal
	/// game runs without them; a developer turns them on at run time (console, debugger or a test)
	/// and the systems that read them change behaviour or draw gizmos from the next frame on.
	/// </summary>
	public static class DebugSettings
	{
		/// <summary>
		/// Each flag is static and defaults to false. Nothing in this class resets a flag, so a
		/// value stays until something sets it again.
		/// </summary>
		public static bool AllowCityRemoving { get; set; }

		/// <summary>
		/// Flags are independent: turning on one of the two removal switches leaves the other as it
		/// was.
		/// </summary>
		public static bool AllowHeadquartersRemoving { get; set; }

		public static bool AssetEditingHelper { get; set; }

		public static bool AssetPaintTool { get; set; }

		public static bool BuildingBoundingBoxes { get; set; }

		public static bool BuildingChildren { get; set; }

		public static bool BuildingFacades { get; set; }

		public static bool BuildingForwards { get; set; }

		public static bool BuildingIds { get; set; }

		public static bool BuildingParent { get; set; }

		public static bool BuildingPositions { get; set; }

		public static bool CameraFloat { get; set; }

		public static bool CarCouplingPositions { get; set; }

		public static bool CargoGeneration { get; set; }

		public static bool CargoManager { get; set; }

		public static bool CargoRouteStationBlocks { get; set; }

		public static bool CargoRouteTimings { get; set; }

		public static bool CargoRouteUpdatePath { get; set; }

		/// <summary>
		/// The list is kept in ordinal order, uppercase before lowercase, which is why
		/// CargoRouteUpdatePath comes before Cargoes. A new flag belongs at its sorted place.
		/// </summary>
		public static bool Cargoes { get; set; }

		public static bool CityGrowth { get; set; }

		public static bool ConveyorInputsOutputs { get; set; }

		public static bool ConveyorNextConnections { get; set; }

		public static bool ConveyorOperatorSpawnConnections { get; set; }

		public static bool Coordinates { get; set; }

		public static bool Counters { get; set; }

		public static bool CurrentCompany { get; set; }

		public static bool DemandLevelTooltip { get; set; }

		/// <summary>
		/// This flag and the Ignore flags below are named for turning something off, so their
		/// default of false leaves that behaviour in place.
		/// </summary>
		public static bool DisableIndicatorsSort { get; set; }

		public static bool ExtendedInfoToolMode { get; set; }

		public static bool ForceWhiteResearchCategory { get; set; }

		public static bool IgnoreDepotMatching { get; set; }

		public static bool IgnoreRegions { get; set; }

		public static bool Inflation { get; set; }

		public static bool LogCityDemandRecipeProbabilities { get; set; }

		public static bool MasterCargoes { get; set; }

		/// <summary>
		/// MasterCargoes and MasterCargoesOrder are separate properties, and setting one leaves the
		/// other false. The same holds for the SlaveCargoes pair.
		/// </summary>
		public static bool MasterCargoesOrder { get; set; }

		public static bool ObstacleCargoesOrder { get; set; }

		public static bool OverwriteAssets { get; set; }

		public static bool PoolManager { get; set; }

		public static bool PreviewIcons { get; set; }

		public static bool RailBlockManager { get; set; }

		/// <summary>
		/// Ordinal sorting is also why RailBlockManager comes before RailBlocks.
		/// </summary>
		public static bool RailBlocks { get; set; }

		public static bool RailLinks { get; set; }

		public static bool RailSignalConnections { get; set; }

		public static bool RailSignalExits { get; set; }

		public static bool RailSignalPositions { get; set; }

		public static bool RailSignalValues { get; set; }

		public static bool ReactiveCityDemands { get; set; }

		public static bool ReactiveCityGrowth { get; set; }

		public static bool ResearchRequirements { get; set; }

		public static bool RoadSidewalks { get; set; }

		public static bool SaveIconsToDisk { get; set; }

		/// <summary>
		/// ShowHiddenItems and ShowHiddenStorages do not imply each other; each must be set on its
		/// own.
		/// </summary>
		public static bool ShowHiddenItems { get; set; }

		public static bool ShowHiddenStorages { get; set; }

		public static bool SlaveCargoes { get; set; }

		public static bool SlaveCargoesOrder { get; set; }

		public static bool SlowDownUIAnimations { get; set; }

		public static bool StorageBuildingSiblings { get; set; }

		public static bool StorageNetwork { get; set; }

		public static bool SwitchCameraViewsRandomly { get; set; }

		public static bool TrackConnections { get; set; }

		public static bool TrackJoints { get; set; }

		public static bool TrackPathNodeManager { get; set; }

		/// <summary>
		/// TrackPaths and TrackPathsSimplified are independent, and nothing here stops both from
		/// being on at once.
		/// </summary>
		public static bool TrackPaths { get; set; }

		public static bool TrackPathsSimplified { get; set; }

		public static bool TrackPool { get; set; }

		public static bool TrackUnitBounds { get; set; }

		public static bool TrackUnitManager { get; set; }

		public static bool TrackUnitPaths { get; set; }

		public static bool TrackUnits { get; set; }

		public static bool TrainAudioDebug { get; set; }

		public static bool TrainBogies { get; set; }

		public static bool TrainDummy { get; set; }

		public static bool TrainNextSignals { get; set; }

		public static bool UpdateBehaviourPerformance { get; set; }

		public static bool VehicleBrakingDistance { get; set; }

		public static bool VehicleDestinationStops { get; set; }

		public static bool VehicleDestinationTarget { get; set; }

		public static bool VehicleForces { get; set; }

		public static bool VehicleMaintenance { get; set; }

		public static bool VehiclePathNodeGroups { get; set; }

		public static bool VehiclePathNodes { get; set; }

		public static bool VehicleReactiveWear { get; set; }

		public static bool VehicleReplacementGroupByStorages { get; set; }

		public static bool VehicleStationStopConnections { get; set; }

		public static bool VehicleUnitCabs { get; set; }

		public static bool VehicleUnitGenerations { get; set; }

		public static bool VehicleUnitStorages { get; set; }

		public static bool VehicleUpdatePath { get; set; }

		public static bool VehicleUpdateQueue { get; set; }

		public static bool VehicleVisitedTrackPathNodes { get; set; }

		public static bool VehicleWear { get; set; }

		/// <summary>
		/// Sorts after every Vehicle flag because 'e' comes before 'i'.
		/// </summary>
		public static bool VirtualTrackPathfinder { get; set; }

		/// <summary>
		/// None of these flags is read within this class, so a new one changes nothing until other
		/// code checks it.
		/// </summary>
		public static bool WritePatchedAssets { get; set; }
	}
}
