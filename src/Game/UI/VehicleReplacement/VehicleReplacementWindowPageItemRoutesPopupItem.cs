/*
 * A single row of the routes popup; it passes its route to the badge view found on the NameWrapper
 * child.
 */
using UnityEngine;
using QuateRel.Tracks.Tasks;

namespace QuateRel.Game.UI.VehicleReplacement
{
    public class VehicleReplacementWindowPageItemRoutesPopupItem : MonoBehaviour
    {
        public void Initialize(VehicleRoute route)
        {
            transform.Find<VehicleRouteBadgeView>("NameWrapper").Initialize(route);
        }
    }
}
