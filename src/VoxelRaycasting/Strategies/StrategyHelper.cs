using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.VoxelRaycasting.Strategies
{
    /// <summary>
    /// Cell tests shared by the raycast strategies.
    /// </summary>
    internal static class StrategyHelper
    {
        /// <summary>
        /// The first building of type T standing in the cell. A building with a mesh collider is
        /// taken only if the ray meets the collider, unless ignoreMeshColliders is set.
        /// </summary>
        public static T FindBuilding<T>(Xyz xyz, Ray ray, bool ignoreMeshColliders)
            where T : Building
        {
            using (var buildings = Manager<WorldManager>.Current.TakeBuildings<T>(xyz))
            {
                foreach (var building in buildings)
                {
                    if (ignoreMeshColliders)
                    {
                        return building;
                    }

                    var meshCollider = building.GetComponent<MeshCollider>();
                    if (meshCollider == null || meshCollider.Raycast(ray, out _, 1000f))
                    {
                        return building;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// True for cells at or below the column's surface.
        /// </summary>
        public static bool IsGround(Xyz xyz)
        {
            return xyz.Y <= Manager<WorldManager>.Current.GetHeight((Xz)xyz);
        }
    }
}
