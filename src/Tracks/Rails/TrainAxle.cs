/*
 * Spins an axle mesh around its local x axis in step with the vehicle's world velocity, and swaps
 * its mesh through a replacement map when one applies.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks.Rails
{
    public class TrainAxle : MonoBehaviour
    {
        [SerializeField] private VehicleUnitLivery _livery;
        private float _rotation;
        [SerializeField] private TrainAxleSharedData _sharedData;
        public TrainBogie Bogie { get; set; }

        public TrainAxleSharedData SharedData
        {
            get => _sharedData;
            set => _sharedData = value;
        }

        public void InvalidateMeshes(Dictionary<Mesh, Mesh> meshes)
        {
            var mesh = SharedData.Mesh;
            GetComponent<MeshFilter>().sharedMesh =
                meshes.TryGetValue(mesh, out var replacement) ? replacement : mesh;
        }

        public void UpdatePosition()
        {
            var trainUnit = Bogie.TrainUnit;
            var vehicle = trainUnit.Vehicle;
            // Spin direction reverses when exactly one of the vehicle and the unit is flipped.
            var flipped = vehicle.Flipped ^ trainUnit.Flipped ? -1 : 1;
            // Degrees added per second are velocity divided by circumference times 360; velocity
            // 10 with circumference 2 gives 1800. The modulo keeps the angle between -360 and 360.
            _rotation = (_rotation + Time.smoothDeltaTime * (flipped *
                (vehicle.WorldVelocity /
                 SharedData.WheelCircumference *
                 360))) % 360;
            transform.localRotation = Quaternion.AngleAxis(_rotation, Vector3.right);
        }
    }
}
