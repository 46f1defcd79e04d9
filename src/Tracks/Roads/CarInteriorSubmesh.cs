/*
 * An interior submesh with an extra steering animation. For each transform property it holds a
 * curve that CarInterior samples at the car's Steer01.
 */
using System.Collections.Generic;

namespace QuateRel.Tracks.Roads
{
    public class CarInteriorSubmesh : VehicleInteriorSubmesh
    {
        #region Public properties (incl. getters/setters)

        public Dictionary<TransformProperty, UnityEngine.AnimationCurve> SteerAnimation { get; set; }

        #endregion
    }
}
