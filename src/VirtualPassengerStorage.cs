/*
 * Passenger storage: the Item is loaded from the passenger asset, the count is capped at half the
 * station's population, and each hook adds to passenger statistics on a city.
 */
using UnityEngine;
using QuateRel.Cities;

namespace QuateRel
{
    public class VirtualPassengerStorage : VirtualCargoStorage
    {
        /// <summary>
        /// Set lazily by the City property from the station's closest city.
        /// </summary>
        private City _city;
        
        public VirtualPassengerStorage(Buildings.StorageNetworkBuilding building) :
            base(building, Manager<AssetLibrary>.Current.Get<Item>("base/passenger.item"))
        {
        }
        
        /// <summary>
        /// Population 7 gives ceil(3.5) = 4, so the storage is full at 4 passengers.
        /// </summary>
        public override bool IsFull => Count >= Mathf.CeilToInt(VehicleStation.Population * 0.5f);

        protected City City
        {
            get
            {
                if (_city == null)
                {
                    if (Building is Tracks.VehicleStation station)
                    {
                        _city = station.ClosestCity;
                    }
                }

                return _city;
            }
        }

        public override bool TrySpawnCargo(Cargo cargo)
        {
            // Reading City here fills _city before spawning, and the generated count rises whether
            // or not the spawn succeeds.
            City?.PassengersGeneratedCounter.Add(1);

            return base.TrySpawnCargo(cargo);
        }

        protected override void Expired(Cargo cargo)
        {
            base.Expired(cargo);

            var sourceStation = cargo.SourceStation;
            if (sourceStation != null)
            {
                sourceStation.ClosestCity.PassengersDespawnedCounter.Add(1);
            }
        }

        protected override void FinishRoute(Cargo cargo)
        {
            base.FinishRoute(cargo);

            var sourceStation = cargo.SourceStation;
            if (sourceStation == null)
            {
                return;
            }

            var sourceCity = sourceStation.ClosestCity;
            // A route that exists with zero path distance counts as self-arrived, anything else as
            // arrived. Both counters belong to the source station's city.
            if (cargo.Route.PathExist && cargo.Route.PathDistance == 0f)
            {
                sourceCity.PassengersSelfArrivedCounter.Add(1);
            }
            else
            {
                cargo.SourceStation.ClosestCity.PassengersArrivedCounter.Add(1);
            }
        }

        protected override void SpawnCargoFailed(SpawnCargoFailCode code)
        {
            base.SpawnCargoFailed(code);

            // Same-station and too-close failures count as self-arrived. The _city field is used,
            // which TrySpawnCargo has already filled through City.
            if (code == SpawnCargoFailCode.TargetIsSame ||
                code == SpawnCargoFailCode.TargetIsCloseToSource)
            {
                _city?.PassengersSelfArrivedCounter.Add(1);
            }
        }

        protected override void SpawnedCargo(Cargo cargo)
        {
            base.SpawnedCargo(cargo);

            // Counted on this station's city once the cargo has been added.
            _city?.PassengersSpawnedCounter.Add(1);
        }
    }
}
