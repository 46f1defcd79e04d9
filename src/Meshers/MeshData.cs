using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Meshers
{
    /// <summary>
    /// Growable mesh buffers that meshers fill one quad at a time and then copy into a Mesh.
    /// Buffers that a mesher leaves empty are left out of the mesh. One instance is reused: Apply,
    /// then Clear before the next fill.
    /// </summary>
    public class MeshData
    {
        public List<Vector3> Vertices { get; } = new List<Vector3>();

        public List<Vector3> Normals { get; } = new List<Vector3>();

        public List<Color> Colors { get; } = new List<Color>();

        public List<Vector2> UV { get; } = new List<Vector2>();

        public List<Vector2> UV2 { get; } = new List<Vector2>();

        public List<Vector2> UV3 { get; } = new List<Vector2>();

        public List<Vector2> UV4 { get; } = new List<Vector2>();

        public List<int> Triangles { get; } = new List<int>();

        /// <summary>
        /// Replaces the mesh's whole contents with these buffers; UV2 to UV4 go to UV channels 1
        /// to 3.
        /// </summary>
        public void Apply(Mesh mesh)
        {
            mesh.Clear();
            mesh.SetVertices(Vertices);
            if (Normals.Count > 0)
            {
                mesh.SetNormals(Normals);
            }

            if (Colors.Count > 0)
            {
                mesh.SetColors(Colors);
            }

            SetUVs(mesh, 0, UV);
            SetUVs(mesh, 1, UV2);
            SetUVs(mesh, 2, UV3);
            SetUVs(mesh, 3, UV4);
            mesh.SetTriangles(Triangles, 0);
            mesh.RecalculateBounds();
        }

        public void Clear()
        {
            Vertices.Clear();
            Normals.Clear();
            Colors.Clear();
            UV.Clear();
            UV2.Clear();
            UV3.Clear();
            UV4.Clear();
            Triangles.Clear();
        }

        private static void SetUVs(Mesh mesh, int channel, List<Vector2> uvs)
        {
            if (uvs.Count > 0)
            {
                mesh.SetUVs(channel, uvs);
            }
        }
    }
}
