/*
 * Describes one item's route from a source station to a target station. A station list is set on
 * the route, PathExist and GetNextStation read it without failing when the list is missing, and
 * CalculatePathDistance turns the list into a travel length.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel
{
    [SchemaVersion(1)]
    public class CargoRoute
    {
        #region Constructors

        public CargoRoute(Item item, VehicleStation fromStation, VehicleStation toStation)
        {
            Item = item;
            SourceStation = fromStation;
            TargetStation = toStation;
        }

        #endregion

        #region Properties

        public bool Invalidated { get; set; }

        public Item Item { get; }

        public float PathDistance { get; private set; }

        public bool PathExist => Stations?.Count > 0;

        public VehicleStation SourceStation { get; }

        public List<VehicleStation> Stations { get; set; }

        public VehicleStation TargetStation { get; }

        #endregion

        #region Methods

        public void Clear()
        {
            Stations?.Clear();
            Invalidated = false;
        }

        public VehicleStation GetNextStation(int index)
        {
            return Stations?.Count > index ? Stations[index] : null;
        }

        /// <summary>
        /// Requires Stations to be set. Sums the straight-line distances between consecutive
        /// stations, but a hop adds nothing when its station lists the previous one among its
        /// mutual warehouse stations. Example: A to B is 10 units and C lists B as mutual, so A, B,
        /// C gives 10.
        /// </summary>
        internal void CalculatePathDistance()
        {
            PathDistance = 0;
            if (Stations.Count == 0)
            {
                return;
            }

            var previousStation = Stations[0];
            for (var i = 1; i < Stations.Count; ++i)
            {
                var station = Stations[i];
                if (!station.MutualWarehouseStations.Contains(previousStation))
                {
                    PathDistance += Vector3.Distance(previousStation.transform.position, station.transform.position);
                }

                previousStation = station;
            }
        }

        #endregion
    }
}
