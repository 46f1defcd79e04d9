/*
 * Runs a station building: its platforms and their stop connections, the vehicles registered to
 * it, and, when it serves passengers, a virtual warehouse registered with the cargo generator.
 * Houses and warehouse-owning stations found among its siblings are cached lazily. MarkStatsDirty
 * clears _statsInvalidated, and the next read of MutualWarehouseStations or Population rebuilds
 * the caches through InvalidateStats, which raises MutualStationsChanged when the set of mutual
 * stations changes. Saving writes platforms as track ids and connection indexes. Loading keeps
 * those ids in a surrogate until OnRestored can resolve them into platform objects by looking
 * buildings up by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Game.UI;
using QuateRel.Generators.Cargo;
using QuateRel.Serialization;
using QuateRel.UI;

namespace QuateRel.Tracks
{
	/// <summary>
	/// Read branches on this version: from 1 the counters are read into the live counters, and from
	/// 2 an optional virtual warehouse follows the dispatcher.
	/// </summary>
	[SchemaVersion(2)]
	public abstract class VehicleStation : StorageNetworkBuilding
	{
		/// <summary>
		/// Incremented by one each time the station's location reports a completed vehicle station
		/// task.
		/// </summary>
		public TimeSpanCounterInt VehiclesServicedCounter { get; } = new(30);

		public TimeSpanCounterInt ItemsProcessedCounter { get; } = new(30);

		public TimeSpanCounterDouble MoneyEarnedCounter { get; } = new(30);

		public abstract VehicleType VehicleType { get; }

		/// <summary>
		/// Raised only from InvalidateStats, and only when the set of mutual warehouse stations was
		/// actually replaced.
		/// </summary>
		public event Action<VehicleStation> MutualStationsChanged;

		public City ClosestCity { get; private set; }

		public Person Dispatcher { get; private set; }

		/// <summary>
		/// This flag decides whether the station gets a virtual warehouse and whether Population
		/// counts houses at all.
		/// </summary>
		public bool IsSupportedRoutedItems => Layer.HasFlag(StorageNetworkLayer.PassengerStation);

		/// <summary>
		/// Average StationsFactor of the houses found among siblings, or 1 when there are none; for
		/// example, houses with factors 0.5 and 1 give 0.75.
		/// </summary>
		public float PassengerSpawnFactor { get; private set; } = 1f;

		/// <summary>
		/// Both shared flags set give FreightStation | PassengerStation, and neither gives None.
		/// </summary>
		public override StorageNetworkLayer Layer
		{
			get
			{
				var result = StorageNetworkLayer.None;
				if (SharedData.Freight) result |= StorageNetworkLayer.FreightStation;
				if (SharedData.Passenger) result |= StorageNetworkLayer.PassengerStation;
				return result;
			}
		}

		/// <summary>
		/// The station's extent along its tracks: Size.X when rotated by 90 or 270, otherwise
		/// Size.Z; for example, Size.X 3 and Size.Z 8 at Rotate90 gives 3.
		/// </summary>
		public int Length => GetLength();

		public VehicleStationLocation Location { get; private set; }

		/// <summary>
		/// Returns the live set, not a copy, rebuilt first if the stats were marked stale.
		/// </summary>
		public ICollection<VehicleStation> MutualWarehouseStations
		{
			get
			{
				if (Helper.Set(ref _statsInvalidated, true))
				{
					InvalidateStats();
				}

				return _mutualWarehouseStations;
			}
		}

		/// <summary>
		/// The passenger storage is looked up once and then cached; without a virtual warehouse the
		/// count is 0.
		/// </summary>
		public int PassengerCount
		{
			get
			{
				if (_passengerStorage == null && VirtualWarehouse != null)
				{
					_passengerStorage = (VirtualPassengerStorage) VirtualWarehouse.GetStorage(VirtualWarehouse.PassengerItem);
				}

				return _passengerStorage?.Count ?? 0;
			}
		}

		/// <summary>
		/// The setter rebuilds _stops from every platform's Stop1 and Stop2 so IsStop stays
		/// consistent with Platforms.
		/// </summary>
		public VehicleStationPlatform[] Platforms
		{
			get => _platforms;
			internal set
			{
				_platforms = value;
				_stops.Clear();
				foreach (var platform in _platforms)
				{
					if (platform == null)
					{
						// A null platform throws after _platforms has already been replaced and
						// only the earlier platforms' stops have been re-added.
						throw new ArgumentNullException("track", "Track can't be null.");
					}

					if (platform.Stop1 != null)
					{
						_stops.Add(platform.Stop1);
					}

					if (platform.Stop2 != null)
					{
						_stops.Add(platform.Stop2);
					}
				}
			}
		}

		public int Population => GetPopulation();

		/// <summary>
		/// Null until SetLocation has been called by the station's location.
		/// </summary>
		public override WorldIndicator PrimaryIndicator => Location?.Indicator;

		public override int Range => SharedData.Range;

		/// <summary>
		/// The getter casts the base shared data, so it requires the building's shared data to be a
		/// VehicleStationSharedData.
		/// </summary>
		public VehicleStationSharedData SharedData
		{
			get => (VehicleStationSharedData) _sharedData;
			set => _sharedData = value;
		}

		public int VehicleCount => _vehicles.Count;

		public VirtualWarehouse VirtualWarehouse { get; private set; }


		public virtual float GetOperationFineMultiplier(float offset)
		{
			return 1f;
		}

		/// <summary>
		/// Adds the base storages, then the storage of every unit of every registered vehicle,
		/// skipping units that return none.
		/// </summary>
		public override void GetStorages(List<IStorage> result)
		{
			base.GetStorages(result);

			for (var i = 0; i < VehicleCount; i++)
			{
				var units = GetVehicle(i).Units;
				for (var j = 0; j < units.Count; j++)
				{
					var storage = units[j].GetStorage();
					if (storage != null)
					{
						result.Add(storage);
					}
				}
			}
		}

		public Vehicle GetVehicle(int index)
		{
			return _vehicles[index];
		}

		public ImmutableList<Vehicle> GetVehicles()
		{
			return _vehicles.ToImmutableList();
		}

		public bool IsStop(TrackConnection connection)
		{
			return _stops.Contains(connection);
		}

		/// <summary>
		/// Own stats are marked stale only for stations that have a virtual warehouse.
		/// </summary>
		public override void MarkSiblingsDirty()
		{
			base.MarkSiblingsDirty();
			if (VirtualWarehouse != null)
			{
				MarkStatsDirty();
			}
		}

		/// <summary>
		/// Clearing the flag makes the next read of MutualWarehouseStations or Population run
		/// InvalidateStats.
		/// </summary>
		public void MarkStatsDirty()
		{
			_statsInvalidated = false;
		}

		public override void OnDrawGizmos()
		{
			base.OnDrawGizmos();

			if (DebugSettings.VehicleStationStopConnections && Platforms != null)
			{
				for (var i = 0; i < Platforms.Length; i++)
				{
					var v = Platforms[i];
					Gizmos.color = i % 2 == 0 ? Color.yellow : Color.green;
					if (v.Stop1 != null)
					{
						GizmosUtils.DrawArrow(v.Stop1.Position, v.Stop1.InnerConnection.Position);
					}

					if (v.Stop2 != null)
					{
						GizmosUtils.DrawArrow(v.Stop2.Position, v.Stop2.InnerConnection.Position);
					}
				}
			}

			VirtualWarehouse?.OnDrawGizmos();
		}

		/// <summary>
		/// Registering the same vehicle twice throws, because UniqueList.Add returns false for a
		/// duplicate.
		/// </summary>
		public void RegisterVehicle(Vehicle vehicle)
		{
			if (!_vehicles.Add(vehicle))
			{
				throw new InvalidOperationException();
			}

			vehicle.VehicleStation = this;
			LazyManager<RoutePathNodeManager>.Current.TryUpdateVehicleTravelTime(vehicle, this);
		}

		/// <summary>
		/// Unregistering a vehicle that is not registered throws.
		/// </summary>
		public void UnregisterVehicle(Vehicle vehicle)
		{
			if (!_vehicles.QuickRemove(vehicle))
			{
				throw new InvalidOperationException();
			}

			vehicle.VehicleStation = null;
		}

		internal void SetLocation(VehicleDestinationLocation location)
		{
			Location = (VehicleStationLocation) location;
		}


		protected internal override void ForceIndicator()
		{
			base.ForceIndicator();
			if (VirtualWarehouse != null && VirtualWarehouse.Indicator != null)
			{
				LazyManager<ForceIndicatorVisibilityManager>.Current.Force(VirtualWarehouse.Indicator);
			}
		}

		protected internal override void OnBuiltOrRestored()
		{
			base.OnBuiltOrRestored();

			// Subscribing here is paired with the unsubscription in OnRemoved, which happens only
			// for built stations.
			Manager<RegionManager>.Current.RegionStateChanged += OnRegionStateChanged;
		}

		/// <summary>
		/// Requires Read to have filled _surrogate; the surrogate is dropped afterwards, so this
		/// runs once per load.
		/// </summary>
		protected internal override void OnRestored()
		{
			base.OnRestored();

			var platforms = new VehicleStationPlatform[_surrogate.Platforms.Length];
			for (var i = 0; i < _surrogate.Platforms.Length; ++i)
			{
				var platformSurrogate = _surrogate.Platforms[i];
				var platform = new VehicleStationPlatform
				{
					VehicleStation = this,
					Stop1 = TrackConnectionSurrogate.FindTrackConnection(platformSurrogate.Stop1),
					Stop2 = platformSurrogate.Stop2.TrackId != 0
						? TrackConnectionSurrogate.FindTrackConnection(platformSurrogate.Stop2)
						: null
				};
				// Each id is resolved through BuildingManager and cast to Track, so an id naming
				// any other building type makes Cast throw.
				platform.Tracks = platformSurrogate.TrackIds.Select(x => LazyManager<BuildingManager>.Current.FindById(x)).Cast<Track>().ToArray();
				platforms[i] = platform;
			}

			Platforms = platforms;

			_surrogate = null;

			VirtualWarehouse?.OnRestored();
		}

		/// <summary>
		/// Fields are read in exactly the order Write emits them; any change to one needs the same
		/// change to the other.
		/// </summary>
		protected internal override void Read(StateBinaryReader reader)
		{
			base.Read(reader);

			_surrogate = new Surrogate
			{
				Platforms = new Surrogate.PlatformSurrogate[reader.ReadInt()]
			};
			for (var i = 0; i < _surrogate.Platforms.Length; ++i)
			{
				var platformSurrogate = new Surrogate.PlatformSurrogate();
				platformSurrogate.Stop1 = reader.ReadTrackConnectionSurrogate();
				platformSurrogate.Stop2 = reader.ReadTrackConnectionSurrogate();
				platformSurrogate.TrackIds = reader.ReadIntArray();
				_surrogate.Platforms[i] = platformSurrogate;
			}

			if (SchemaVersion<VehicleStation>.AtLeast(1))
			{
				VehiclesServicedCounter.Read(reader);
				ItemsProcessedCounter.Read(reader);
				MoneyEarnedCounter.Read(reader);
			}
			else
			{
				// for compatibility
				new PeriodCounterInt(Period.Month).Read(reader);
				// Schema 0 saves hold the counters in an older per-month format; they are read
				// into throwaway counters only to advance the reader, leaving the live counters
				// empty.
				new PeriodCounterInt(Period.Month).Read(reader);
				new PeriodCounterDouble(Period.Month).Read(reader);
			}

			Dispatcher = reader.ReadPerson();

			if (SchemaVersion<VehicleStation>.AtLeast(2))
			{
				var virtualWarehouseNodeId = reader.ReadInt();
				// Write stores 0 when there is no warehouse; a positive id recreates the warehouse
				// with that node id and its storages before its own state is read.
				if (virtualWarehouseNodeId > 0)
				{
					VirtualWarehouse = new VirtualWarehouse(this, virtualWarehouseNodeId);
					InitializeVirtualStorages(VirtualWarehouse);
					VirtualWarehouse.Read(reader);
				}
			}
		}

		protected internal override void Write(StateBinaryWriter writer)
		{
			base.Write(writer);

			// Stop1 must be non-null here; a missing Stop2 is written as track id 0 and index 0,
			// which OnRestored reads back as no second stop.
			writer.WriteInt(Platforms.Length);
			foreach (var platform in Platforms)
			{
				var tracks = platform.Tracks;
				writer.WriteInt(platform.Stop1.Track.Id);
				writer.WriteInt(platform.Stop1.Index);
				writer.WriteInt(platform.Stop2?.Track.Id ?? 0);
				writer.WriteInt(platform.Stop2?.Index ?? 0);
				writer.WriteInt(tracks.Length);
				foreach (var track in tracks)
				{
					writer.WriteInt(track.Id);
				}
			}

			VehiclesServicedCounter.Write(writer);
			ItemsProcessedCounter.Write(writer);
			MoneyEarnedCounter.Write(writer);
			writer.WritePerson(Dispatcher);

			// The node id doubles as a presence marker: 0 means no warehouse data follows.
			writer.WriteInt(VirtualWarehouse?.NodeId ?? 0);
			VirtualWarehouse?.Write(writer);
		}

		protected override Vector2 GetStorageNetworkVisualizationScreenOffset()
		{
			return LabelIndicator.ScreenOffset;
		}

		/// <summary>
		/// Subclasses add their storages here; it is called before Register on build and before
		/// VirtualWarehouse.Read on load, so storages exist when state is read.
		/// </summary>
		protected virtual void InitializeVirtualStorages(VirtualWarehouse virtualWarehouse)
		{
		}

		/// <summary>
		/// A new station gets a dispatcher and its closest city, and a virtual warehouse only when
		/// it serves passengers.
		/// </summary>
		protected override void OnBuilt()
		{
			base.OnBuilt();

			Dispatcher = LazyManager<NamesProvider>.Current.GetPerson();
			ClosestCity = Manager<RegionManager>.Current.GetClosestCity(transform.position.ToXz());

			if (IsSupportedRoutedItems && VirtualWarehouse == null)
			{
				VirtualWarehouse = new VirtualWarehouse(this);
				InitializeVirtualStorages(VirtualWarehouse);
				VirtualWarehouse.Register();
				LazyManager<CargoGenerator>.Current.Register(this, VirtualWarehouse);
			}
		}

		/// <summary>
		/// Unsubscribes only when built, matching the subscription made in OnBuiltOrRestored.
		/// </summary>
		protected override void OnRemoved()
		{
			if (IsBuilt)
			{
				Manager<RegionManager>.Current.RegionStateChanged -= OnRegionStateChanged;
			}

			base.OnRemoved();

			VirtualWarehouse?.Remove();
			VirtualWarehouse = null;
		}

		/// <summary>
		/// Built stations recompute their closest city here and register their warehouse, creating
		/// one if Read did not, as with schema versions below 2 or a stored id of 0.
		/// </summary>
		protected override void Start()
		{
			base.Start();

			if (IsBuilt)
			{
				ClosestCity = Manager<RegionManager>.Current.GetClosestCity(transform.position.ToXz());

				if (IsSupportedRoutedItems)
				{
					if (VirtualWarehouse == null)
					{
						VirtualWarehouse = new VirtualWarehouse(this);
						InitializeVirtualStorages(VirtualWarehouse);
					}

					VirtualWarehouse.Register();
					LazyManager<CargoGenerator>.Current.Register(this, VirtualWarehouse);
				}
			}
		}

		private int GetLength()
		{
			if (Rotation == BuildingRotation.Rotate90 || Rotation == BuildingRotation.Rotate270)
			{
				return Size.X;
			}

			return Size.Z;
		}

		/// <summary>
		/// Sums the cached houses' populations, scales by PassengerSpawnFactor and truncates; for
		/// example, houses of 120 and 80 with factor 0.75 give 150.
		/// </summary>
		private int GetPopulation()
		{
			if (!IsSupportedRoutedItems)
			{
				return 0;
			}

			if (Helper.Set(ref _statsInvalidated, true))
			{
				InvalidateStats();
			}

			_population = 0;
			for (var i = 0; i < _houses.Count; ++i)
			{
				_population += _houses[i].Population;
			}

			return (int) (_population * PassengerSpawnFactor);
		}

		/// <summary>
		/// Rebuilds the house list, binding this station to each house and summing their
		/// StationsFactor, and collects sibling stations that own a virtual warehouse.
		/// </summary>
		private void InvalidateStats()
		{
			var siblings = GetSiblings();
			var stationsFactor = 0f;
			var tempMutualWarehouseStations = PooledUniqueList<VehicleStation>.Take();
			var mutualWarehouseStationModified = false;

			_houses.Clear();

			for (var i = 0; i < siblings.Count; i++)
			{
				var sibling = siblings[i];

				if (sibling.Building is House house)
				{
					_houses.Add(house);
					house.TryBindStation(this);
					stationsFactor += house.StationsFactor;
					continue;
				}

				if (sibling.Building is VehicleStation station)
				{
					if (station.VirtualWarehouse == null)
					{
						continue;
					}

					tempMutualWarehouseStations.Add(station);
					// Adding to the live set during the scan flags any newly found station as a
					// change.
					if (_mutualWarehouseStations.Add(station))
					{
						mutualWarehouseStationModified = true;
					}
				}
			}

			// Detects removals: no station was added, but fewer were found than the set now holds.
			mutualWarehouseStationModified |= tempMutualWarehouseStations.Count != _mutualWarehouseStations.Count;

			if (mutualWarehouseStationModified)
			{
				// The set is replaced only on change, so unchanged scans keep the same contents
				// and raise no event.
				_mutualWarehouseStations.Clear();

				for (var i = 0; i < tempMutualWarehouseStations.Count; i++)
				{
					_mutualWarehouseStations.Add(tempMutualWarehouseStations[i]);
				}
			}

			PassengerSpawnFactor = _houses.Count == 0 ? 1 : (stationsFactor / _houses.Count);

			if (mutualWarehouseStationModified)
			{
				MutualStationsChanged?.Invoke(this);
			}
		}

		/// <summary>
		/// On a region unlock, MarkSiblingsDirty is called so sibling data and, through it, these
		/// stats are recomputed.
		/// </summary>
		private void OnRegionStateChanged(Region region)
		{
			if (region.State == RegionState.Unlocked)
			{
				MarkSiblingsDirty();
			}
		}


		/// <summary>
		/// Cached by PassengerCount on first access.
		/// </summary>
		private VirtualPassengerStorage _passengerStorage;
		private VehicleStationPlatform[] _platforms;
		private int _population;
		/// <summary>
		/// False means the cached houses, mutual stations and spawn factor are stale.
		/// </summary>
		private bool _statsInvalidated;
		/// <summary>
		/// Set only between Read and OnRestored.
		/// </summary>
		private Surrogate _surrogate;
		private readonly List<House> _houses = new();
		private readonly HashSet<VehicleStation> _mutualWarehouseStations = new();
		/// <summary>
		/// Derived from Platforms by its setter; used by IsStop.
		/// </summary>
		private readonly HashSet<TrackConnection> _stops = new();
		private readonly UniqueList<Vehicle> _vehicles = new();

		/// <summary>
		/// Holds the raw ids read from a save until the referenced tracks can be found by id.
		/// </summary>
		private class Surrogate
		{
			public PlatformSurrogate[] Platforms;

			public struct PlatformSurrogate // mirrors VehicleStationPlatform in a surrogate friendly way
			{
				public TrackConnectionSurrogate Stop1;
				public TrackConnectionSurrogate Stop2;
				public int[] TrackIds;
			}
		}
	}
}
