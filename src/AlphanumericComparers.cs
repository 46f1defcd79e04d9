using QuateRel;
using QuateRel.AssetManagement;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;

namespace QuateRel
{
    public static class AlphanumericComparers
    {
        /// <summary>
        /// Shared instances; the comparers hold no state besides the selector.
        /// </summary>
        public static AlphanumericComparer<string> ByString { get; } = new AlphanumericComparer<string>(x => x);

        public static AlphanumericComparer<Pack> PackByTitle { get; } = new AlphanumericComparer<Pack>(x => x.Title);

        public static AlphanumericComparer<Vehicle> VehicleByName { get; } = new AlphanumericComparer<Vehicle>(x => x.Name);

        /// <summary>
        /// Vehicles without a route get a null name and sort last.
        /// </summary>
        public static AlphanumericComparer<Vehicle> VehicleByRouteName { get; } = new AlphanumericComparer<Vehicle>(x => x.Route?.Name);

        public static AlphanumericComparer<VehicleRoute> VehicleRouteByName { get; } = new AlphanumericComparer<VehicleRoute>(x => x.Name);
    }
}
