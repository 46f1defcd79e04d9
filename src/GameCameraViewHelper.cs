/*
 * Static helpers that point the game camera at a transform, a vehicle, a destination location, a
 * building or a world position. Every public entry ends in TryFollow or a Vector3 TryGoTo. Those
 * fetch the camera view through TryGetGameCameraView and silently do nothing when no
 * GameCameraView can be obtained. The building and location overloads throw on null input and
 * flash an indicator after the move is requested.
 */
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Tracks;

namespace QuateRel
{
    public static class GameCameraViewHelper
    {
        /// <summary>
        /// Try camera transform.
        /// </summary>
        public static void TryFollow(Transform transform, float distance = DefaultDistance)
        {
            // The view is set to track the transform, and then the distance is set with true as
            // the second argument.
            var cameraView = TryGetGameCameraView();
            if (cameraView == null) return;
            cameraView.TargetTransform = transform;
            cameraView.SetDistance(distance, true);
        }

        /// <summary>
        /// Try camera follow vehicle.
        /// </summary>
        public static void TryFollowVehicle(Vehicle vehicle, float distance = DefaultDistance)
        {
            // A vehicle in a depot is not followed. The camera goes to the depot at
            // DefaultDistance, ignoring the distance argument, and the depot's building window is
            // opened.
            if (vehicle.IsInDepot)
            {
                TryGoTo(vehicle.Depot, DefaultDistance);
                LazyManager<BuildingUIManager>.Current.ShowWindow(vehicle.Depot, true);
                return;
            }

            // Follows the first unit, so this relies on the vehicle having at least one unit.
            TryFollow(vehicle.Units[0].transform, distance);
        }

        /// <summary>
        /// Try camera goto.
        /// </summary>
        public static void TryGoTo([NotNull] VehicleDestinationLocation location, float distance = DefaultDistance)
        {
            // Null input throws here, unlike a missing camera view, which is ignored.
            if (location == null)
                throw new System.ArgumentNullException(nameof(location));

            TryGoTo(location.Origin, distance);
            // The flash runs even when no camera view was found, because the inner TryGoTo just
            // returns in that case.
            location.Indicator.Flash();
        }

        /// <summary>
        /// Try camera goto.
        /// </summary>
        public static void TryGoTo(QuateRel.Buildings.Building target, float distance = DefaultDistance)
        {
            if (target == null)
                throw new System.ArgumentNullException(nameof(target));

            // The flash happens only for buildings that implement IPrimaryIndicatorProvider and
            // have a non-null PrimaryIndicator.
            TryGoTo(target.Center, distance);
            (target as IPrimaryIndicatorProvider)?.PrimaryIndicator?.Flash();
        }

        /// <summary>
        /// Try camera goto.
        /// </summary>
        public static void TryGoTo(Vector3 target, float distance = DefaultDistance)
        {
            var cameraView = TryGetGameCameraView();
            if (cameraView == null) return;
            cameraView.GoTo(target, distance);
        }

        /// <summary>
        /// Same as TryGoTo(Vector3) except that false is passed as GoTo's third argument.
        /// </summary>
        public static void TryGoToImmediate(Vector3 target, float distance = DefaultDistance)
        {
            var cameraView = TryGetGameCameraView();
            if (cameraView == null) return;
            cameraView.GoTo(target, distance, false);
        }

        /// <summary>
        /// Obtains the singleton instance if camera view is GameCameraView.
        /// </summary>
        private static GameCameraView TryGetGameCameraView()
        {
            // If another view is active, the default view is restored first; the result is still
            // cast with as because the restore may not yield a GameCameraView.
            if (!(CameraController.Current.View is GameCameraView))
                CameraController.Current.TryRestoreDefaultView();

            return CameraController.Current.View as GameCameraView;
        }

        /// <summary>
        /// Default distance.
        /// </summary>
        private const float DefaultDistance = 70f;
    }
}
