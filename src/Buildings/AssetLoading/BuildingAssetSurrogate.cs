/*
 * Deserialized building asset data, organised around a map of named liveries. LiveryInfo extends
 * DayLiveryInfo, which extends NightLiveryInfo, so a livery can carry a mesh, lights, night
 * variants and per-biome variants. The legacy single MeshUri setter turns its value into a
 * one-entry map under the key "default".
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Buildings.AssetLoading
{
    public class BuildingAssetSurrogate : PrimitiveBuildingAssetSurrogate
    {
        #region Classes

        /// <summary>
        /// Adds night variants to the mesh and lights it inherits.
        /// </summary>
        public class DayLiveryInfo : NightLiveryInfo
        {
            #region Properties

            public NightLiveryInfo[] NightLiveries { get; set; }

            #endregion
        }

        public class LightInfo
        {
            public Color32 Color { get; set; }
            public float Intensity { get; set; }
            public Vector3 Position { get; set; }
            public float Range { get; set; }
            public Vector3 Rotation { get; set; }
            public float SpotAngle { get; set; }
            public LightType Type { get; set; }
        }

        public class LiveryInfo : DayLiveryInfo
        {
            #region Properties

            /// <summary>
            /// Keyed by biome name. Each biome variant is a DayLiveryInfo, so it can have its own
            /// night variants but no biome map of its own.
            /// </summary>
            public Dictionary<string, DayLiveryInfo> BiomeLiveries { get; set; }

            #endregion
        }

        public class NightLiveryInfo
        {
            #region Properties

            public LightInfo[] Lights { get; set; }

            public string MeshUri { get; set; }
            public string MeshVariant { get; set; }

            #endregion
        }

        #endregion

        #region Properties

        public Dictionary<string, LiveryInfo> Liveries { get; set; }

        [System.Obsolete]
        public string MeshUri
        {
            // Write-only: the value is not kept here and survives only inside Liveries.
            set
            {
                if (value != null)
                {
                    // Replaces any Liveries already set, so whichever of MeshUri or Liveries is
                    // assigned last wins. A null value leaves Liveries untouched.
                    Liveries = new Dictionary<string, LiveryInfo>
                    {
                        ["default"] = new LiveryInfo { MeshUri = value }
                    };
                }
            }
        }

        public Xyz Size { get; set; }

        #endregion
    }
}
