/*
 * Models one wire between two Connections, drawn by a LineRenderer instantiated from a prefab.
 * Rebuild computes the points, either as a straight segment or as a catenary sag, and places
 * pooled light renderers along the wire. Complete adds one box collider per segment on layer 27
 * and subscribes to building removal, so the wire removes itself through XmasManager when either
 * anchor building goes. Destroy returns the lights to the pool and unsubscribes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Serialization;
using Random = UnityEngine.Random;

namespace QuateRel.Xmas
{
    public class XmasWire
    {
        private const float DefaultTension = 2f;

        private const float LineWidth = 0.02f;

        private const int MaxResolution = 20;

        private const int MinResolution = 5;

        /// <summary>
        /// A scratch point buffer shared by all wires. Rebuild sets positionCount to the number of
        /// points it filled before passing this array.
        /// </summary>
        private static readonly Vector3[] _positions = new Vector3[MaxResolution];

        private readonly BuildingManager _buildingManager = LazyManager<BuildingManager>.Current;

        private readonly LineRenderer _lineRenderer;

        private readonly List<Renderer> _lightRenderers = new List<Renderer>();

        private readonly XmasManager _xmasManager = Manager<XmasManager>.Current;
        public XmasWire()
        {
            _lineRenderer = UnityEngine.Object.Instantiate(R.Xmas.XmasWire).GetComponent<LineRenderer>();
            _lineRenderer.widthMultiplier = LineWidth;
        }

        public Connection End { get; set; }

        public bool Highlight { get; set; }

        /// <summary>
        /// Collapse sets End to Start, which makes this true with a distance of 0.
        /// </summary>
        public bool IsCollapsed => Vector3.Distance(Start.Position, End.Position) < 0.05f;

        public bool IsCompleted { get; private set; }

        public XmasWireColors? LightColors { get; set; }

        public List<Renderer> LightRenderers => _lightRenderers;
        public Renderer LineRenderer => _lineRenderer;

        public Connection Start { get; set; }

        public bool Straight { get; set; }

        public Transform Transform => _lineRenderer.transform;
        public XmasWireColors WireColors { get; set; }

        public void Collapse()
        {
            End = Start;

            Rebuild();
        }

        /// <summary>
        /// Colliders are built from the line's current points, so Rebuild must already have run
        /// with the final end.
        /// </summary>
        public void Complete()
        {
            CreateColliders();

            _buildingManager.BuildingRemoved += OnBuildingRemoved;

            IsCompleted = true;
        }

        public void Destroy()
        {
            ClearLights();

            _lineRenderer.DestroyGameObject();

            _buildingManager.BuildingRemoved -= OnBuildingRemoved;
        }

        /// <summary>
        /// A collapsed wire shows no line and returns all its lights to the pool.
        /// </summary>
        public void Rebuild()
        {
            if (IsCollapsed)
            {
                _lineRenderer.positionCount = 0;

                ClearLights();

                return;
            }

            var distance = Vector3.Distance(Start.Position, End.Position);
            // For example, d = 4 gives Lerp(5, 20, 0.4) = 11 points, and any d ≥ 10 gives 20; a
            // straight wire always uses 2.
            var resolution = Straight ? 2 : GetResolution(distance);

            if (Straight)
            {
                _positions[0] = Start.Position;

                _positions[1] = End.Position;
            }
            else
            {
                var tension = AdjustTension(distance, DefaultTension);

                for (var i = 0; i < resolution; i++)
                {
                    _positions[i] =
                        EvaluateCatenary((float)i / (resolution - 1), tension);
                }
            }

            _lineRenderer.positionCount = resolution;
            _lineRenderer.SetPositions(_positions);

            RebuildLights();
        }

        /// <summary>
        /// Tension is 6 for wires up to 1 long, 2 from 3 on, and 4 at d = 2. The midpoint sag is
        /// a(cosh(1/a) - 1), about 0.08 for a = 6 and 0.26 for a = 2, so short wires sag less.
        /// </summary>
        private static float AdjustTension(float d, float tension)
        {
            return Mathf.Lerp(tension * 3f, tension, Mathf.InverseLerp(1f, 3f, d));
        }

        /// <summary>
        /// Maps x from [0, 1] to [-1, 1] so the curve is symmetric about the middle of the wire.
        /// </summary>
        private static float GetCatenary(float a, float x)
        {
            x = x * 2f - 1f;

            return (float)(a * Math.Cosh(x / a));
        }

        private static int GetResolution(float d)
        {
            return Mathf.Clamp((int)Mathf.Lerp(MinResolution, MaxResolution, d / 10f), MinResolution, MaxResolution);
        }

        private void ClearLights()
        {
            foreach (var renderer in _lightRenderers)
            {
                _xmasManager.ReleasePooledLightRenderer(renderer);
            }

            _lightRenderers.Clear();
        }

        private void CreateColliders()
        {
            // Adds one box per line segment, centred on the segment. LookAt turns its local z
            // along the segment, which is why size.z is the segment's length.
            for (int i = _lineRenderer.positionCount - 1, j = 0; j < i; j++)
            {
                var v1 = _lineRenderer.GetPosition(j);
                var v2 = _lineRenderer.GetPosition(j + 1);
                var position = (v1 + v2) / 2f;
                var distance = Vector3.Distance(v1, v2);

                var gameObject = new GameObject("Collider_" + j);

                var transform = gameObject.transform;

                transform.SetParent(_lineRenderer.transform, false);
                transform.position = position;
                transform.LookAt(v2);

                var collider = gameObject.AddComponent<BoxCollider>();

                collider.size = new Vector3(LineWidth, LineWidth, distance);

                gameObject.layer = 27;
            }
        }

        private Vector3 EvaluateCatenary(float t, float tension)
        {
            var position = Vector3.Lerp(Start.Position, End.Position, t);

            // The sag is 0 at t = 0 and t = 1 and largest at t = 0.5, so both ends stay on their
            // connections.
            var height = GetCatenary(tension, 1f) - GetCatenary(tension, t);

            return position - new Vector3(0f, height, 0f);
        }

        private void OnBuildingRemoved(Building building)
        {
            if (Start.Building == building || End.Building == building)
            {
                _xmasManager.RemoveWire(this);
            }
        }

        private void RebuildLights()
        {
            ClearLights();

            if (!LightColors.HasValue)
            {
                return;
            }

            var distance = Vector3.Distance(Start.Position, End.Position);

            if (distance < 0.2f)
            {
                return;
            }

            // Bulbs are spaced about 0.2 apart. For a distance of 1, count is 5 and t takes the
            // values 0.1, 0.3, 0.5, 0.7 and 0.9.
            var count = Mathf.RoundToInt(distance / 0.2f);

            for (var i = 0; i < count; i++)
            {
                var t = (0.1f + i * 0.2f) / distance;

                var position = Straight
                    ? Vector3.Lerp(Start.Position, End.Position, t)
                    : EvaluateCatenary(t, AdjustTension(distance, DefaultTension));

                // Each bulb hangs slightly below the wire.
                position += new Vector3(0f, -0.03f, 0f);

                var renderer = _xmasManager.TakePooledLightRenderer();
                var transform1 = renderer.transform;

                transform1.SetParent(_lineRenderer.transform);
                transform1.position = position;
                renderer.SetActive(true);

                _lightRenderers.Add(renderer.GetComponent<Renderer>());
            }
        }

        public struct Connection
        {
            /// <summary>
            /// Reads the position and then the building id, the same order Write uses.
            /// </summary>
            public Connection(StateBinaryReader reader) : this()
            {
                Position = reader.ReadVector3();
                Building = LazyManager<BuildingManager>.Current.FindById(reader.ReadInt());
            }

            public Building Building { get; set; }

            /// <summary>
            /// An end that only follows the cursor has no building and so is invalid.
            /// </summary>
            public bool IsValid => Building != null;

            public Vector3 Position { get; set; }

            public void Write(StateBinaryWriter writer)
            {
                writer.WriteVector3(Position);
                // Write reads Building.Id, so only connections with a building can be written.
                writer.WriteInt(Building.Id);
            }
        }
    }
}
