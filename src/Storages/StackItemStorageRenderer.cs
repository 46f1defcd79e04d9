/*
 * Shows a stack storage as a generated mesh placed at the shared data's position and rotation. The
 * mesh is rebuilt from the item mesh whenever the fill ratio changes.
 */
using System;
using UnityEngine;

namespace QuateRel.Storages
{
    public class StackItemStorageRenderer : StorageRenderer
    {
        private MeshFilter _meshFilter;
        private StackItemStorage _storage;
        /// <summary>
        /// Starts at -1 so the Update call from Initialize builds a mesh for any non-negative
        /// ratio.
        /// </summary>
        private float _value = -1;

        public static StackItemStorageRenderer Create(StackItemStorage storage, Transform transform)
        {
            var go = new GameObject(nameof(StackItemStorageRenderer));
            go.transform.SetParent(transform, false);
            go.transform.localPosition = storage.SharedData.Position;
            go.transform.localEulerAngles = storage.SharedData.Rotation;
            go.AddMeshRenderer();

            var renderer = go.AddComponent<StackItemStorageRenderer>();
            renderer.Initialize(storage);

            return renderer;
        }

        public void Initialize(StackItemStorage storage)
        {
            if (storage == null)
                throw new ArgumentNullException(nameof(storage));

            _storage = storage;
            _meshFilter = GetComponent<MeshFilter>();
            Update();
        }

        protected void OnDrawGizmos()
        {
            if (DebugSettings.VehicleUnitStorages == false)
                return;

            var previous = Gizmos.matrix;
            Gizmos.color = Color.red;
            Gizmos.matrix = transform.localToWorldMatrix;
            // The box is centred at half its height, so its base lies at the renderer's origin.
            Gizmos.DrawWireCube(new Vector3(0, _storage.SharedData.Size.y / 2, 0), _storage.SharedData.Size);
            Gizmos.matrix = previous;
        }

        protected void Update()
        {
            // Exact comparison, so any change in count rebuilds the mesh, while frames with no
            // change skip generation.
            var value = (float) _storage.Count / _storage.Capacity;
            if (value != _value)
            {
                // The number of filled cells is rounded up. For example, Volume 24 at ratio 0.3
                // gives ceil(7.2) = 8, so any non-empty storage shows at least one cell when
                // Volume is positive.
                _meshFilter.sharedMesh = LazyManager<StackMeshGenerator>.Current.Generate(
                    _storage.SharedData.Mesh,
                    _storage.SharedData.Size.x,
                    _storage.SharedData.Size.z,
                    _storage.SharedData.Padding,
                    _storage.SharedData.Spacing,
                    Quaternion.Euler(0, 90, 0),
                    _storage.SharedData.Resolution,
                    Mathf.CeilToInt(_storage.SharedData.Resolution.Volume * value)
                    );
                _value = value;
            }
        }
    }
}
