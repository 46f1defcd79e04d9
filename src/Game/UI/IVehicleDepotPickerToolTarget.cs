/*
 * An event system handler that exposes a VehicleDepot.
 */
using UnityEngine.EventSystems;
using QuateRel.Tracks;

namespace QuateRel.Game.UI
{
    public interface IVehicleDepotPickerToolTarget : IEventSystemHandler
    {
        VehicleDepot Depot { get; }
    }
}
