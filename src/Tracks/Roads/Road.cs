/*
 * Road segment that stores its road type and embankment flag, and delegates joints and type
 * application to its shared data. Every change that can alter connectivity marks the road dirty
 * with the road path node manager: build or restore, connect, disconnect, and removal of a built
 * road. The car pathfinder invalidates that manager before each search. Connect and disconnect
 * also ask the road's city, if any, to refresh it. Type changes go through SetType, which refuses
 * built roads.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Lofting;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Roads
{
    public class Road : Track
    {
        [SerializeField]
        private double _priceMultiplier;
        [SerializeField]
        private RoadType _type;
        [SerializeField]
        private bool _withEmbankment;
        /// <summary>
        /// Removal is allowed only while no units occupy the road.
        /// </summary>
        public override bool CanBeRemovedSafe => UnitCount == 0;
        public override double PriceMultiplier
        {
            get => _priceMultiplier;
            set => _priceMultiplier = value;
        }
        public RoadSharedData SharedData
        {
            get => (RoadSharedData)_sharedData;
            set => _sharedData = value;
        }
        public RoadType Type
        {
            get => _type;
            set => _type = value;
        }
        public bool WithEmbankment
        {
            get => _withEmbankment;
            set => _withEmbankment = value;
        }

        public OffsetDirection[] GetSidewalks()
        {
            return LazyManager<RoadManager>.Current.GetSidewalks(Rotation, Type);
        }

        public override void OnDrawGizmos()
        {
            base.OnDrawGizmos();
            if (DebugSettings.RoadSidewalks)
            {
                Gizmos.color = Color.yellow;
                foreach (var sidewalk in GetSidewalks())
                {
                    sidewalk.DrawGizmos(Position);
                }
            }
        }

        public override void OnRemoving()
        {
            base.OnRemoving();
            // An unbuilt road being removed is not marked dirty.
            if (IsBuilt)
            {
                LazyManager<RoadPathNodeManager>.Current.MarkDirty(this);
            }
        }

        public void SetType(RoadType roadType, bool withEmbankment)
        {
            ThrowIfBuilt(nameof(SetType));

            SharedData.SetType(this, roadType, withEmbankment);
        }

        protected internal override void OnBuiltOrRestored()
        {
            base.OnBuiltOrRestored();
            LazyManager<RoadPathNodeManager>.Current.MarkDirty(this);
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            // Field order must match Write: the type as an int, then the embankment flag as a
            // bool.
            var type = (RoadType)reader.ReadInt();
            var withEmbankment = reader.ReadBool();
            // Applied through SetType so the shared data sets up the road exactly as a fresh type
            // change would.
            SetType(type, withEmbankment);
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WriteInt((int)Type);
            writer.WriteBool(WithEmbankment);
        }

        protected override TrackConnection CreateConnection()
        {
            return new RoadConnection();
        }

        protected override TrackPath CreatePath()
        {
            return new RoadPath();
        }

        protected override void GetJoints(List<TrackJoint> result)
        {
            SharedData.GetJoints(this, result);
        }

        protected override void OnConnected()
        {
            base.OnConnected();
            // City is optional; when present, it is told to refresh this road as well.
            if (City != null)
            {
                City.MarkRoadDirty(this);
            }
            LazyManager<RoadPathNodeManager>.Current.MarkDirty(this);
        }

        protected override void OnDisconnected()
        {
            base.OnDisconnected();
            if (City != null)
            {
                City.MarkRoadDirty(this);
            }
            LazyManager<RoadPathNodeManager>.Current.MarkDirty(this);
        }

        protected override void Release()
        {
            LazyManager<RoadManager>.Current.Release(this);
        }
    }
}
