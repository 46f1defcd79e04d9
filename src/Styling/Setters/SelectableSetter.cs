/*
 * Non-generic form for any Selectable, because Unity components can't be generic.
 */
using UnityEngine.UI;

namespace QuateRel.Styling.Setters
{
  [UnityEngine.RequireComponent(typeof (Selectable))]
  public class SelectableSetter : SelectableSetter<Selectable>
  {
  }
}
