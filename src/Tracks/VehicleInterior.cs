/*
 * Base for a vehicle's interior mesh, split into submeshes that move with the vehicle's brake,
 * power and velocity values. Apply pairs the unit's i-th interior submesh filter with the i-th
 * entry of Submeshes and animates that filter's transform. The two lists must line up, and
 * Submeshes needs at least as many entries as there are filters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks
{
    public abstract class VehicleInterior<TVehicleUnit, TSubmesh> : IVehicleInterior
        where TVehicleUnit : VehicleUnit
        where TSubmesh : VehicleInteriorSubmesh
    {
        public bool HideExterior { get; set; }
        public Mesh Mesh { get; set; }
        public List<TSubmesh> Submeshes { get; set; } = new List<TSubmesh>();

        public int SubmeshCount => Submeshes.Count;

        void IVehicleInterior.Apply(VehicleUnit unit)
        {
            // The interface entry point casts to the concrete unit type; a unit of another type
            // throws InvalidCastException.
            Apply((TVehicleUnit)unit);
        }

        public Mesh GetSubmeshMesh(int index)
        {
            return Submeshes[index].Mesh;
        }

        protected virtual void ApplyAnimations(TSubmesh submesh, Transform targetTransform, TVehicleUnit unit)
        {
            var vehicle = unit.Vehicle;
            ApplySubmeshAnimation(submesh.BrakeAnimation, targetTransform, vehicle.Brake01);
            ApplySubmeshAnimation(submesh.PowerAndBrakeAnimation, targetTransform, vehicle.PowerAndBrake01);
            ApplySubmeshAnimation(submesh.PowerAnimation, targetTransform, vehicle.Power01);
            ApplySubmeshAnimation(submesh.VelocityAnimation, targetTransform, vehicle.Velocity01);
        }

        protected void ApplySubmeshAnimation(Dictionary<TransformProperty, AnimationCurve> animation, Transform targetTransform, float t)
        {
            if (animation == null)
            {
                return;
            }

            // Samples each curve at t, sets the result on the collected transform properties, and
            // writes them back in one step. ApplyAnimations calls this four times in sequence, so
            // a property animated by more than one set ends with the value from the last call,
            // velocity.
            var properties = new TransformProperties(targetTransform);
            foreach (var (property, curve) in animation)
            {
                properties.Set(property, curve.Evaluate(t));
            }

            properties.Apply(targetTransform);
        }

        private void Apply(TVehicleUnit unit)
        {
            for (var i = 0; i < unit.InteriorSubmeshFilters.Length; i++)
            {
                var meshFilter = unit.InteriorSubmeshFilters[i];
                var localTransform = meshFilter.transform;
                ApplyAnimations(Submeshes[i], localTransform, unit);
            }
        }
    }
}
