/*
 * Connector asset data: clipping planes, conveyors and an optional research reference on top of
 * the building fields. Legacy files may give a second mesh through Mesh2Uri or Liveries2. After
 * deserialization, that map's "default" livery is copied into Liveries under "input", the livery
 * the opposite connector uses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using QuateRel.Tracks.Conveyors.AssetLoading;

namespace QuateRel.Buildings.AssetLoading
{
    public class ConveyorConnectorAssetSurrogate : BuildingAssetSurrogate
    {
        #region Properties

        public ClippingPlaneInfoSurrogate[] ClippingPlanes { get; set; }

        public ConveyorOperatorConveyorInfoSurrogate[] Conveyors { get; set; }

        [Obsolete]
        public Dictionary<string, LiveryInfo> Liveries2 { private get; set; }

        [Obsolete]
        public string Mesh2Uri
        {
            // A null value leaves Liveries2 unset; otherwise it replaces Liveries2 with a single
            // "default" livery.
            set
            {
                if (value != null)
                {
                    Liveries2 = new Dictionary<string, LiveryInfo>
                    {
                        ["default"] = new LiveryInfo { MeshUri = value },
                    };
                }
            }
        }

        public string ResearchUri { get; set; }

        #endregion

        #region Methods

        [Obsolete, OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // handle deprecated single mesh
            var liveryName = "input";
            // An "input" livery already present in Liveries is kept. The legacy livery is added
            // only when none exists.
            if (Liveries2 != null && Liveries2.TryGetValue("default", out var liveryWithMesh) && !Liveries.ContainsKey(liveryName))
            {
                Liveries.Add(liveryName, liveryWithMesh);
            }
        }

        #endregion
    }
}
