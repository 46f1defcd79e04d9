using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Lofting;
using QuateRel.Serialization;

namespace QuateRel.Tracks.Pipes
{
    /// <summary>
    /// Represents the shared data related to the <see cref="Pipe" /> object.
    /// </summary>
    public class PipeSharedData : BuildingSharedData
    {
        /// <summary>
        /// Meshes are cached per pipe type and embankment flag; each pair is built once on first
        /// use and then reused by every pipe of this asset.
        /// </summary>
        private readonly LazyDictionary2<PipeType, bool, Mesh> _meshes = new LazyDictionary2<PipeType, bool, Mesh>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PipeSharedData" /> class.
        /// </summary>
        public PipeSharedData()
        {
            // Here, the inflater is created to be used by SetType().
            _meshes.ValueFactory = (pipeType, withEmbankment) =>
            {
                // A prebuilt mesh from the asset file takes precedence over lofting, and it is
                // used whether or not an embankment was requested.
                if (!Meshes.TryGetValue(pipeType, out var mesh))
                {
                    // Lofting needs a lofter curve, which the junction and preview types do not
                    // set.
                    mesh = LazyManager<Lofter>.Current.Loft(LazyManager<PipeManager>.Current.GetLofterCurve(pipeType),
                        withEmbankment ? WithEmbankmentLofterIngredients : LofterIngredients);
                }

                return mesh;
            };
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public float Height { get; set; }

        /// <summary>
        /// Gets or sets the lofter ingredients.
        /// </summary>
        /// <value>The lofter ingredients.</value>
        public LofterIngredient[] LofterIngredients { get; set; }

        /// <summary>
        /// Gets or sets the with embankment lofter ingredients.
        /// </summary>
        /// <value>The with embankment lofter ingredients.</value>
        public LofterIngredient[] WithEmbankmentLofterIngredients { get; set; }

        /// <summary>
        /// Gets or sets the meshes.
        /// </summary>
        /// <value>The meshes.</value>
        public Dictionary<PipeType, Mesh> Meshes { get; set; }

        /// <summary>
        /// Sets the type.
        /// </summary>
        /// <param name="pipe">The pipe.</param>
        /// <param name="pipeType">The pipe type.</param>
        /// <param name="withEmbankment">if set to <c>true</c> with embankment.</param>
        public void SetType(Pipe pipe, PipeType pipeType, bool withEmbankment)
        {
            // The mesh is set first; Size is rotated by the current Rotation, so the pipe must
            // already be rotated before this call for the size to match.
            pipe.SetMesh(_meshes[pipeType, withEmbankment]);
            pipe.Type = pipeType;
            pipe.WithEmbankment = withEmbankment;
            pipe.Size = LazyManager<PipeManager>.Current.GetSize(pipeType).RotateSize(pipe.Rotation);
            pipe.Curves = LazyManager<PipeManager>.Current.GetPathCurves(pipeType);
            pipe.CurveOffset = new Vector3(0, Height, 0);
            // Price scales with the longest path curve, so a longer piece such as a slope costs
            // more than a straight one.
            pipe.PriceMultiplier = pipe.GetMaxCurveLength();
            // Initialize runs last because it relies on the curves, offset and size set above.
            pipe.Initialize();
        }

        /// <summary>
        /// Gets the joints of the given pipe.
        /// </summary>
        /// <param name="pipe">The pipe.</param>
        /// <param name="result">The result.</param>
        public void GetJoints(Pipe pipe, List<TrackJoint> result)
        {
            // Joints are stored at the centre height of the cell and raised by the asset height so
            // they match the lofted mesh.
            var heightOffset = new Vector3(0, Height, 0);
            // The rotation is passed but not applied by the manager, so the joint positions come
            // back in local space.
            var joints = LazyManager<PipeManager>.Current.GetJoints(pipe.Rotation, pipe.Type);
            for (int i = 0; i < joints.Length; i++)
            {
                var joint = joints[i];
                // The joint index is taken from result.Count, so indices continue from whatever
                // the list already holds instead of restarting at zero.
                result.Add(new TrackJoint(pipe, result.Count, joint.LocalPosition + heightOffset, joint.Direction,
                    joint.ConnectionIndex, joint.Connectable));
            }
        }
    }
}
