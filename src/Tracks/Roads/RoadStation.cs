
/*
 * A car station whose virtual warehouse holds passengers and mail on top of the base storages. The
 * mail item is fetched from the asset library by its URI.
 */
namespace QuateRel.Tracks.Roads
{
    public class RoadStation : VehicleStation
    {
        public const int DefaultPassengerRange = 17;
        public const int DefaultRange = 15;

        public override VehicleType VehicleType => VehicleType.Car;

        protected override void InitializeVirtualStorages(VirtualWarehouse virtualWarehouse)
        {
            base.InitializeVirtualStorages(virtualWarehouse);

            virtualWarehouse.AddStorage(new VirtualPassengerStorage(this));
            // Added after the base storages and the passenger storage.
            virtualWarehouse.AddStorage(new VirtualCargoStorage(this, Manager<AssetLibrary>.Current.Get<Item>("base/mail.item")));
        }
    }
}
