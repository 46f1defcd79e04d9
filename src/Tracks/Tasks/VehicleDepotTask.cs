/*
 * A schedule entry that sends a vehicle to a depot, with a behavior setting that decides whether
 * the stop may be skipped. It saves its destination and behavior after the base root-task data,
 * and it can read two older layouts of the behavior field.
 */
using System;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Tasks
{
    [SchemaVersion(2)]
    public class VehicleDepotTask : RootTask
    {
        public VehicleDepotTask(Vehicle vehicle) : base(vehicle)
        {
        }

        public VehicleDepotTaskBehavior Behavior { get; set; }

        /// <summary>
        /// The stop can be skipped only in IfRequired mode, and only when the maintenance manager
        /// has no maintenance info for this vehicle.
        /// </summary>
        public override bool CanBeSkipped =>
            Behavior == VehicleDepotTaskBehavior.IfRequired &&
            !Manager<VehicleMaintenanceManager>.Current.TryGetMaintenanceInfo(Vehicle, out _, out _);

        public VehicleDepotDestination Destination => (VehicleDepotDestination) base.Destination;

        public void SetDestination(VehicleDepotDestination destination, bool notifyRoute = true)
        {
            base.SetDestination(destination, notifyRoute);
        }

        internal override int GetVersion()
        {
            return HashCode.Combine(base.GetVersion(), Behavior);
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            // The destination data follows the base data in the stream; the route is not notified
            // while state is being restored.
            SetDestination(new VehicleDepotDestination(reader), false);
            // Schema 1 stored a bool, where true means IfRequired. Schema 2 and later store the
            // enum as an int. Older data reads neither and keeps the default behavior.
            if (SchemaVersion<VehicleDepotTask>.Is(1))
            {
                Behavior = reader.ReadBool() ? VehicleDepotTaskBehavior.IfRequired : VehicleDepotTaskBehavior.Never;
            }
            if (SchemaVersion<VehicleDepotTask>.AtLeast(2))
            {
                Behavior = (VehicleDepotTaskBehavior) reader.ReadInt();
            }
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            Destination.Write(writer);
            writer.WriteInt((int) Behavior);
        }

        protected override void CopyFrom(RootTask original)
        {
            base.CopyFrom(original);
            var task = (VehicleDepotTask) original;
            Behavior = task.Behavior;
        }

        protected override bool GetNonStop()
        {
            return false;
        }
    }
}
