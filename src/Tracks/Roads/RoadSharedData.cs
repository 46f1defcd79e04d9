/*
 * Per-asset road data: height, lofting ingredients and authored meshes, used by SetType and
 * GetJoints to configure a Road. The mesh for each type and embankment choice comes from the
 * _meshes factory. That factory prefers an authored mesh and otherwise lofts the type's curve with
 * the matching ingredient set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.Tracks.Roads
{
    public class RoadSharedData : BuildingSharedData
    {
        /// <summary>
        /// Keyed by road type and embankment flag; the factory set in the constructor supplies its
        /// values.
        /// </summary>
        private readonly LazyDictionary2<RoadType, bool, Mesh> _meshes = new LazyDictionary2<RoadType, bool, Mesh>();

        public float Height { get; set; }

        public Lofting.LofterIngredient[] LofterIngredients { get; set; }

        public Dictionary<RoadType, Mesh> Meshes { get; set; }

        public Lofting.LofterIngredient[] WithEmbankmentLofterIngredients { get; set; }

        public RoadSharedData()
        {
            // The closure reads Meshes and the ingredient arrays when it runs, not when it is
            // created, so they must be set before the first mesh request. An authored mesh is
            // returned for both embankment values.
            _meshes.ValueFactory = (roadType, withEmbankment) =>
            {
                Mesh mesh;

                if (!Meshes.TryGetValue(roadType, out mesh))
                {
                    mesh = LazyManager<Lofting.Lofter>
                        .Current
                        .Loft(
                            LazyManager<RoadManager>
                            .Current
                            .GetLofterCurve(roadType),
                            withEmbankment
                                ? WithEmbankmentLofterIngredients
                                : LofterIngredients);
                }

                return mesh;
            };
        }

        /// <summary>
        /// Appends to the list rather than replacing it. Each joint's index is result.Count at its
        /// turn, so with 2 entries already present the new joints are numbered 2, 3 and onward.
        /// Joint positions are raised by Height.
        /// </summary>
        public void GetJoints(Road road, List<TrackJoint> result)
        {
            var offset = new Vector3(0f, Height, 0f);

            foreach (var joint in LazyManager<RoadManager>.Current.GetJoints(road.Type))
            {
                result.Add(new TrackJoint(
                    road,
                    result.Count,
                    joint.LocalPosition + offset,
                    joint.Direction,
                    joint.ConnectionIndex,
                    joint.Connectable));
            }
        }

        /// <summary>
        /// Mesh, type, embankment flag, size, curves, offset and price multiplier are all set
        /// before Initialize runs last. Size is the type's size rotated to the road's current
        /// rotation.
        /// </summary>
        public void SetType(Road road, RoadType roadType, bool withEmbankment)
        {
            road.SetMesh(_meshes[roadType, withEmbankment]);
            road.Type = roadType;
            road.WithEmbankment = withEmbankment;
            road.Size = LazyManager<RoadManager>.Current.GetSize(roadType).RotateSize(road.Rotation);
            road.Curves = LazyManager<RoadManager>.Current.GetPathCurves(roadType);
            road.CurveOffset = new Vector3(0f, Height, 0f);
            road.PriceMultiplier = LazyManager<RoadManager>.Current.GetPriceMultiplier(roadType);
            road.Initialize();
        }
    }
}
