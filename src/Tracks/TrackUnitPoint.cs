/*
 * TrackUnit.UpdatePosition reads Offset and writes Position and Clamped for each point.
 */
using UnityEngine;

namespace QuateRel.Tracks
{
    public class TrackUnitPoint
    {
        public bool Clamped;
        public float Offset;
        public Vector3 Position;
    }
}
