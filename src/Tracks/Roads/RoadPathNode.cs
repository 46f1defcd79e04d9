/*
 * Records which single vehicle holds a road path node and how many times that vehicle has been
 * added.
 */
namespace QuateRel.Tracks.Roads
{
    public class RoadPathNode : TrackPathNode
    {
        public Vehicle Vehicle { get; private set; }
        public int VehicleCount { get; private set; }

        /// <summary>
        /// Only the first vehicle is counted. Adding A to an empty node sets Vehicle to A with
        /// count 1, and adding A again gives 2. Adding B meanwhile changes nothing.
        /// </summary>
        public void AddVehicle(Vehicle vehicle)
        {
            if (VehicleCount == 0)
            {
                Vehicle = vehicle;
            }
            if (Vehicle == vehicle)
            {
                VehicleCount++;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            Vehicle = null;
            VehicleCount = 0;
        }

        /// <summary>
        /// Removals by any vehicle other than the holder are ignored. The holder is released once
        /// its count returns to 0.
        /// </summary>
        public void RemoveVehicle(Vehicle vehicle)
        {
            if (Vehicle == vehicle)
            {
                VehicleCount--;
            }
            if (VehicleCount == 0)
            {
                Vehicle = null;
            }
        }
    }
}
