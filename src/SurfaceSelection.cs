/*
 * A concrete surface selection that builds each selected position's geometry through
 * SelectionHelper.
 */
using UnityEngine;
using QuateRel.Meshers;

namespace QuateRel
{
    public class SurfaceSelection : SurfaceSelectionBase
    {
        /// <summary>
        /// A null material falls back to R.Materials.BorderedSelection.
        /// </summary>
        public SurfaceSelection(Material material = null) : base(
            material == null ? R.Materials.BorderedSelection : material)
        {
        }

        protected override void Select(MeshData meshData, System.Collections.Generic.HashSet<Xz> positionHashSet, Xz xz, Color color)
        {
            SelectionHelper.Select(meshData, positionHashSet, xz, color);
        }
    }
}
