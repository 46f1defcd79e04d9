/*
 * Data for a "carunit" asset on top of the general vehicle fields: an audio URI, an axle list,
 * optional coupling offsets, an interior and smoke emitters. CarUnitAssetHandler skips the audio,
 * axles, smokes or interior when that member is null.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.Tracks.AssetLoading;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class CarUnitAssetSurrogate : VehicleUnitAssetSurrogate
    {
        public string AudioUri { get; set; }

        public CarAxleInfo[] Axles { get; set; }

        /// <summary>
        /// Null places the coupling half the unit's length forward.
        /// </summary>
        public float? Coupling1Offset { get; set; }

        /// <summary>
        /// Null places the coupling half the unit's length backward.
        /// </summary>
        public float? Coupling2Offset { get; set; }

        public CarInteriorInfo Interior { get; set; }

        public CarSmokeInfo[] Smokes { get; set; }

        public class CarAxleInfo
        {
            /// <summary>
            /// Sideways distance from the axle centre to each wheel.
            /// </summary>
            public float HalfTrack { get; set; }

            public float Offset { get; set; }

            public bool Steered { get; set; }

            public string Uri { get; set; }
        }

        public class CarInteriorInfo : VehicleInteriorInfo
        {
            public CarInteriorSubmeshInfo[] Submeshes { get; set; }

            public class CarInteriorSubmeshInfo : VehicleInteriorSubmeshInfo
            {
                /// <summary>
                /// For each transform property, a float-to-float map that becomes the submesh's
                /// steer animation.
                /// </summary>
                public Dictionary<TransformProperty, Dictionary<float, float>> SteerAnimation { get; set; }

                /// <summary>
                /// Base submesh fields are filled first, then the steer animation is added on top.
                /// </summary>
                public CarInteriorSubmesh ToVehicleInteriorSubmesh(Mesh mesh)
                {
                    var submesh = new CarInteriorSubmesh();
                    SetBaseProperties(mesh, submesh);

                    submesh.SteerAnimation = CreateSubmeshAnimation(SteerAnimation);

                    return submesh;
                }
            }
        }

        public class CarSmokeInfo
        {
            public Vector3 EmitterPosition { get; set; }

            /// <summary>
            /// Euler angles in degrees, applied through Quaternion.Euler.
            /// </summary>
            public Vector3 EmitterRotation { get; set; }

            public string Uri { get; set; }
        }
    }
}
