/*
 * A power pole building that covers a square of tiles for the ElectricityManager and links to
 * other poles by wires. OnBuilt and OnRemoving mark and unmark the PoweringRadius square around
 * Origin. ConnectTo makes a Wire with its renderer, and ApplyWire records it in _wires. The wire
 * list drives both the warning indicator shown while the pole is unconnected and the turning and
 * redrawing done by UpdateAnglesAndWires.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.UI;

namespace QuateRel.Electricity
{
    public class Pole : Building, IBuilderToolHighlightRadiusProvider
    {
        private Indicator _indicator;

        /// <summary>
        /// Mean connector in local space, set once in Awake; AverageConnectorPosition converts it
        /// to world space on every read, so it follows the pole's rotation.
        /// </summary>
        private Vector3 _averageConnectorPosition;

        public int ConnectionRadius;
        public int PoweringRadius;

        public Vector3[] LocalConnectorPositions;

        public bool ShouldRotateToWire;
        public float Tension;

        public readonly List<Wire> _wires = new List<Wire>();

        public int GetBuilderToolHighlightRadius()
        {
            return PoweringRadius;
        }

        public Vector3 AverageConnectorPosition => GetWorldConnectorPosition(_averageConnectorPosition);

        protected override void Awake()
        {
            base.Awake();

            var averageConnectorPosition = Vector3.zero;
            
            foreach(var position in LocalConnectorPositions)
            {
                averageConnectorPosition += position;
            }

            // Example: connectors at (-1, 2, 0) and (1, 2, 0) average to (0, 2, 0).
            _averageConnectorPosition = averageConnectorPosition / LocalConnectorPositions.Length;
        }

        protected override void OnBuilt()
        {
            // This square and the one in OnRemoving must use the same Origin and PoweringRadius,
            // or tiles would stay marked after the pole is gone.
            using (var list = Area.Square(Origin, PoweringRadius))
            {
                foreach (var xz in list)
                {
                    LazyManager<ElectricityManager>.Current.Mark(xz, this);
                }
            }
        }

        public override void OnRemoving()
        {
            base.OnRemoving();

            if (_indicator != null)
            {
                Manager<IndicatorManager>.Current.RemoveIndicator(_indicator);
            }

            using (var list = Area.Square(Origin, PoweringRadius))
            {
                foreach (var xz in list)
                {
                    LazyManager<ElectricityManager>.Current.Unmark(xz, this);
                }
            }

            // Each neighbour drops the shared wire, loses its renderer and rechecks its warning.
            // This pole's own list is cleared only at the end, after UpdateAnglesAndWires(false)
            // has used it to reach the neighbours.
            foreach (var wire in _wires)
            {
                var otherPole = wire.GetOtherPole(this);
                otherPole._wires.Remove(wire);

                wire.Renderer?.DestroyGameObject();

                otherPole.UpdateIndicator();
            }

            // With false, only the neighbours are turned and redrawn. Their lists no longer hold
            // the removed wires, so they turn toward their remaining wires only.
            UpdateAnglesAndWires(false);

            _wires.Clear();
        }

        public Vector3 GetWorldConnectorPosition(Vector3 localConnectorPosition)
        {
            return transform.TransformPoint(localConnectorPosition);
        }

        public Vector3 GetNearestWorldConnectorPosition(Vector3 target)
        {
            // Chooses the connector closest to target in world space; LocalConnectorPositions must
            // not be empty, since First throws on an empty sequence.
            return LocalConnectorPositions.Select(x => GetWorldConnectorPosition(x)).OrderBy(x => Vector3.Distance(target, x)).First();
        }

        /// <summary>
        /// All angles are set before any wire is redrawn because wire ends come from connector
        /// positions, which move when a pole turns.
        /// </summary>
        public void UpdateAnglesAndWires(bool isAdded)
        {
            if (isAdded)
            {
                UpdateAngle();
            }

            foreach (var wire in _wires)
            {
                wire.GetOtherPole(this).UpdateAngle();
            }

            if (isAdded)
            {
                UpdateWires();
            }

            foreach (var wire in _wires)
            {
                wire.GetOtherPole(this).UpdateWires();
            }
        }

        private void UpdateWires()
        {
            foreach (var wire in _wires)
            {
                wire.InvalidateRenderer();
            }
        }

        private void UpdateIndicator()
        {
            // Shows the warning while the pole has no wires and removes it once one exists; the
            // null checks keep it from being created or removed twice.
            if (_wires.Count == 0 && _indicator == null)
            {
                _indicator = WarningIndicator.For(this, new Vector3(0, Size.Y), GameColors.WarningColor, GameColors.WarningIndicatorForegroundColor, "\uf1E6");
            }
            else if (_indicator != null && _wires.Count > 0)
            {
                Manager<IndicatorManager>.Current.RemoveIndicator(_indicator);
                _indicator = null;
            }
        }

        private void UpdateAngle()
        {
            if (!ShouldRotateToWire)
            {
                return;
            }

            var direction = new Vector3();
            var normalizedDirection = Vector3.right;

            foreach (var wire in _wires)
            {
                // The second test is Unity's object truth check, which is false for a renderer
                // whose game object has been destroyed.
                if (wire.Renderer != null && wire.Renderer)
                {
                    normalizedDirection = (wire.GetOtherPole(this).AverageConnectorPosition - AverageConnectorPosition).WithY().normalized;

                    direction += normalizedDirection;
                }
            }

            // If the directions sum to zero, the pole faces perpendicular to the last direction.
            // With no wires that is Cross(right, up), which is forward; with two opposite wires it
            // faces across the line between them.
            transform.rotation = Quaternion.LookRotation(direction == Vector3.zero ? Vector3.Cross(normalizedDirection, Vector3.up) : direction);
        }

        /// <summary>
        /// The new wire is not added to either pole's list here; ApplyWire does that.
        /// </summary>
        public Wire ConnectTo(Pole otherPole)
        {
            var wire = new Wire
            {
                Pole1 = this,
                Pole2 = otherPole,
                Renderer = Instantiate(R.Prefabs.Wire)
            };

            wire.Renderer.Tension = Tension;

            return wire;
        }

        public void ApplyWire(Wire wire)
        {
            _wires.Add(wire);

            UpdateIndicator();
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.white;

            var averageDirection = new Vector3();
            var wireDisplayOffset = new Vector3(0, 0.1f, 0);

            foreach (var wire in _wires)
            {
                var other = wire.GetOtherPole(this);

                averageDirection += (other.transform.position - transform.position).WithY().normalized;

                var myPosition = GetNearestWorldConnectorPosition(other.AverageConnectorPosition);
                var otherPosition = other.GetNearestWorldConnectorPosition(wire.Pole1.AverageConnectorPosition);

                GizmosUtils.DrawArrow(myPosition + wireDisplayOffset, otherPosition + wireDisplayOffset);
            }

            Gizmos.color = Color.red;
            GizmosUtils.DrawArrow(AverageConnectorPosition + wireDisplayOffset, AverageConnectorPosition + averageDirection.normalized * 5 + wireDisplayOffset);

            Gizmos.color = Color.blue;
            for (var i = 0; i < LocalConnectorPositions.Length; i++)
            {
                Gizmos.DrawWireSphere(GetWorldConnectorPosition(LocalConnectorPositions[i]), 0.1f);
            }
        }
    }
}
