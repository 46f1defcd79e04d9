/*
 * Sets whether a vehicle is enabled. The horn sounds only when a horn mode is given and the call
 * switches the vehicle from disabled to enabled. Local passes true to Horn.
 */
using UnityEngine;

namespace QuateRel.Tracks
{
    public static class VehicleExtensions
    {
        public static void SetIsEnabled(this Vehicle vehicle, bool value, HornMode hornMode)
        {
            var orphan = vehicle.IsEnabled;
            vehicle.IsEnabled = value;

            if (hornMode != HornMode.None && !orphan && vehicle.IsEnabled)
            {
                vehicle.Horn(hornMode == HornMode.Local);
            }
        }
    }
}
