/*
 * Holds the persisted configuration of a conveyor bridge piece: its kind (body, span or pier), its
 * conveyor type, its height and its price multiplier. Changing the configuration goes through
 * SetType, which hands the work to the shared data object; that object sets the mesh, size and
 * price and writes all four properties back. Saving stores only the kind, conveyor type and
 * height. Loading reads those three values and calls SetType again, so mesh, size and price are
 * rebuilt rather than read back.
 */
namespace QuateRel.Tracks.Conveyors
{
    using System;
    using UnityEngine;
    using QuateRel.Serialization;

    public class ConveyorBridge : TrackBridge
    {
        [SerializeField]
        double _priceMultiplier;

        [SerializeField]
        TrackBridgeType _type;

        [SerializeField]
        ConveyorType _railType;

        [SerializeField]
        int _height;

        /// <summary>
        /// Casts the base class's shared data, so a shared data object of any other type stored
        /// there makes the getter throw.
        /// </summary>
        public ConveyorBridgeSharedData SharedData
        {
            get
            {
                return (ConveyorBridgeSharedData)_sharedData;
            }
            set
            {
                _sharedData = value;
            }
        }

        public override double PriceMultiplier
        {
            get
            {
                return _priceMultiplier;
            }
            set
            {
                _priceMultiplier = value;
            }
        }

        public TrackBridgeType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public ConveyorType ConveyorType
        {
            get
            {
                return _railType;
            }
            set
            {
                _railType = value;
            }
        }

        public int Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        /// <summary>
        /// ThrowIfBuilt runs first, so the configuration is only meant to change before the bridge
        /// is built. SharedData may adjust the values it is given: a Body gets height 0, and a Span
        /// gets height 0 and ConveyorType.Unknown.
        /// </summary>
        public void SetType(TrackBridgeType type, ConveyorType railType = ConveyorType.Straight, int height = 0)
        {
            ThrowIfBuilt(nameof(SetType));

            SharedData.SetType(this, type, railType, height);
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);

            // Reads three ints in the same order that Write emits them (type, conveyor type,
            // height). Changing either method alone would misread saved state.
            var type = (TrackBridgeType)reader.ReadInt();
            var conveyorType = (ConveyorType)reader.ReadInt();
            var height = reader.ReadInt();

            SetType(type, conveyorType, height);
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);

            writer.WriteInt((int)Type);
            writer.WriteInt((int)ConveyorType);
            writer.WriteInt(Height);
        }
    }
}
