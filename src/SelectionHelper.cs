/*
 * Builds mesh quads that highlight selected grid cells, picking each quad's texture tile from
 * which neighbouring cells are also selected. Each cell's four edge neighbours in the selection
 * set form a 4-bit mask. When all four are present, the four diagonal neighbours form a second
 * mask offset by 16. The mask indexes Corners, whose tile number selects a cell of an 8-by-4
 * atlas. The final quad is appended to the shared MeshData lists.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Meshers;

namespace QuateRel
{
    public static class SelectionHelper
    {
        public static void Select(MeshData meshData, HashSet<Xz> hashSet, Xz xz, Color color)
        {
            // The cell's Y comes from the world height at this column, so callers with only XZ
            // coordinates get a quad placed on the surface.
            Select(meshData, hashSet, new Xyz(xz.X, Manager<WorldManager>.Current.GetHeight(xz, true), xz.Z), color);
        }

        public static void Select(MeshData meshData, HashSet<Xz> hashSet, Xyz xyz, Color color)
        {
            // Nearly transparent colours (alpha below 0.1) add no geometry at all.
            if (color.a < 0.1f)
            {
                return;
            }
            Xz xz = xyz;
            float uvSize = 0.125f;
            float v = 0.25f;
            // Neighbours are looked up in the XZ plane only, so selected cells at different
            // heights still count as adjacent.
            int left = hashSet.Contains(new Xz(xz.X - 1, xz.Z)) ? 1 : 0;
            int right = hashSet.Contains(new Xz(xz.X + 1, xz.Z)) ? 1 : 0;
            int front = hashSet.Contains(new Xz(xz.X, xz.Z + 1)) ? 1 : 0;
            int back = hashSet.Contains(new Xz(xz.X, xz.Z - 1)) ? 1 : 0;
            int mask = left | (right << 1) | (front << 2) | (back << 3);
            // With every edge neighbour selected, the edge mask carries no information, so the
            // diagonals pick the tile instead, using entries 16 to 31.
            if (mask == 15)
            {
                int backLeft = hashSet.Contains(new Xz(xz.X - 1, xz.Z - 1)) ? 1 : 0;
                int frontRight = hashSet.Contains(new Xz(xz.X + 1, xz.Z + 1)) ? 1 : 0;
                int frontLeft = hashSet.Contains(new Xz(xz.X - 1, xz.Z + 1)) ? 1 : 0;
                int backRight = hashSet.Contains(new Xz(xz.X + 1, xz.Z - 1)) ? 1 : 0;
                mask = (backLeft | (frontRight << 1) | (frontLeft << 2) | (backRight << 3));
                mask += 16;
            }
            // For tile 27, the column is 27 % 8 = 3 and the row is 27 / 8 = 3, so the UVs run from
            // (0.375, 0.75) to (0.5, 1.0).
            int tile = Corners[mask];
            int column = tile % 8;
            int row = tile / 8;
            Vector2 uvMin = new Vector2(column * uvSize, row * v);
            Vector2 uvMax = uvMin + new Vector2(uvSize, v);
            Select(meshData, xyz, color, uvMin, uvMax);
        }

        public static void MeshQuad(MeshData meshData, Vector3 position, Vector3 right, Vector3 bottom, Vector3 normal, Vector2 uvMin, Vector2 uvMax, Color color)
        {
            // Triangle indices are offset by the current vertex count, so quads can keep being
            // appended to the same MeshData.
            int count = meshData.Vertices.Count;
            meshData.Vertices.Add(position);
            meshData.Vertices.Add(position + right);
            meshData.Vertices.Add(position + right + bottom);
            meshData.Vertices.Add(position + bottom);
            meshData.Normals.Add(normal);
            meshData.Normals.Add(normal);
            meshData.Normals.Add(normal);
            meshData.Normals.Add(normal);
            meshData.UV.Add(new Vector2(uvMin.x, uvMin.y));
            meshData.UV.Add(new Vector2(uvMax.x, uvMin.y));
            meshData.UV.Add(new Vector2(uvMax.x, uvMax.y));
            meshData.UV.Add(new Vector2(uvMin.x, uvMax.y));
            meshData.Colors.Add(color);
            meshData.Colors.Add(color);
            meshData.Colors.Add(color);
            meshData.Colors.Add(color);
            // The two triangles are (0,1,2) and (0,2,3), so both have the same winding as the
            // vertex order above.
            meshData.Triangles.Add(count);
            meshData.Triangles.Add(count + 1);
            meshData.Triangles.Add(count + 2);
            meshData.Triangles.Add(count);
            meshData.Triangles.Add(count + 2);
            meshData.Triangles.Add(count + 3);
        }

        private static void Select(MeshData meshData, Xyz xyz, Color color, Vector2 uvMin, Vector2 uvMax)
        {
            // The quad starts at (x, y + 1.01, z + 1) and spans +X and -Z, covering the cell's
            // unit square and facing up.
            MeshQuad(meshData, (Vector3)xyz + new Vector3(0f, 1.01f, 1f), new Vector3(1f, 0f, 0f), new Vector3(0f, 0f, -1f), Vector3.up, uvMin, uvMax, color);
        }

        public static int[] Corners = new int[]
        {
            24,
            27,
            25,
            26,
            22,
            21,
            19,
            1,
            6,
            5,
            3,
            4,
            14,
            8,
            10,
            12,
            12,
            12,
            12,
            12,
            12,
            12,
            12,
            0,
            12,
            12,
            12,
            18,
            12,
            16,
            2,
            12
        };
    }
}
