using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.Tracks;

namespace QuateRel.Notifications
{
    /// <summary>
    /// Opens the window of a vehicle and moves the camera to it. Only the vehicle id is saved; a
    /// vehicle sold in the meantime makes Act do nothing.
    /// </summary>
    public class GoToVehicleNotificationAction : INotificationAction
    {
        private int _vehicleId;

        public GoToVehicleNotificationAction()
        {
        }

        public GoToVehicleNotificationAction(Vehicle vehicle)
        {
            _vehicleId = vehicle.Id;
        }

        public void Act()
        {
            var vehicle = LazyManager<VehicleManager>.Current.FindById(_vehicleId);
            if (vehicle != null)
            {
                VehicleWindow.ShowFor(vehicle);
            }
        }

        public void Read(StateBinaryReader reader)
        {
            _vehicleId = reader.ReadInt();
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_vehicleId);
        }
    }
}
