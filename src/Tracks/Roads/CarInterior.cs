/*
 * A car interior that first applies the base submesh animations and then each submesh's steering
 * curve, sampled at the car's Steer01, so interior parts follow the steering of the car's units.
 */
using UnityEngine;

namespace QuateRel.Tracks.Roads
{
    public class CarInterior : VehicleInterior<CarUnit, CarInteriorSubmesh>
    {
        protected override void ApplyAnimations(CarInteriorSubmesh submesh, Transform targetTransform, CarUnit unit)
        {
            base.ApplyAnimations(submesh, targetTransform, unit);
            ApplySubmeshAnimation(submesh.SteerAnimation, targetTransform, unit.Car.Steer01);
        }
    }
}
