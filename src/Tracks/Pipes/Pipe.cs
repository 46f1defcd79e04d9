/*
 * A pipe track segment that keeps its pipe type, embankment flag and price multiplier in
 * Unity-serialized fields. Joint lookup and type changes are delegated to the PipeSharedData held
 * in the base track's shared-data slot. Loading restores the base track state first and then
 * applies the stored type through SetType, so a loaded pipe goes through the same built check as a
 * live change. Write emits the same fields in the same order that Read expects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Pipes
{
    public class Pipe : Track
    {
        [SerializeField]
        private double _priceMultiplier;

        [SerializeField]
        private PipeType _type;

        [SerializeField]
        private bool _withEmbankment;

        /// <summary>
        /// Casts the base class's shared data, so the getter throws if that slot holds an object of
        /// another type.
        /// </summary>
        public PipeSharedData SharedData
        {
            get
            {
                return (PipeSharedData)this._sharedData;
            }
            set
            {
                this._sharedData = value;
            }
        }

        public override double PriceMultiplier
        {
            get
            {
                return this._priceMultiplier;
            }
            set
            {
                this._priceMultiplier = value;
            }
        }

        public PipeType Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        public bool WithEmbankment
        {
            get
            {
                return this._withEmbankment;
            }
            set
            {
                this._withEmbankment = value;
            }
        }

        protected override void GetJoints(List<TrackJoint> result)
        {
            this.SharedData.GetJoints(this, result);
        }

        /// <summary>
        /// The built check runs before anything is handed to the shared data, so a built pipe never
        /// reaches PipeSharedData.SetType.
        /// </summary>
        public void SetType(PipeType pipeType, bool withEmbankment)
        {
            this.ThrowIfBuilt("SetType");
            this.SharedData.SetType(this, pipeType, withEmbankment);
        }

        protected override void Release()
        {
            LazyManager<PipeManager>.Current.Release(this);
        }

        /// <summary>
        /// The int and bool must be read after the base data and in this order to match Write.
        /// </summary>
        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            PipeType pipeType = (PipeType)reader.ReadInt();
            bool withEmbankment = reader.ReadBool();
            this.SetType(pipeType, withEmbankment);
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            // The enum is stored as its int value, so renumbering PipeType values changes what
            // saved pipes load as.
            writer.WriteInt((int)this.Type);
            writer.WriteBool(this.WithEmbankment);
        }
    }
}
