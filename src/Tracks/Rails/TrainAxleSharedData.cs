/*
 * Holds per-asset axle data. Setting WheelRadius recomputes WheelCircumference as 2πr, which
 * TrainAxle uses to turn speed into rotation.
 */
using UnityEngine;

namespace QuateRel.Tracks.Rails
{
    public class TrainAxleSharedData : ScriptableObject
    {
        private float _wheelRadius;
        public int AssetId { get; set; }
        public Mesh Mesh { get; set; }
        public float WheelCircumference { get; private set; }

        public float WheelRadius
        {
            get => _wheelRadius;
            set
            {
                _wheelRadius = value;
                WheelCircumference = 2 * Mathf.PI * value;
            }
        }
    }
}
