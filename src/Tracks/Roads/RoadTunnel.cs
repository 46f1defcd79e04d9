/*
 * A road tunnel that keeps its tunnel type and saves it after the base state. On load, it reads
 * the type back and calls SetType, so the shared data reapplies the mesh, size and type.
 */
using System;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Roads
{
    public class RoadTunnel : TrackTunnel
    {
        [SerializeField]
        private TrackTunnelType _type;

        public new RoadTunnelSharedData SharedData
        {
            // Casts the base field. A shared-data object of any other type throws
            // InvalidCastException here.
            get => (RoadTunnelSharedData)_sharedData;
            set => _sharedData = value;
        }

        public TrackTunnelType Type
        {
            get => _type;
            set => _type = value;
        }

        public void SetType(TrackTunnelType type)
        {
            // Runs before the shared data touches the mesh or size.
            ThrowIfBuilt(nameof(SetType));

            SharedData.SetType(this, type);
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);

            // Read order must mirror Write: the base state first, then the type as an int.
            var type = (TrackTunnelType)reader.ReadInt();

            SetType(type);
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);

            writer.WriteInt((int)Type);
        }
    }
}
