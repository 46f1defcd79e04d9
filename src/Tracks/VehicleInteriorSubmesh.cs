/*
 * Data for one interior submesh: its mesh plus optional curve sets keyed by transform property.
 * Each set is driven by the brake, power-and-brake, power or velocity value, and VehicleInterior
 * skips a set that is null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Tracks
{
    public abstract class VehicleInteriorSubmesh
    {
        public Dictionary<TransformProperty, AnimationCurve> BrakeAnimation { get; set; }
        public Mesh Mesh { get; set; }
        public Dictionary<TransformProperty, AnimationCurve> PowerAndBrakeAnimation { get; set; }
        public Dictionary<TransformProperty, AnimationCurve> PowerAnimation { get; set; }
        public Dictionary<TransformProperty, AnimationCurve> VelocityAnimation { get; set; }
    }
}
