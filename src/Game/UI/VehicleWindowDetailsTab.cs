/*
 * Initializes the three child sections of a vehicle window's details tab, found by the names
 * Header, ServiceInterval and Body, and passes each the same window.
 */
using UnityEngine;

namespace QuateRel.Game.UI
{
    public class VehicleWindowDetailsTab : MonoBehaviour
    {
        public void Initialize(VehicleWindow window)
        {
            transform.Find<VehicleWindowDetailsTabHeader>("Header").Initialize(window);
            transform.Find<VehicleWindowDetailsTabServiceInterval>("ServiceInterval").Initialize(window);
            transform.Find<VehicleWindowDetailsTabBody>("Body").Initialize(window);
        }
    }
}
