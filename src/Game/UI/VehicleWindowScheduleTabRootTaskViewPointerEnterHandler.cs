/*
 * Relays Unity pointer enter and exit events on this object as plain PointerEnter and PointerExit
 * events, which the root task view subscribes to in its Initialize.
 */
using UnityEngine.EventSystems;

namespace QuateRel.Game.UI
{
  public class VehicleWindowScheduleTabRootTaskViewPointerEnterHandler : UnityEngine.MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
  {
    public event System.Action PointerEnter;
    public event System.Action PointerExit;
    public void OnPointerEnter(PointerEventData eventData)
    {
      PointerEnter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
      PointerExit();
    }
  }
}
