/*
 * Draws a wire between two poles as a sagging line of 11 points. Invalidate takes the facing
 * connector on each pole and scales the curve parameter by span length. It then fills the
 * LineRenderer with the points built by ComputePositions.
 */
using UnityEngine;

namespace QuateRel.Electricity
{
    [RequireComponent(typeof(LineRenderer))]
    public class WireRenderer : MonoBehaviour
    {
        private LineRenderer _lineRenderer;

        public float Tension;

        private void Awake()
        {
            _lineRenderer = GetComponent<LineRenderer>();
        }

        public void Invalidate(Wire wire)
        {
            var a = wire.Pole1.GetNearestWorldConnectorPosition(wire.Pole2.AverageConnectorPosition);
            var b = wire.Pole2.GetNearestWorldConnectorPosition(wire.Pole1.AverageConnectorPosition);

            var distance = Vector3.Distance(a, b);
            if (distance == 0)
            {
                _lineRenderer.positionCount = 0;
                return;
            }

            // Spans of 1 or less use twice Tension, spans of 3 or more use Tension, and a span of
            // 2 uses 1.5 times it; a larger parameter gives a flatter curve.
            var tension = Mathf.Lerp(Tension * 2, Tension, Mathf.InverseLerp(1, 3, distance));

            ComputePositions(a, b, tension, out var positions);

            _lineRenderer.positionCount = positions.Length;
            _lineRenderer.SetPositions(positions);
        }

        private void ComputePositions(Vector3 a, Vector3 b, float tension, out Vector3[] positions)
        {
            const int segments = 10;

            var result = new Vector3[segments + 1];

            for (var i = 0; i <= segments; i++)
            {
                var factor = i * (1f / segments);

                var nonGravitationPosition = Vector3.Lerp(a, b, factor);

                // The offset is zero at both ends because the curve is symmetric over -1..1, and
                // it is largest in the middle. With tension 1 the middle sags cosh(1) - 1 ≈ 0.54
                // units, whatever the span length.
                var gravityOffset = Catenary(tension, 1) - Catenary(tension, factor);

                result[i] = nonGravitationPosition - new Vector3(0, gravityOffset, 0);
            }

            positions = result;
        }

        private float Catenary(float a, float x)
        {
            x = x * 2 - 1;

            return (float)(a * System.Math.Cosh(x / a));
        }
    }
}
