/*
 * Road bridge piece that is a body, a span or a pier, and stores, saves and loads its road type
 * and height. SetType refuses built bridges and hands the choice of mesh, size, price and stored
 * fields to the shared data.
 */
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Roads
{
    public class RoadBridge : TrackBridge
    {
        [SerializeField]
        private int _height;
        [SerializeField]
        private double _priceMultiplier;
        [SerializeField]
        private RoadType _roadType;
        [SerializeField]
        private TrackBridgeType _type;
        public int Height
        {
            get => _height;
            set => _height = value;
        }
        public override double PriceMultiplier
        {
            get => _priceMultiplier;
            set => _priceMultiplier = value;
        }
        public RoadType RoadType
        {
            get => _roadType;
            set => _roadType = value;
        }
        public RoadBridgeSharedData SharedData
        {
            get => (RoadBridgeSharedData)_sharedData;
            set => _sharedData = value;
        }
        public TrackBridgeType Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// The defaults let a span be set without giving a road type or height.
        /// </summary>
        public void SetType(TrackBridgeType type, RoadType roadType = RoadType.Straight, int height = 0)
        {
            ThrowIfBuilt(nameof(SetType));

            SharedData.SetType(this, type, roadType, height);
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            // Reads type, road type and height in the order Write stores them, then reapplies them
            // so mesh and size are rebuilt.
            var type = (TrackBridgeType)reader.ReadInt();
            var roadType = (RoadType)reader.ReadInt();
            var height = reader.ReadInt();
            SetType(type, roadType, height);
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WriteInt((int)Type);
            writer.WriteInt((int)RoadType);
            writer.WriteInt(Height);
        }
    }
}
