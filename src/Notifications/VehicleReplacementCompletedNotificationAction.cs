/*
 * Notification action that remembers a vehicle type and, when acted on, opens the vehicle
 * replacement window at that type's page. The type is saved and restored as a single byte.
 */
using QuateRel.Game.UI;
using QuateRel.Serialization;
using QuateRel.Tracks;

namespace QuateRel.Notifications
{
    public class VehicleReplacementCompletedNotificationAction : INotificationAction
    {
        private VehicleType _vehicleType;

        /// <summary>
        /// Parameterless form used when the type is filled in later by Read.
        /// </summary>
        public VehicleReplacementCompletedNotificationAction() { }

        public VehicleReplacementCompletedNotificationAction(VehicleType vehicleType) => _vehicleType = vehicleType;

        public void Act() => VehicleReplacementWindow.ShowUnique().GoToPage(_vehicleType);

        /// <summary>
        /// Must mirror Write: a single byte is read and cast back to VehicleType.
        /// </summary>
        public void Read(StateBinaryReader reader) => _vehicleType = (VehicleType)reader.ReadByte();

        public void Write(StateBinaryWriter writer) => writer.WriteByte((byte)_vehicleType);
    }
}
