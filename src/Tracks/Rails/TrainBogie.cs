/*
 * Places a bogie between two track points and spins its axles. FillPoints sets the two point
 * offsets around the bogie's place on the unit and appends them to the list. Once those points are
 * resolved on track, UpdatePosition faces the bogie toward the first point, centers it between the
 * two points, and then updates each axle. A secondary bogie without an anchor adds no points.
 * Every secondary bogie keeps its transform.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.Tracks.Rails
{
    public class TrainBogie : MonoBehaviour
    {
        private readonly TrackUnitPoint _point1 = new TrackUnitPoint();
        private readonly TrackUnitPoint _point2 = new TrackUnitPoint();
        [SerializeField] private bool _anchor1;
        [SerializeField] private bool _anchor2;
        private TrainAxle[] _axles;
        [SerializeField] private float _offset;
        [SerializeField] private bool _secondary;
        [SerializeField] private TrainBogieSharedData _sharedData;

        public bool Anchor1
        {
            get => _anchor1;
            set => _anchor1 = value;
        }

        public bool Anchor2
        {
            get => _anchor2;
            set => _anchor2 = value;
        }

        public bool Clamped => _point1.Clamped || _point2.Clamped;

        public float Offset
        {
            get => _offset;
            set => _offset = value;
        }

        public Vector3 Position => (Position1 + Position2) / 2;
        public Vector3 Position1 => _point1.Position;
        public Vector3 Position2 => _point2.Position;

        public bool Secondary
        {
            get => _secondary;
            set => _secondary = value;
        }

        public TrainBogieSharedData SharedData
        {
            get => _sharedData;
            set => _sharedData = value;
        }

        public TrainUnit TrainUnit { get; set; }

        public void Awake()
        {
            // Links each child axle back to this bogie; UpdatePosition relies on _axles being set
            // here.
            _axles = GetComponentsInChildren<TrainAxle>();
            for (var i = 0; i < _axles.Length; i++) _axles[i].Bogie = this;
        }

        public void FillPoints(List<TrackUnitPoint> points, float offset)
        {
            // A secondary bogie contributes points only when anchored at either end.
            if (Secondary && !Anchor1 && !Anchor2) return;
            var scale = TrainUnit.Flipped ? -1 : 1;
            // The points sit AxleOffset on either side of the bogie's offset. With offset 10,
            // Offset 2 and AxleOffset 1, they are 7 and 9 unflipped, or 13 and 11 flipped. The
            // smaller one is always added first.
            _point1.Offset = offset - (Offset + SharedData.AxleOffset) * scale;
            _point2.Offset = offset - (Offset - SharedData.AxleOffset) * scale;
            points.Add(TrainUnit.Flipped ? _point2 : _point1);
            points.Add(TrainUnit.Flipped ? _point1 : _point2);
        }

        public void InvalidateMeshes(Dictionary<Mesh, Mesh> meshes)
        {
            if (SharedData.Mesh != null)
            {
                var mesh = SharedData.Mesh;
                GetComponent<MeshFilter>().sharedMesh =
                    meshes.TryGetValue(mesh, out var replacement) ? replacement : mesh;
            }

            if (_axles != null) foreach (var axle in _axles) axle.InvalidateMeshes(meshes);
        }

        public void OnDrawGizmos()
        {
            if (!DebugSettings.TrainBogies) return;
            var axleOffset1 = new Vector3(0, 0, SharedData.AxleOffset);
            var axleOffset2 = new Vector3(0, 0, -SharedData.AxleOffset);
            // Green marks the first axle line, blue the bogie center and red the second axle.
            Gizmos.color = Color.green;
            Gizmos.DrawLine(transform.TransformPoint(Vector3.right + axleOffset1),
                transform.TransformPoint(Vector3.left + axleOffset1));
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.TransformPoint(Vector3.right),
                transform.TransformPoint(Vector3.left));
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.TransformPoint(Vector3.right + axleOffset2),
                transform.TransformPoint(Vector3.left + axleOffset2));
        }

        public void UpdatePosition()
        {
            if (!Secondary)
            {
                var diff = (Position1 - Position2).normalized;
                // When the points coincide the direction is zero, and the previous rotation is
                // kept.
                if (diff != Vector3.zero) transform.rotation = Quaternion.LookRotation(diff);
                transform.position = Position;
            }

            for (var i = 0; i < _axles.Length; i++) _axles[i].UpdatePosition();
        }
    }
}
