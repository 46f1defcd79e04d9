/*
 * Draws a heap storage as one mesh whose transform follows the fill ratio along the shared
 * keyframes. Update eases a smoothed ratio toward Count / Capacity, and Invalidate snaps it to
 * steps of 1/64. The transform is recomputed only when that step changes or on initialization, and
 * the mesh is removed while the step is zero.
 */
using UnityEngine;

namespace QuateRel.Storages
{
    public class HeapItemStorageRenderer : StorageRenderer
    {
        private MeshFilter _meshFilter;
        private MeshRenderer _meshRenderer;
        private HeapItemStorage _storage;
        /// <summary>
        /// _t is the last smoothed ratio, before rounding; _visible records whether a mesh is
        /// assigned.
        /// </summary>
        private float _t;
        private bool _visible;

        public static HeapItemStorageRenderer Create(HeapItemStorage storage, Transform transform)
        {
            var go = new GameObject(nameof(HeapItemStorageRenderer));
            go.transform.SetParent(transform, false);
            go.AddMeshRenderer();

            var renderer = go.AddComponent<HeapItemStorageRenderer>();
            renderer.Initialize(storage);

            return renderer;
        }

        public void Initialize(HeapItemStorage storage)
        {
            if (storage == null)
                throw new System.ArgumentNullException(nameof(storage));

            _storage = storage;
            _meshRenderer = GetComponent<MeshRenderer>();
            _meshFilter = GetComponent<MeshFilter>();
            // Forced so the first placement happens even when the rounded step equals the starting
            // 0.
            Invalidate((float) _storage.Count / _storage.Capacity, true);
        }

        protected void OnDrawGizmos()
        {
            if (DebugSettings.VehicleUnitStorages == false)
                return;

            var previous = Gizmos.matrix;
            Gizmos.color = Color.red;
            // The debug bounds are relative to the parent, and the unit cube is raised half a unit
            // so its base sits at the bottom-centre position.
            Gizmos.matrix = transform.parent.localToWorldMatrix * Matrix4x4.TRS(
                _storage.SharedData.DebugPosition,
                Quaternion.Euler(_storage.SharedData.DebugRotation),
                _storage.SharedData.DebugSize
                );
            Gizmos.DrawWireCube(new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1));
            Gizmos.matrix = previous;
        }

        protected void Update()
        {
            // Closes deltaTime * 5 of the remaining gap each frame, for example about 8% per frame
            // at 60 fps.
            Invalidate(Mathf.Lerp(_t, (float) _storage.Count / _storage.Capacity, Time.deltaTime * 5), false);
        }

        private void Invalidate(float t, bool force)
        {
            var visibleK0 = Round(_t);
            var visibleK1 = Round(t);
            _t = t;
            InvalidateInternal(visibleK1, force || visibleK0 != visibleK1);
        }

        internal static float Round(float value)
        {
            const int kCApacity = 64;
            // For example, 0.3 gives 19.2, which rounds to 19, giving 0.296875.
            return Mathf.Round(value * kCApacity) / kCApacity;
        }

        private void InvalidateInternal(float t, bool force)
        {
            var visibleValue = t > 0;

            if (Helper.Set(ref _visible, visibleValue) || force)
                _meshFilter.sharedMesh = visibleValue ? _storage.SharedData.Mesh : null;

            if (visibleValue && force)
            {
                var keyframes = _storage.SharedData.Keyframes;
                for (var index = 0; index < keyframes.Length - 1; index++)
                {
                    var k0 = keyframes[index];
                    var k1 = keyframes[index + 1];

                    var t0 = k0.Time;
                    var t1 = k1.Time;

                    // Picks the segment that contains t. Times before the first keyframe use the
                    // first segment, and times at or past the last keyframe use the final one.
                    // InverseLerp then clamps t to 0..1.
                    if ((t >= t0 && t < t1) || (index == 0 && t < t0) || (index == keyframes.Length - 2 && t >= t1))
                    {
                        t = Mathf.InverseLerp(t0, t1, t);

                        transform.localPosition = Vector3.Lerp(k0.Position, k1.Position, t);
                        transform.localEulerAngles = Vector3.Lerp(k0.Rotation, k1.Rotation, t);

                        var sizeX = Mathf.Lerp(k0.SizeX, k1.SizeX, t);
                        var sizeZ = Mathf.Lerp(k0.SizeZ, k1.SizeZ, t);

                        var bounds = _meshFilter.sharedMesh.bounds.size;
                        var scaleX = new Vector3(sizeX / bounds.x, 0f, 0f);
                        var scaleY = Mathf.Lerp(k0.ScaleY, k1.ScaleY, t);
                        var scaleZ = new Vector3(0f, 0f, sizeZ / bounds.z);

                        // The height scale is ScaleY times the smaller horizontal scale. For
                        // example, mesh bounds of 2 by 4 and a size of 4 by 2 give x 2 and z 0.5,
                        // so ScaleY 0.5 gives a y scale of 0.25.
                        transform.localScale = scaleX + new Vector3(0f, Mathf.Min(scaleX.x, scaleZ.z) * scaleY, 0f) + scaleZ;
                        break;
                    }
                }
            }
        }
    }
}
