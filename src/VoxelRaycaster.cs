/*
 * Finds what lies under a screen point in a voxel world by walking a ray through unit cells. Each
 * public method configures a shared strategy instance and calls the screen-point Raycast. That
 * method starts the ray at the camera, or lower down when the camera is above the world's top, and
 * passes it to the grid walk with a range of 300 units. The grid walk queries the strategy for
 * each cell in the order the ray enters it and returns the first successful result, or a default
 * result if none succeeds. Strategy settings persist between calls until they are overwritten.
 */
using System;

using UnityEngine;

using QuateRel.Buildings;
using QuateRel.VoxelRaycasting;
using QuateRel.VoxelRaycasting.Strategies;

namespace QuateRel
{
    public static class VoxelRaycaster
    {
        public static T GetBuilding<T>(Vector3 screenPoint, bool ignoreMeshColliders = false)
            where T : Building
        {
            var strategy = BuildingStrategy<T>.Instance;
            strategy.IgnoreMeshColliders = ignoreMeshColliders;
            // The strategy gets its own ray from Camera.main, while the grid walk builds its ray
            // from CameraController.Current.Camera.
            strategy.Ray = Camera.main.ScreenPointToRay(screenPoint);
            return Raycast(screenPoint, strategy).Result;
        }

        public static T GetBuilding<T>(Vector3 screenPoint, float halfCursorSize)
            where T : Building
        {
            var strategy = BuildingCursorStrategy<T>.Instance;
            strategy.HalfCursorSize = halfCursorSize;
            strategy.Ray = Camera.main.ScreenPointToRay(screenPoint);
            return Raycast(screenPoint, strategy).Result;
        }

        public static BuildingVoxel<T> GetBuildingOrVoxelPosition<T>(Vector3 screenPoint, bool ignoreMeshColliders = false)
            where T : Building
        {
            var strategy = BuildingOrVoxelPositionStrategy<T>.Instance; 
            strategy.IgnoreMeshColliders = ignoreMeshColliders;
            strategy.Ray = Camera.main.ScreenPointToRay(screenPoint);
            return Raycast(screenPoint, strategy).Result;
        }

        public static XyzNormal GetFace(Vector3 screenPoint)
        {
            return Raycast(screenPoint, FaceStrategy.Instance).Result;
        }

        public static Xyz GetPositionOnHeight(int height)
        {
            HeightStrategy.Instance.Height = height;
            // Uses the current mouse position, not a passed screen point; Height stays set on the
            // shared strategy after this call.
            return Raycast(Input.mousePosition, HeightStrategy.Instance).Result;
        }

        public static Xyz GetVoxelPosition()
        {
            return GetVoxelPosition(Input.mousePosition);
        }

        public static Xyz GetVoxelPosition(Vector3 screenPoint)
        {
            return Raycast(screenPoint, VoxelPositionStrategy.Instance).Result;
        }

        /// <summary>
        /// Returns null when no cell succeeds, where GetVoxelPosition returns whatever Result holds
        /// in the failed result.
        /// </summary>
        public static Xyz? TryGetVoxelPosition(Vector3 screenPoint)
        {
            var raycastResult = Raycast(screenPoint, VoxelPositionStrategy.Instance);
            if (!raycastResult.IsSuccess)
                return null;
            return raycastResult.Result;
        }

        private static VoxelRaycastResult<T> Raycast<T>(Vector3 origin, Vector3 direction, float radius,
            IVoxelRaycastStrategy<T> strategy)
        {
            // Returns the ray parameter t at which the ray first crosses a cell boundary along one
            // axis. A negative direction is mirrored so only the positive case needs solving. For
            // example, origin 2.3 with direction 0.5 gives a fraction of 0.3 and t = (1 - 0.3) /
            // 0.5 = 1.4. Origin 2.3 with direction -0.5 becomes -2.3 and 0.5, giving a fraction of
            // 0.7 and t = 0.6, which is where the ray reaches 2.0.
            float GetTMax(float origin, float direction)
            {
                if (direction < 0)
                    return GetTMax(-origin, -direction);
                // C# % keeps the sign of the dividend, so adding 1 and applying % 1 again maps
                // -0.3 to 0.7 and keeps the fraction in [0, 1).
                origin = (origin % 1 + 1) % 1;
                if (direction == 0)
                    return float.MaxValue;
                return (1 - origin) / direction;
            }
            // Step and direction always share a sign here, so the t needed to cross one whole cell
            // comes out positive.
            float GetTDelta(float step, float direction)
            {
                if (direction == 0)
                    return float.MaxValue;
                return step / direction;
            }
            int GetStep(float direction)
            {
                if (direction > 0)
                    return 1;
                if (direction < 0)
                    return -1;
                return 0;
            }
            
            // A zero direction would make every boundary unreachable and the walk could never
            // advance.
            if (direction == Vector3.zero)
                throw new ArgumentException("Direction can't be zero.");
            
            var position = new Xyz(Mathf.FloorToInt(origin.x), Mathf.FloorToInt(origin.y), Mathf.FloorToInt(origin.z));
            Xyz normal;
            var step = new Xyz(GetStep(direction.x), GetStep(direction.y), GetStep(direction.z));
            var tMax = new Vector3(
                GetTMax(origin.x, direction.x),
                GetTMax(origin.y, direction.y),
                GetTMax(origin.z, direction.z));
            var tDelta = new Vector3(
                GetTDelta(step.X, direction.x),
                GetTDelta(step.Y, direction.y),
                GetTDelta(step.Z, direction.z));
            // The walk measures t in multiples of the direction vector, so dividing by its length
            // turns a world distance into t units; for a unit-length direction, the radius is
            // unchanged.
            radius /= direction.magnitude;
            // Allows ten passes per unit of t range; for example, a radius of 300 allows 3000
            // passes before the warning.
            var infiniteLoopProtection = radius * 10;
            normal = default;
            // The walk continues until the ray leaves the height range on the side it is heading
            // toward; a ray with no vertical step keeps going while Y is at least MinHeight.
            while (step.Y > 0 ? position.Y <= WorldManager.MaxHeight : position.Y >= WorldManager.MinHeight)
            {
                if ((infiniteLoopProtection -= 1) < 0)
                {
                    Debug.LogWarning($"Infinite loop detected {origin} {direction} {radius} {strategy.GetType()} {tMax} {tDelta}");
                    break;
                }
                // Cells above or below the height range are crossed without asking the strategy,
                // so a ray that starts above MaxHeight descends until it enters the range.
                if (position.Y >= WorldManager.MinHeight && position.Y <= WorldManager.MaxHeight)
                {
                    // normal is zero for the starting cell; for later cells it points back out of
                    // the face the ray entered through.
                    var result = strategy.GetResult(position, normal);
                    if (result.IsSuccess)
                        return result;
                }

                int axis;
                // Chooses the axis with the nearest boundary, and on ties the later axis wins; for
                // example, tMax (1.4, 0.6, 2.0) picks y.
                if (tMax.x < tMax.y)
                    axis = tMax.x < tMax.z ? 0 : 2;
                else
                    axis = tMax.y < tMax.z ? 1 : 2;
                // The walk stops before stepping into a cell whose entry point lies beyond the
                // range.
                if (tMax[axis] > radius)
                    break;
                tMax[axis] += tDelta[axis];
                position[axis] += step[axis];
                normal = default;
                // For example, stepping +1 along x gives the normal (-1, 0, 0).
                normal[axis] = -step[axis];
            }
            return default;
        }

        private static VoxelRaycastResult<T> Raycast<T>(Vector3 screenPoint, IVoxelRaycastStrategy<T> strategy)
        {
            var camera = CameraController.Current.Camera;
            var ray = camera.ScreenPointToRay(screenPoint);

            var origin = camera.transform.position;
            // Sets the highest starting height to just under one unit above UpperBound.Z.
            var maxY = (Constants.UpperBound.Z + 1.0f) - Constants.Epsilon;
            if (origin.y > maxY)
            {
                // The plane sits at the height of a point twice the near-clip distance ahead of
                // the camera, capped at maxY; moving the start to where the ray crosses it keeps
                // the walk from starting far above the world.
                var plane = new Plane(Vector3.up, new Vector3(0, Mathf.Min((camera.transform.position + camera.transform.forward * camera.nearClipPlane * 2).y, maxY), 0));
                // A ray parallel to the plane, or pointing away from it, never meets it, so the
                // call reports a miss.
                if (!plane.Raycast(ray, out var distanceToPlane))
                    return default;
                origin = ray.GetPoint(distanceToPlane);
            }
            // ray.direction has unit length, so 300 is a distance in world units.
            return Raycast(origin, ray.direction, 300, strategy);
        }
    }
}
