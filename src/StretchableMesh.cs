/*
 * Every frame, including in edit mode, this makes a fresh copy of the assigned Mesh and raises
 * some of its vertices by Size along Y. It then puts the copy on the MeshFilter and destroys the
 * copy made on the previous frame.
 */
using UnityEngine;

namespace QuateRel
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshFilter))]
    public class StretchableMesh : MonoBehaviour
    {
        public Mesh Mesh;
        public float Size;

        private Mesh _copy;

        public void Update()
        {
            var mesh = Instantiate(Mesh);
            var newVertices = new Vector3[mesh.vertices.Length];
            for (var j = 0; j < mesh.vertices.Length; j++)
            {
                newVertices[j] = mesh.vertices[j];
                // Only vertices whose uv2.x is at least 0.5 can move. With Size 2, such a vertex
                // at (0,1,0) ends up at (0,3,0).
                if (mesh.uv2[j].x >= 0.5f)
                {
                    var add = true;
                    // This scan runs over every vertex for each candidate. If any other vertex has
                    // the same position but a different uv2, the candidate is vetoed, so positions
                    // shared by vertices with differing uv2 stay where they are.
                    for (var i = 0; i < mesh.vertices.Length; i++)
                    {
                        if (mesh.vertices[j] == mesh.vertices[i] && mesh.uv2[j] != mesh.uv2[i])
                        {
                            add = false;
                        }
                    }

                    if (add)
                    {
                        newVertices[j] += new Vector3(0, Size, 0);
                    }
                }
            }

            mesh.vertices = newVertices;
            GetComponent<MeshFilter>().sharedMesh = mesh;
            if (_copy != null)
            {
                // Outside play mode the deferred Destroy cannot be used, so DestroyImmediate frees
                // the copy instead.
                if (Application.isPlaying) Destroy(_copy);
                else DestroyImmediate(_copy);
            }
            _copy = mesh;
        }
    }
}
