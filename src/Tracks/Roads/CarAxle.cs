/*
 * A wheel axle that provides track sampling points for its car unit and animates the two wheel
 * transforms. FillPoints adds one point, or two points DeltaOffset apart for a steered axle.
 * Position1 and Position2 later read those points back. UpdatePosition takes the line between the
 * two points as the steering direction, clamps the steering angle and smooths it. It also rolls
 * the wheels by the distance traveled divided by the shared wheel circumference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks.Roads
{
    public class CarAxle : MonoBehaviour
    {
        #region Public methods

        /// <summary>
        /// The offset is shifted by this axle's own Offset. For example, an incoming offset of 2
        /// and an axle Offset of 0.5 give points at 1.49 and 1.51.
        /// </summary>
        public void FillPoints(List<TrackUnitPoint> points, float offset, bool forceToUseTwoPoints = false)
        {
            offset -= Offset;
            _useTwoPoints = Steered | forceToUseTwoPoints;
            if (_useTwoPoints)
            {
                _point1.Offset = offset - DeltaOffset;
                _point2.Offset = offset + DeltaOffset;

                points.Add(_point1);
                points.Add(_point2);
            }
            else
            {
                _point1.Offset = offset;
                points.Add(_point1);
            }
        }

        /// <summary>
        /// Swaps in the replacement for the shared wheel mesh when the map has one. Otherwise it
        /// restores the original. Both wheels get the same mesh.
        /// </summary>
        public void InvalidateMeshes(Dictionary<Mesh, Mesh> meshes)
        {
            if (SharedData.WheelMesh == null)
            {
                return;
            }

            var key = SharedData.WheelMesh;
            var value = meshes.TryGetValue(key, out var newMesh) ? newMesh : key;
            RightWheel.GetComponent<MeshFilter>().sharedMesh = value;
            LeftWheel.GetComponent<MeshFilter>().sharedMesh = value;
        }

        public void UpdatePosition(bool oldIsVisible, bool newIsVisible, float traveledDistance)
        {
            // Straight ahead is used for unsteered axles and when the two points coincide.
            var direction = Vector3.forward;
            if (Steered)
            {
                var position = Position1;
                var position2 = Position2;
                if (position != position2)
                {
                    // The direction from the rear point to the front point, turned into the car
                    // unit's local space and flattened onto the horizontal plane.
                    direction = CarUnit.transform.InverseTransformDirection(position - position2).WithY(0f, normalize: true)
                        .normalized;
                }
            }

            // Adds traveled distance divided by circumference, in turns, times 360 degrees,
            // wrapped into one revolution. With a circumference of 2 and 0.5 traveled, the wheel
            // turns 90 degrees.
            _rotation = (_rotation + traveledDistance / SharedData.WheelCircumference * 360f) % 360f;

            var angle = Mathf.Clamp(Vector3.SignedAngle(Vector3.forward, direction, Vector3.up), -MaxAngle, MaxAngle);
            // Smooths toward the new angle only when a previous angle exists and the unit was
            // visible before and after. Otherwise the angle snaps.
            angle = _angleHasValue
                ? oldIsVisible && newIsVisible ? Mathf.Lerp(_angle, angle, 5f * Time.deltaTime) : angle
                : angle;

            RightWheel.localRotation = Quaternion.Euler(_rotation, angle, 0f);
            // The left wheel is turned 180 degrees about Y, so its roll is negated to spin the
            // same way as the right wheel.
            LeftWheel.localRotation = Quaternion.Euler(-_rotation, angle + 180f, 0f);

            _angle = angle;
            _angleHasValue = true;
        }

        #endregion

        #region Public properties (incl. getters/setters)

        /// <summary>
        /// Maps the current angle from -50..50 degrees to 0..1, where 0.5 means straight ahead.
        /// </summary>
        public float Angle01 => Mathf.InverseLerp(-MaxAngle, MaxAngle, _angle);

        public CarUnit CarUnit { get; set; }

        public bool Clamped => _point1.Clamped || _point2.Clamped;

        public Transform LeftWheel
        {
            get => _wheel2;
            set => _wheel2 = value;
        }

        public float Offset
        {
            get => _offset;
            set => _offset = value;
        }

        public Vector3 Position => _useTwoPoints ? (Position1 + Position2) / 2f : _point1.Position;

        public Vector3 Position1 => _point1.Position;

        public Vector3 Position2 => _point2.Position;

        public Transform RightWheel
        {
            get => _wheel1;
            set => _wheel1 = value;
        }

        public CarAxleSharedData SharedData
        {
            get => _sharedData;
            set => _sharedData = value;
        }

        public bool Steered
        {
            get => _steered;
            set => _steered = value;
        }

        #endregion

        #region Public static fields

        /// <summary>
        /// Shared by all axles, and so are the point spacing and steering resolution it sets.
        /// </summary>
        public static float DeltaOffset = 0.01f;

        #endregion

        #region Non-public constants

        private static readonly float MaxAngle = 50f;

        #endregion

        #region Private fields

        /// <summary>
        /// The last applied steering angle in degrees, used as the start of the next smoothing
        /// step.
        /// </summary>
        private float _angle;

        private bool _angleHasValue;
        private float _rotation;
        private bool _useTwoPoints;

        [SerializeField] private float _offset;
        [SerializeField] private CarAxleSharedData _sharedData;
        [SerializeField] private bool _steered;
        [SerializeField] private Transform _wheel1;
        [SerializeField] private Transform _wheel2;

        private readonly TrackUnitPoint _point1 = new TrackUnitPoint();
        private readonly TrackUnitPoint _point2 = new TrackUnitPoint();

        #endregion
    }
}
