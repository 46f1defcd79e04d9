/*
 * Counts what the current company holds: its buildings other than track pieces, its cars and
 * trains, and the unlocked regions. Cars and trains go through one shared filter, so both are
 * counted by the same rule.
 */
using QuateRel.Buildings;
using QuateRel.Tracks;

namespace QuateRel
{
    public static class CompanyHelper
    {
        public static int GetBuildingCount()
        {
            int num = 0;
            ImmutableUniqueList<Building> all = LazyManager<BuildingManager>.Current.GetAll(Company.Current);
            for (int i = 0; i < all.Count; i++)
            {
                Building building = all[i];
                // Tracks, track bridges and track tunnels are skipped, so only standalone
                // structures add to the count.
                if (!(building is Track) && !(building is TrackBridge) && !(building is TrackTunnel))
                {
                    num++;
                }
            }
            return num;
        }

        public static int GetCarCount()
        {
            return CountVehicles(LazyManager<VehicleManager>.Current.GetAll(VehicleType.Car));
        }

        public static int GetRegionCount()
        {
            return RegionHelper.GetUnlockedRegionsCount();
        }

        public static int GetTrainCount()
        {
            return CountVehicles(LazyManager<VehicleManager>.Current.GetAll(VehicleType.Train));
        }

        private static int CountVehicles<TVehicle>(ImmutableList<TVehicle> vehicles) where TVehicle : Vehicle
        {
            int num = 0;
            for (int i = 0; i < vehicles.Count; i++)
            {
                TVehicle item = vehicles[i];
                // A vehicle counts only if it is in a depot or attached. The cast to TrackUnit
                // supplies the attached flag.
                if (((Vehicle)item).IsInDepot || ((TrackUnit)item).IsAttached)
                {
                    num++;
                }
            }
            return num;
        }
    }
}
