/*
 * A destination that sends a vehicle to a depot, whose only stop is the depot's despawn connection
 * and whose target is that connection's position. Both constructors run Invalidate once Location
 * is set, so stops and target come from the live depot unless the location is dead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks
{
    public class VehicleDepotDestination : IVehicleDestination
    {
        public VehicleDepotDestination(VehicleDepotLocation location)
        {
            Location = location ?? throw new System.ArgumentNullException(nameof(location));
            Invalidate();
        }

        public VehicleDepotDestination(StateBinaryReader reader)
        {
            Read(reader);
            Invalidate();
        }

        public HashSet<TrackConnection> Stops { get; } = new HashSet<TrackConnection>();
        public VehicleDepotLocation Location { get; private set; }
        public string Name => Location.Name;
        public Vector3 Target { get; private set; }
        VehicleDestinationLocation IVehicleDestination.Location => Location;

        /// <summary>
        /// The constructor's Invalidate runs first, then Target is overwritten with this instance's
        /// value, which is what survives when the location is dead.
        /// </summary>
        public IVehicleDestination Clone()
        {
            return new VehicleDepotDestination(Location)
            {
                Target = Target
            };
        }

        /// <summary>
        /// The version changes whenever the location's id, name or dead flag changes.
        /// </summary>
        int IVehicleDestination.GetVersion()
        {
            var hashCode = new HashCode();
            hashCode.Add(Location.Id);
            hashCode.Add(Location.Name);
            hashCode.Add(Location.IsDead);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// A dead location leaves Stops and Target as they were.
        /// </summary>
        public void Invalidate()
        {
            if (Location.IsDead)
            {
                return;
            }

            Stops.Clear();
            Stops.Add(Location.Depot.DespawnConnection);
            Target = Location.Depot.DespawnConnection.Position;
        }

        /// <summary>
        /// Same field order as Write: the target, then the location id.
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            Target = reader.ReadVector3();
            Location = (VehicleDepotLocation)VehicleDestinationLocationManager.Current.Get(reader.ReadInt());
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteVector3(Target);
            writer.WriteInt(Location.Id);
        }
    }
}
