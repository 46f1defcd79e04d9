/*
 * Holds per-asset bogie data: an id, an optional mesh and the axle spacing that FillPoints uses.
 */
using UnityEngine;

namespace QuateRel.Tracks.Rails
{
    public class TrainBogieSharedData : ScriptableObject
    {
        public int AssetId { get; set; }
        public float AxleOffset { get; set; }
        public float[] AxleOffsets { get; set; }
        public Mesh Mesh { get; set; }
    }
}
