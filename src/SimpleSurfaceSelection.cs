/*
 * Adds one unit quad per selected tile to a selection mesh, placed just above the terrain height
 * at that tile. Tiles whose colour is almost fully transparent (alpha below 0.1) add nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Meshers;

namespace QuateRel
{
    public class SimpleSurfaceSelection : SurfaceSelectionBase
    {
        public SimpleSurfaceSelection(Material material)
            : base(material)
        {
        }

        protected override void Select(MeshData meshData, HashSet<Xz> positionHashSet, Xz xz, Color color)
        {
            if (color.a < 0.1f)
            {
                return;
            }

            var position = new Xyz(xz.X, Manager<WorldManager>.Current.GetHeight(xz, true), xz.Z);
            // The corner sits at the tile's z+1 edge, one unit plus a small lift above the height.
            // The axes then span +x and -z, which covers the whole tile.
            SelectionHelper.MeshQuad(meshData, position + new Vector3(0, 1.005f, 1), new Vector3(1, 0, 0), new Vector3(0, 0, -1), Vector3.up,
                Vector2.zero, Vector2.one, color);
        }
    }
}
