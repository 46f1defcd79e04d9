/*
 * Builds one lookup entry per PipeType in OnInitialize, holding the cell size, the curve used for
 * lofting the mesh, the curves of the pipe's paths and its joint layout, then answers queries by
 * type; PipeSharedData reads these when a pipe's type is set and when its joints are gathered.
 * Every lookup uses the dictionary indexer, so it must run after OnInitialize, and an unregistered
 * type throws KeyNotFoundException. The connection indices on the joints step by two per path
 * curve, so Straight's one curve gives 0 and 1, and XJunction's four give 0, 2, 4 and 6.
 * GetAssetInternal creates pipe instances from the asset library and sets them up in a fixed
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel;
using QuateRel.Buildings;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Pipes
{
    /// <summary>
    /// Represents the <see cref="Pipe" /> track manager.
    /// </summary>
    public class PipeManager : TrackManager<PipeManager, Pipe, PipeType>
    {
        /// <summary>
        /// Filled once in OnInitialize; Add throws ArgumentException on a repeated key, so running
        /// the fill twice on the same instance would fail.
        /// </summary>
        private readonly Dictionary<PipeType, PipeInfo> _info = new Dictionary<PipeType, PipeInfo>();

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override void OnInitialize()
        {
            // The base setup runs before the type table is filled.
            base.OnInitialize();

            // Straight
            _info.Add(PipeType.Straight, new PipeInfo
            {
                Size = new Xyz(1, 1, 1),
                LofterCurve = R.Curves.Pipes.Straight,
                PathCurves = new[] { R.Curves.Pipes.Straight },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -0.5f), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(0, 0, 0.5f), new Vector3(0, 0, 1), 1),
                    new TrackJointInfo(new Vector3(-0.5f, 0, 0), new Vector3(-1, 0, 0)),
                    new TrackJointInfo(new Vector3(0.5f, 0, 0), new Vector3(1, 0, 0))
                }
            });

            // StraightSlopeIn
            _info.Add(PipeType.StraightSlopeIn, new PipeInfo
            {
                Size = new Xyz(1, 1, 1),
                LofterCurve = R.Curves.Pipes.StraightSlopeIn,
                PathCurves = new[] { R.Curves.Pipes.StraightSlopeIn },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -0.5f), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(0, 0.5f, 0), new Vector3(0, 1, 0), 1)
                }
            });

            // StraightSlope
            _info.Add(PipeType.StraightSlope, new PipeInfo
            {
                Size = new Xyz(1, 1, 1),
                LofterCurve = R.Curves.Pipes.StraightSlope,
                PathCurves = new[] { R.Curves.Pipes.StraightSlope },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, -0.5f, 0), new Vector3(0, -1, 0), 0),
                    new TrackJointInfo(new Vector3(0, 0.5f, 0), new Vector3(0, 1, 0), 1)
                }
            });

            // StraightSlopeOut
            _info.Add(PipeType.StraightSlopeOut, new PipeInfo
            {
                Size = new Xyz(1, 1, 1),
                LofterCurve = R.Curves.Pipes.StraightSlopeOut,
                PathCurves = new[] { R.Curves.Pipes.StraightSlopeOut },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, -0.5f, 0), new Vector3(0, -1, 0), 0),
                    new TrackJointInfo(new Vector3(0, 0, 0.5f), new Vector3(0, 0, 1), 1)
                }
            });

            // TurnRight
            _info.Add(PipeType.TurnRight, new PipeInfo
            {
                Size = new Xyz(1, 1, 1),
                LofterCurve = R.Curves.Pipes.TurnRight,
                PathCurves = new[] { R.Curves.Pipes.TurnRight },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -0.5f), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(0.5f, 0, 0), new Vector3(1, 0, 0), 1),
                    new TrackJointInfo(new Vector3(-0.5f, 0, 0), new Vector3(-1, 0, 0)),
                    new TrackJointInfo(new Vector3(0, 0, 0.5f), new Vector3(0, 0, 1))
                }
            });

            // TJunction
            _info.Add(PipeType.TJunction, new PipeInfo
            {
                Size = new Xyz(1, 1, 1),
                PathCurves = new[] { R.Curves.Pipes.TJunction1, R.Curves.Pipes.TJunction2, R.Curves.Pipes.TJunction3 },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -0.5f), new Vector3(0, 0, -1)),
                    new TrackJointInfo(new Vector3(-0.5f, 0, 0), new Vector3(-1, 0, 0), 0),
                    new TrackJointInfo(new Vector3(0, 0, 0.5f), new Vector3(0, 0, 1), 2),
                    new TrackJointInfo(new Vector3(0.5f, 0, 0), new Vector3(1, 0, 0), 4)
                }
            });

            // XJunction
            _info.Add(PipeType.XJunction, new PipeInfo
            {
                Size = new Xyz(1, 1, 1),
                PathCurves = new[] { R.Curves.Pipes.XJunction1, R.Curves.Pipes.XJunction2, R.Curves.Pipes.XJunction3, R.Curves.Pipes.XJunction4 },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -0.5f), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(-0.5f, 0, 0), new Vector3(-1, 0, 0), 2),
                    new TrackJointInfo(new Vector3(0, 0, 0.5f), new Vector3(0, 0, 1), 4),
                    new TrackJointInfo(new Vector3(0.5f, 0, 0), new Vector3(1, 0, 0), 6)
                }
            });

            // Preview has an empty curve array, so a pipe of this type has no paths. Like
            // TJunction and XJunction, it sets no LofterCurve, so GetLofterCurve returns null for
            // it. PipeSharedData's mesh factory then passes that null to Loft unless its Meshes
            // dictionary already holds a mesh for the type.
            _info.Add(PipeType.Preview, new PipeInfo
            {
                Size = new Xyz(1, 1, 1),
                PathCurves = new Curve[0],
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -0.5f), new Vector3(0, 0, -1)),
                    new TrackJointInfo(new Vector3(-0.5f, 0, 0), new Vector3(-1, 0, 0)),
                    new TrackJointInfo(new Vector3(0, 0, 0.5f), new Vector3(0, 0, 1)),
                    new TrackJointInfo(new Vector3(0.5f, 0, 0), new Vector3(1, 0, 0))
                }
            });
        }

        /// <summary>
        /// Gets the size of the pipe.
        /// </summary>
        /// <param name="pipeType">The pipe type - not the size of the pipe itself.</param>
        public Xyz GetSize(PipeType pipeType) => _info[pipeType].Size;

        /// <summary>
        /// Gets the loft curve.
        /// </summary>
        /// <param name="pipeType">Type of the pipe.</param>
        public Curve GetLofterCurve(PipeType pipeType) => _info[pipeType].LofterCurve;

        /// <summary>
        /// Gets the path curves.
        /// </summary>
        /// <param name="pipeType">Type of the pipe.</param>
        public Curve[] GetPathCurves(PipeType pipeType) => _info[pipeType].PathCurves;

        /// <summary>
        /// Gets the joints.
        /// </summary>
        /// <param name="rotation">The rotation.</param>
        /// <param name="pipeType">Type of the pipe.</param>
        public TrackJointInfo[] GetJoints(BuildingRotation rotation, PipeType pipeType) => _info[pipeType].Joints;

        /// <summary>
        /// Gets the <see cref="Pipe" /> by the given parameters.
        /// </summary>
        /// <param name="assetId">The asset identifier.</param>
        /// <param name="rotation">The rotation.</param>
        /// <param name="trackType">Type of the track.</param>
        /// <param name="withEmbankment">if set to <c>true</c> with embankment.</param>
        protected override Pipe GetAssetInternal(int assetId, BuildingRotation rotation, PipeType trackType, bool withEmbankment)
        {
            // The new instance is created under this manager's Parent transform.
            var asset = Manager<AssetLibrary>.Current.Instantiate<Pipe>(assetId, Parent);
            // Type and embankment are set before rotation and placement. The size that
            // PipeSharedData.SetType derives from pipe.Rotation therefore uses whatever rotation
            // the instance has at this point.
            asset.SetType(trackType, withEmbankment);
            // Applies the requested rotation only after the type is set.
            asset.Rotate(rotation, true);
            // Places the asset at the default Xyz, which is the origin.
            asset.Place(default(Xyz), true);

            // The caller gets a typed, rotated and placed pipe.
            return asset;
        }

        /// <summary>
        /// Gets the type of the track.
        /// </summary>
        /// <param name="track">The track.</param>
        protected override PipeType GetTrackType(Pipe track) => track.Type;

        /// <summary>
        /// Gets a value indicating whether to build with embankment.
        /// </summary>
        /// <param name="track">The track.</param>
        protected override bool GetWithEmbankment(Pipe track) => track.WithEmbankment;

        /// <summary>
        /// A plain holder with one instance per PipeType. The getters return its arrays directly,
        /// so every caller shares the same array instances, and writing into them changes the table
        /// for all pipes.
        /// </summary>
        private class PipeInfo
        {
            /// <summary>
            /// Every entry registered here is one cell, 1×1×1. PipeSharedData rotates this size by
            /// the pipe's rotation before storing it on the pipe.
            /// </summary>
            public Xyz Size;
            /// <summary>
            /// Null for TJunction, XJunction and Preview, which set no lofter curve.
            /// </summary>
            public Curve LofterCurve;
            /// <summary>
            /// One curve per path of the pipe. For example, TJunction has three curves and
            /// XJunction has four.
            /// </summary>
            public Curve[] PathCurves;
            /// <summary>
            /// Local joint positions sit half a unit from the centre on a cell face, with an
            /// outward unit direction. Entries given no connection index rely on the TrackJointInfo
            /// constructor's default for that argument. PipeSharedData adds its Height offset to
            /// each position.
            /// </summary>
            public TrackJointInfo[] Joints;
        }
    }
}
