/*
 * Keeps the registry of track units by id and per company, hands out ids, and saves and loads Car
 * and Train vehicles. Each vehicle type is stored as a count of depots, each with its building
 * reference and vehicle list, then one list of attached vehicles; a list is a count followed by id
 * and unit data per vehicle. On load, every vehicle of a type is read and restored before any of
 * their OnRestored and OnAttachedOrRestored hooks run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Serialization;
using QuateRel.Tracks.Conveyors;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks
{
    [SchemaVersion(1)]
    public class TrackUnitManager : LazyManager<TrackUnitManager>, IStateSerializable
    {
        /// <summary>
        /// Per-company lists come from the ValueFactory set in OnInitialize.
        /// </summary>
        private readonly LazyDictionary<Company, UniqueList<TrackUnit>> _companyToTrackUnits = new LazyDictionary<Company, UniqueList<TrackUnit>>();
        private readonly Dictionary<int, TrackUnit> _trackUnits = new Dictionary<int, TrackUnit>();
        private int _lastId;

        /// <summary>
        /// Throws when the unit is null, has no company, or is already in its company's list.
        /// </summary>
        public void AddToCompany(TrackUnit trackUnit)
        {
            if (trackUnit == null || trackUnit.Company == null || !_companyToTrackUnits[trackUnit.Company].Add(trackUnit))
                throw new InvalidOperationException("Can't add track unit to company.");
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException.
        /// </summary>
        public TrackUnit FindById(int id)
        {
            return _trackUnits[id];
        }

        /// <summary>
        /// Ids start at 1, matching Register's rule that ids be positive.
        /// </summary>
        public int GenerateId()
        {
            return ++_lastId;
        }

        public ImmutableUniqueList<TrackUnit> GetAll(Company company)
        {
            return _companyToTrackUnits[company].ToImmutableUniqueList();
        }

        public void Read(StateBinaryReader reader)
        {
            // Saves older than schema version 1 carry a legacy conveyor cargo block ahead of the
            // vehicles.
            if (SchemaVersion<TrackUnitManager>.OlderThan(1))
                ReadCargoesLegacy(reader);
            ReadVehicles<Car>(reader, id => Car.Spawn(id));
            ReadVehicles<Train>(reader, id => Train.Spawn(id));
            // Raises _lastId to the highest registered id so GenerateId does not hand out one
            // already in use.
            InvalidateLastId();
        }

        public void Register(TrackUnit trackUnit)
        {
            if (trackUnit == null)
                throw new ArgumentException("trackUnit");
            if (trackUnit.Id <= 0)
                throw new ArgumentException("Id");
            // Dictionary.Add throws ArgumentException for an id that is already registered.
            _trackUnits.Add(trackUnit.Id, trackUnit);
        }

        /// <summary>
        /// Throws when QuickRemove fails, such as for a unit not in its company's list.
        /// </summary>
        public void RemoveFromCompany(TrackUnit trackUnit)
        {
            if (trackUnit == null || trackUnit.Company == null || !_companyToTrackUnits[trackUnit.Company].QuickRemove(trackUnit))
                throw new InvalidOperationException("Can't remove track unit from company.");
        }

        public void Unregister(TrackUnit trackUnit)
        {
            if (trackUnit == null)
                throw new ArgumentException("trackUnit");
            if (trackUnit.Id <= 0)
                throw new ArgumentException("Id");
            TrackUnit trackUnit1;
            if (_trackUnits.TryGetValue(trackUnit.Id, out trackUnit1) != trackUnit)
                throw new ArgumentException("Id");
            _trackUnits.Remove(trackUnit.Id);
        }

        public void Write(StateBinaryWriter writer)
        {
            WriteVehicles<Car, RoadDepot>(writer);
            WriteVehicles<Train, RailDepot>(writer);
        }

        protected override void OnInitialize()
        {
            _companyToTrackUnits.ValueFactory = company => new UniqueList<TrackUnit>();
        }

        protected override void OnUpdate()
        {
            if (!DebugSettings.TrackUnitManager)
                return;
            GUIHelper.Draw(() => GUILayout.TextArea(string.Format("Last id: {0}\nRegistered track units: {1}", _lastId, _trackUnits.Count)));
        }

        private static void ReadVehicleList<T>(
          StateBinaryReader reader,
          Func<int, T> spawn,
          List<Vehicle> vehicles,
          VehicleDepot depot) where T : Vehicle
        {
            int num = reader.ReadInt();
            for (int index = 0; index < num; ++index)
            {
                int id = reader.ReadInt();
                T obj = spawn(id);
                // Depot vehicles get PrepareForDepot and AddVehicle between Read and Restore.
                obj.Read(reader);
                if (depot != null)
                {
                    obj.PrepareForDepot();
                    depot.AddVehicle(obj, false, false);
                }
                obj.Restore();
                vehicles.Add(obj);
            }
        }

        private static void WriteVehiclesList<T>(StateBinaryWriter writer, ImmutableList<T> vehicles) where T : Vehicle
        {
            writer.WriteInt(vehicles.Count);
            for (int index = 0; index < vehicles.Count; ++index)
            {
                T vehicle = vehicles[index];
                writer.WriteInt(vehicle.Id);
                vehicle.Write(writer);
            }
        }

        private void InvalidateLastId()
        {
            foreach (int t in _trackUnits.Keys)
                _lastId = Mathf.Max(_lastId, t);
        }

        /// <summary>
        /// Reads each old cargo record in full to keep the stream aligned, keeping only the
        /// connection at the stored index, the position and the item; cargo is spawned only when
        /// both the item and a conveyor connection are found.
        /// </summary>
        private void ReadCargoesLegacy(StateBinaryReader reader)
        {
            int num1 = reader.ReadInt();
            for (int index = 0; index < num1; ++index)
            {
                reader.ReadInt();
                PathCollection pathCollection = new PathCollection();
                pathCollection.Read(reader);
                ConveyorConnection point = pathCollection[reader.ReadInt()] as ConveyorConnection;
                float num3 = reader.ReadFloat();
                reader.ReadInt();
                reader.ReadFloat();
                reader.ReadBool();
                reader.ReadByte();
                Item obj = reader.ReadAsset<Item>();
                if (obj != null && point != null)
                    Manager<ConveyorCargoManager>.Current.Spawn(obj, point, num3);
            }
        }

        private void ReadVehicles<T>(StateBinaryReader reader, Func<int, T> spawn) where T : Vehicle
        {
            List<Vehicle> vehicles = new List<Vehicle>();
            int num = reader.ReadInt();
            for (int index = 0; index < num; ++index)
                ReadVehicleList(reader, spawn, vehicles, reader.ReadBuilding<VehicleDepot>());
            ReadVehicleList(reader, spawn, vehicles, null);
            foreach (Vehicle vehicle in vehicles)
            {
                vehicle.OnRestored();
                vehicle.OnAttachedOrRestored();
            }
        }

        /// <summary>
        /// The final list holds every registered TVehicle that is attached; unattached ones reach
        /// the save only through a depot's vehicle list.
        /// </summary>
        private void WriteVehicles<TVehicle, TVehicleDepot>(StateBinaryWriter writer) where TVehicle : Vehicle where TVehicleDepot : VehicleDepot
        {
            ImmutableList<TVehicleDepot> all = LazyManager<BuildingManager>.Current.GetAll<TVehicleDepot>();
            writer.WriteInt(all.Count);
            for (int index = 0; index < all.Count; ++index)
            {
                TVehicleDepot building = all[index];
                writer.WriteBuilding(building);
                WriteVehiclesList(writer, building.GetAllVehicles());
            }
            WriteVehiclesList(writer, _trackUnits.Values.OfType<TVehicle>().Where(x => x.IsAttached).ToList().ToImmutableList());
        }
    }
}
