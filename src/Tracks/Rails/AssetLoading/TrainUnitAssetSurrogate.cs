/*
 * Train-specific additions to the vehicle unit description: audio asset URI, bogies, optional cab,
 * optional interior and smoke emitters. Cab is nullable so that a missing value can be told apart
 * from an explicit one and replaced by a type-based default on import.
 */
using System;
using UnityEngine;
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainUnitAssetSurrogate : VehicleUnitAssetSurrogate
    {
        public string AudioUri { get; set; }

        public TrainUnitAssetSurrogate.TrainBogieInfo[] Bogies { get; set; }

        public VehicleUnitCab? Cab { get; set; }

        public TrainUnitAssetSurrogate.TrainInteriorInfo Interior { get; set; }

        public TrainUnitAssetSurrogate.TrainSmokeInfo[] Smokes { get; set; }

        /// <summary>
        /// The anchor and secondary flags are copied onto the TrainBogie unchanged, and Offset sets
        /// both its z position and its Offset.
        /// </summary>
        public class TrainBogieInfo
        {
            public bool Anchor1 { get; set; }

            public bool Anchor2 { get; set; }

            public float Offset { get; set; }

            public bool Secondary { get; set; }

            public string Uri { get; set; }
        }

        public class TrainInteriorInfo : VehicleInteriorInfo
        {
            public TrainUnitAssetSurrogate.TrainInteriorInfo.TrainInteriorSubmeshInfo[] Submeshes { get; set; }

            public class TrainInteriorSubmeshInfo : VehicleInteriorSubmeshInfo
            {
                /// <summary>
                /// Creates a TrainInteriorSubmesh for the given mesh and lets the base class copy
                /// its shared properties onto it.
                /// </summary>
                public TrainInteriorSubmesh ToVehicleInteriorSubmesh(Mesh mesh)
                {
                    TrainInteriorSubmesh result = new TrainInteriorSubmesh();
                    base.SetBaseProperties(mesh, result);
                    return result;
                }
            }
        }

        public class TrainSmokeInfo
        {
            /// <summary>
            /// Relative to the unit's exterior transform; import adds 0.05 to the height.
            /// </summary>
            public Vector3 EmitterPosition { get; set; }

            public string Uri { get; set; }
        }
    }
}
