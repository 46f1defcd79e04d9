/*
 * Wheel data shared by axles through a ScriptableObject asset. Setting WheelRadius also recomputes
 * WheelCircumference as 2πr, so a radius of 0.5 gives about 3.14. CarAxle reads that circumference
 * to spin its wheels.
 */
using UnityEngine;

namespace QuateRel.Tracks.Roads
{
    public class CarAxleSharedData : ScriptableObject
    {
        #region Public properties (incl. getters/setters)

        public int AssetId { get; set; }

        public float WheelCircumference { get; private set; }

        public Mesh WheelMesh { get; set; }

        /// <summary>
        /// The only setter that updates WheelCircumference, which keeps the radius and
        /// circumference in step.
        /// </summary>
        public float WheelRadius
        {
            get => _wheelRadius;
            set
            {
                _wheelRadius = value;
                WheelCircumference = 2f * Mathf.PI * value;
            }
        }

        #endregion

        #region Private fields

        private float _wheelRadius;

        #endregion
    }
}
