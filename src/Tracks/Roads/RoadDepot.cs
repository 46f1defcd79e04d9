/*
 * Depot that spawns cars onto its spawn connection and holds each one back while any unit is on
 * the spawn road.
 */
using QuateRel.Localization;

namespace QuateRel.Tracks.Roads
{
    public class RoadDepot : VehicleDepot
    {
        public override VehicleType VehicleType => QuateRel.Tracks.VehicleType.Car;

        public override string GetDefaultName()
        {
            return S.RoadDepotDefaultName;
        }

        protected override bool CanReleaseVehicle(Vehicle vehicle)
        {
            return SpawnConnection.Track.UnitCount == 0;
        }

        protected override Vehicle CreateVehicleInternal()
        {
            var car = Car.Spawn();
            // Each new car gets a suggested unique-style name and the current company.
            car.Name = LazyManager<VehicleManager>.Current.GetSuggestedName<Car>(S.CarNo);
            car.Company = Company.Current;
            return car;
        }

        protected override TrackConnection GetFallbackDespawnConnection()
        {
            if (SpawnConnection.Track is Road road && road.ConnectionCount == 4)
            {
                // On a four-connection road the fallback exit is the opposite connection: spawn
                // index 1 gives (1 + 2) % 4 = 3.
                return road.GetConnection((SpawnConnection.Index + 2) % road.ConnectionCount);
            }

            return base.GetFallbackDespawnConnection();
        }

        protected override void Spawn(Vehicle vehicle)
        {
            // The car is activated before it is attached at distance 0 on the spawn connection.
            vehicle.gameObject.SetActive(true);
            vehicle.Attach(new TrackPosition(SpawnConnection, 0));
        }
    }
}
