using System.Collections.Generic;
using QuateRel.Serialization;
using QuateRel.Tracks;

namespace QuateRel.Buildings
{
    /// <summary>
    /// A city house. Its residents are the population of the city, and nearby vehicle stations
    /// draw passengers from it. A house near several stations shares its residents among them
    /// evenly, which StationsFactor expresses.
    /// </summary>
    public class House : StorageNetworkBuilding
    {
        private readonly List<VehicleStation> _stations = new List<VehicleStation>();

        public override StorageNetworkLayer Layer => StorageNetworkLayer.House;

        public int Population { get; set; }

        /// <summary>
        /// Houses find stations only through the stations' own range.
        /// </summary>
        public override int Range => 0;

        public new HouseSharedData SharedData
        {
            get => (HouseSharedData)base.SharedData;
            set => base.SharedData = value;
        }

        /// <summary>
        /// The share of this house's residents that one bound station gets: 1 with a single
        /// station, 0.5 with two, and so on.
        /// </summary>
        public float StationsFactor
        {
            get
            {
                PruneStations();
                return _stations.Count <= 1 ? 1f : 1f / _stations.Count;
            }
        }

        public bool IsConnectedToVehicleStation()
        {
            PruneStations();
            return _stations.Count > 0;
        }

        /// <summary>
        /// Binds a station that found this house among its siblings. Returns false when it was
        /// already bound.
        /// </summary>
        public bool TryBindStation(VehicleStation station)
        {
            if (station == null || _stations.Contains(station))
            {
                return false;
            }

            _stations.Add(station);
            station.Removing += OnStationRemoving;
            return true;
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            Population = reader.ReadInt();
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WriteInt(Population);
        }

        protected override void OnRemoved()
        {
            base.OnRemoved();
            foreach (var station in _stations)
            {
                station.Removing -= OnStationRemoving;
            }

            _stations.Clear();
        }

        private void OnStationRemoving(Building building)
        {
            building.Removing -= OnStationRemoving;
            _stations.Remove((VehicleStation)building);
        }

        /// <summary>
        /// Drops stations that are no longer built. Built buildings don't move, so a bound station
        /// stays in range until one of the two is removed.
        /// </summary>
        private void PruneStations()
        {
            for (var i = _stations.Count - 1; i >= 0; i--)
            {
                var station = _stations[i];
                if (station == null || !station.IsBuilt || station.IsDestroyed)
                {
                    if (station != null)
                    {
                        station.Removing -= OnStationRemoving;
                    }

                    _stations.RemoveAt(i);
                }
            }
        }
    }
}
