/*
 * Lazily builds and caches two unit quad meshes, one taken from Unity's built-in quad primitive
 * and one rotated from it into the XZ plane.
 */
using UnityEngine;

namespace QuateRel
{
    public class QuadManager : LazyManager<QuadManager>
    {
        Mesh _xy;
        Mesh _xz;

        public Mesh GetXY()
        {
            // Unity's overloaded null check also treats a destroyed mesh as null, so it is
            // rebuilt; the primitive object is parented under the manager and deactivated so it
            // does not render.
            if (_xy == null)
            {
                var go = GameObject.CreatePrimitive(PrimitiveType.Quad);
                go.transform.SetParent(Behaviour.transform);
                go.SetActive(false);
                _xy = go.GetComponent<MeshFilter>().sharedMesh;
            }

            return _xy;
        }

        public Mesh GetXZ()
        {
            if (_xz == null)
            {
                _xz = new Mesh { name = "Quad" };
                // Rotating the XY quad 90 degrees about X lays it in the XZ plane.
                var combine = new CombineInstance { mesh = GetXY(), transform = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(90, 0, 0), Vector3.one) };
                _xz.CombineMeshes(new CombineInstance[] { combine });
            }

            return _xz;
        }
    }
}
