using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel.Xmas
{
    /// <summary>
    /// Holiday decorations: the light wires players hang between buildings. Keeps the wires (and
    /// the order they were finished in, for undo), a pool of light renderers, animates the light
    /// colours, hides everything while the holiday setting is off, and saves the wires.
    /// </summary>
    public class XmasManager : Manager<XmasManager>, IStateSerializable
    {
        private static readonly int _colorPropertyId = Shader.PropertyToID("_Color");

        private readonly List<XmasWire> _completed = new List<XmasWire>();
        private readonly Stack<Renderer> _lightPool = new Stack<Renderer>();
        private readonly List<XmasWire> _wires = new List<XmasWire>();

        /// <summary>
        /// The holiday season: from the first of December to the seventh of January.
        /// </summary>
        public bool ItsTime
        {
            get
            {
                var now = DateTime.Now;
                return now.Month == 12 || (now.Month == 1 && now.Day <= 7);
            }
        }

        public void Complete(XmasWire wire)
        {
            wire.Complete();
            _completed.Add(wire);
        }

        /// <summary>
        /// The wire whose line object is the given transform, or null.
        /// </summary>
        public XmasWire FindWireByTransform(Transform transform)
        {
            foreach (var wire in _wires)
            {
                if (wire.Transform == transform)
                {
                    return wire;
                }
            }

            return null;
        }

        public void Read(StateBinaryReader reader)
        {
            var count = reader.ReadInt();
            for (var i = 0; i < count; i++)
            {
                var start = new XmasWire.Connection(reader);
                var end = new XmasWire.Connection(reader);
                var straight = reader.ReadBool();
                var wireColors = new XmasWireColors(reader);
                XmasWireColors? lightColors = reader.ReadBool() ? new XmasWireColors(reader) : null;
                // A wire whose building is gone is dropped.
                if (!start.IsValid || !end.IsValid)
                {
                    continue;
                }

                var wire = StartWire(start);
                wire.End = end;
                wire.Straight = straight;
                wire.WireColors = wireColors;
                wire.LightColors = lightColors;
                wire.Rebuild();
                Complete(wire);
            }
        }

        /// <summary>
        /// Puts a light renderer back in the pool, hidden.
        /// </summary>
        public void ReleasePooledLightRenderer(Renderer renderer)
        {
            if (renderer == null)
            {
                return;
            }

            renderer.gameObject.SetActive(false);
            renderer.transform.SetParent(Behaviour.transform);
            _lightPool.Push(renderer);
        }

        public void RemoveWire(XmasWire wire)
        {
            if (wire == null)
            {
                return;
            }

            _wires.Remove(wire);
            _completed.Remove(wire);
            wire.Destroy();
        }

        /// <summary>
        /// A new wire from start, still collapsed onto its starting point.
        /// </summary>
        public XmasWire StartWire(XmasWire.Connection start)
        {
            var wire = new XmasWire
            {
                Start = start,
                End = start
            };
            wire.Rebuild();
            _wires.Add(wire);
            return wire;
        }

        /// <summary>
        /// A light renderer from the pool, or a new one; the caller activates and places it.
        /// </summary>
        public Renderer TakePooledLightRenderer()
        {
            if (_lightPool.Count > 0)
            {
                return _lightPool.Pop();
            }

            var light = UnityEngine.Object.Instantiate(R.Xmas.XmasLight, Behaviour.transform);
            light.gameObject.SetActive(false);
            return light.GetComponent<Renderer>();
        }

        /// <summary>
        /// Removes the last finished wire. Returns true with its starting point, so drawing can go
        /// on from there.
        /// </summary>
        public bool TryUndo(out XmasWire.Connection connection)
        {
            if (_completed.Count == 0)
            {
                connection = default;
                return false;
            }

            var wire = _completed[_completed.Count - 1];
            connection = wire.Start;
            RemoveWire(wire);
            return true;
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteInt(_completed.Count);
            foreach (var wire in _completed)
            {
                wire.Start.Write(writer);
                wire.End.Write(writer);
                writer.WriteBool(wire.Straight);
                wire.WireColors.Write(writer);
                writer.WriteBool(wire.LightColors.HasValue);
                wire.LightColors?.Write(writer);
            }
        }

        /// <summary>
        /// Shows the wires only while the holiday setting is on, and steps the light colours. A
        /// highlighted wire (under the remover) is drawn red for that frame.
        /// </summary>
        protected override void OnUpdate()
        {
            var visible = Manager<Settings>.Current == null || Manager<Settings>.Current.Xmas.Value;
            var time = Time.time;
            foreach (var wire in _wires)
            {
                wire.Transform.gameObject.SetActive(visible);
                if (!visible)
                {
                    continue;
                }

                wire.LineRenderer.material.SetColor(_colorPropertyId, wire.Highlight ? Color.red : wire.WireColors.GetColor(time));
                wire.Highlight = false;

                if (wire.LightColors.HasValue)
                {
                    var lights = wire.LightRenderers;
                    for (var i = 0; i < lights.Count; i++)
                    {
                        lights[i].material.SetColor(_colorPropertyId, wire.LightColors.Value.GetColor(time, i));
                    }
                }
            }
        }
    }
}
