/*
 * Deserialized description of one clipping plane: a mesh reference plus the position, rotation and
 * scale at which it is placed.
 */
using UnityEngine;

namespace QuateRel.Buildings.AssetLoading
{
    public class ClippingPlaneInfoSurrogate
    {
        #region Properties

        public string MeshUri { get; set; }

        public Vector3 Position { get; set; }
        public Vector3 Rotation { get; set; }
        public Vector3 Scale { get; set; }

        #endregion
    }
}
