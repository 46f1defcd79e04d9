/*
 * An event system handler that exposes a Vehicle.
 */
using UnityEngine.EventSystems;
using QuateRel.Tracks;

namespace QuateRel.Game.UI
{
    public interface IVehiclePickerToolTarget : IEventSystemHandler
    {
        Vehicle Vehicle { get; }
    }
}
