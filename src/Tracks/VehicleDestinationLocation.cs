/*
 * Base for a named, numbered place that vehicles travel to, backed by a building. The building's
 * Position and Size are cached, so the footprint survives when Building becomes null and the
 * location counts as dead. Resurrect can later attach a new building. SetBuilding caches the
 * footprint and then calls the subclass's SetLocation. Read and Write must keep the same field
 * order.
 */
using JetBrains.Annotations;
using System;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Serialization;

namespace QuateRel.Tracks
{
    public abstract class VehicleDestinationLocation
    {
        /// <summary>
        /// Holds the extra byte found in version-1 saves; Write never writes it back.
        /// </summary>
        protected byte _legacyType;
        private string _name;

        protected VehicleDestinationLocation(int id, string name, Building building, VehicleType vehicleType)
        {
            if (building == null)
            {
                throw new ArgumentNullException(nameof(building));
            }

            _name = name ?? throw new ArgumentNullException(nameof(name));
            Id = id;
            VehicleType = vehicleType;
            SetBuilding(building);
        }

        protected VehicleDestinationLocation(StateBinaryReader reader)
        {
            // This is a virtual call from a constructor, so a subclass override runs before that
            // subclass's own constructor body.
            Read(reader);
        }

        public Building Building { get; private set; }

        public Vector3 HintPosition
        {
            get
            {
                if (!IsDead)
                {
                    return Building.HintPosition;
                }

                // A dead location has no building, so the hint is the top centre of the cached
                // footprint. For example, Position (10,0,20) and Size (4,6,8) give (12,6,24).
                return Position + new Vector3(Size.X / 2f, Size.Y, Size.Z / 2f);
            }
        }

        public int Id { get; private set; }

        public VehicleDestinationLocationIndicator Indicator { get; internal set; }

        public bool IsDead => Building == null;

        public string Name
        {
            get => _name;
            internal set
            {
                _name = value;
                Indicator?.MarkContentDirty();
            }
        }

        public Vector3 Origin => Position + new Vector3(Size.X / 2f, 0, Size.Z / 2f);
        public Xyz Position { get; private set; }
        public Xyz Size { get; private set; }
        public VehicleType VehicleType { get; private set; }

        public void Locate()
        {
            GameCameraViewHelper.TryGoTo(Origin, 70);
        }

        internal void Resurrect([NotNull] Building building)
        {
            if (building == null)
            {
                throw new ArgumentNullException(nameof(building));
            }

            if (!IsDead)
            {
                throw new InvalidOperationException("Building can be changed only on dead locations.");
            }

            SetBuilding(building);
        }

        internal virtual void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(Id);
            writer.WriteXyz(Position);
            writer.WriteXyz(Size);
            writer.WriteString(Name);
            writer.WriteBuilding(Building);
            writer.WriteByte((byte)VehicleType);
        }

        protected virtual void Read(StateBinaryReader reader)
        {
            Id = reader.ReadInt();
            Position = reader.ReadXyz();
            Size = reader.ReadXyz();
            _name = reader.ReadString();
            // Buildings are resolved by id, so they must already be loaded. If no building is
            // found, the location loads as dead.
            Building = BuildingManager.Current.FindById(reader.ReadInt());

            // Every subclass reads the version recorded for VehicleStationLocation. Version 0
            // stored no type and takes it from the building as a station, or the default when
            // dead. Version 1 has a legacy byte before the type. Version 2 and later match Write.
            var version = SchemaVersion<VehicleStationLocation>.Get();
            if (version < 2)
            {
                switch (version)
                {
                    case 0:
                        VehicleType = Building != null ? ((VehicleStation)Building).VehicleType : default(VehicleType);
                        break;
                    case 1:
                        _legacyType = reader.ReadByte();
                        VehicleType = (VehicleType)reader.ReadByte();
                        break;
                }
            }
            else
            {
                VehicleType = (VehicleType)reader.ReadByte();
            }
        }

        protected virtual void SetBuilding([NotNull] Building building)
        {
            Building = building ?? throw new ArgumentNullException(nameof(building));
            Position = building.Position;
            Size = building.Size;
            SetLocation();
        }

        protected abstract void SetLocation();
    }
}
