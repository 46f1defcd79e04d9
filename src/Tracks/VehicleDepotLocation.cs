/*
 * Ties a destination location to a vehicle depot. Depot casts the base Building. Creating a
 * location and loading one both call the depot's SetLocation, so the depot points back at this
 * location. On load this happens only if the building still exists.
 */
using QuateRel.Game.UI;
using QuateRel.Serialization;

namespace QuateRel.Tracks
{
    public class VehicleDepotLocation : VehicleDestinationLocation
    {
        public VehicleDepotLocation(int id, string name, VehicleDepot depot, VehicleType vehicleType) : base(id, name, depot, vehicleType)
        {
        }

        public VehicleDepotLocation(StateBinaryReader reader) : base(reader)
        {
        }

        public VehicleDepot Depot => Building as VehicleDepot;

        public bool TryGetDepot(out VehicleDepot depot)
        {
            // Depot is assigned even for a dead location, where it is null, so callers must use
            // the returned flag rather than test depot.
            depot = Depot;
            return !IsDead;
        }

        protected override void Read(StateBinaryReader reader)
        {
            base.Read(reader);

            // The base Read restores Building but does not call SetBuilding, so the back-link to
            // the depot is set here; a dead location has no depot to link.
            if (!IsDead)
            {
                Depot.SetLocation(this);
            }
        }

        protected override void SetLocation()
        {
            Depot.SetLocation(this);
        }
    }
}
