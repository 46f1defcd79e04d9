using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.VoxelRaycasting.Strategies
{
    /// <summary>
    /// Like BuildingStrategy, but with a fat cursor: at each cell the ray passes, the cells within
    /// HalfCursorSize on the ground plane are searched too, nearest the ray cell first. Mesh
    /// colliders are not tested, so thin buildings are easy to pick.
    /// </summary>
    public class BuildingCursorStrategy<T> : IVoxelRaycastStrategy<T>
        where T : Building
    {
        public static BuildingCursorStrategy<T> Instance { get; } = new BuildingCursorStrategy<T>();

        public float HalfCursorSize { get; set; }

        public Ray Ray { get; set; }

        public VoxelRaycastResult<T> GetResult(Xyz xyz, Xyz face)
        {
            var half = Mathf.FloorToInt(HalfCursorSize);
            for (var ring = 0; ring <= half; ring++)
            {
                for (var x = -ring; x <= ring; x++)
                {
                    for (var z = -ring; z <= ring; z++)
                    {
                        // Only the cells on this ring; inner rings were searched already.
                        if (Mathf.Max(Mathf.Abs(x), Mathf.Abs(z)) != ring)
                        {
                            continue;
                        }

                        var building = StrategyHelper.FindBuilding<T>(new Xyz(xyz.X + x, xyz.Y, xyz.Z + z), Ray, true);
                        if (building != null)
                        {
                            return new VoxelRaycastResult<T>(building);
                        }
                    }
                }
            }

            return StrategyHelper.IsGround(xyz) ? new VoxelRaycastResult<T>(null) : VoxelRaycastResult<T>.Miss;
        }
    }
}
