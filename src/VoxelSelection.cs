using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Plain voxel highlight: each selected cell gets one full quad of the selection texture
    /// laid on top of it.
    /// </summary>
    public class VoxelSelection : VoxelSelectionBase
    {
        public VoxelSelection() : base(R.Materials.VoxelSelection)
        {
        }

        /// <summary>
        /// Covers the top of the box from position with the given size: one quad per column, at
        /// the height position.Y + size.Y (so a size with Y = 0 marks the floor of a footprint).
        /// </summary>
        public void SelectArea(Xyz position, Xyz size, Color color)
        {
            var top = position.Y + size.Y - 1;
            for (var x = 0; x < Mathf.Max(size.X, 1); x++)
            {
                for (var z = 0; z < Mathf.Max(size.Z, 1); z++)
                {
                    SelectTop(new Xyz(position.X + x, top, position.Z + z), color);
                }
            }
        }

        /// <summary>
        /// Marks the surface cells within radius of center, with the colour's alpha scaled by
        /// opacity and the quads raised by heightOffset cells.
        /// </summary>
        public void SelectCircleSurface(Vector3 center, int radius, Color color, float opacity, int heightOffset)
        {
            var circleArea = new CircleArea(center, radius);
            color.a *= opacity;
            for (var x = circleArea.MinX; x <= circleArea.MaxX; x++)
            {
                for (var z = circleArea.MinZ; z <= circleArea.MaxZ; z++)
                {
                    var xz = new Xz(x, z);
                    if (circleArea.Contains(xz))
                    {
                        SelectSurfaceVoxel(xz, color, heightOffset);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the surface cell of a column, raised by heightOffset cells.
        /// </summary>
        public void SelectSurfaceVoxel(Xz xz, Color color, int heightOffset)
        {
            var height = Manager<WorldManager>.Current.GetHeight(xz);
            SelectTop(new Xyz(xz.X, height + heightOffset, xz.Z), color);
        }

        private void SelectTop(Xyz xyz, Color color)
        {
            // Raised 1.01 above the cell base so the quad lies just over the top face.
            MeshQuad(xyz + new Vector3(0f, 1.01f, 1f), new Vector3(1f, 0f, 0f), new Vector3(0f, 0f, -1f), Vector3.up, Vector2.zero, Vector2.one, color);
        }
    }
}
