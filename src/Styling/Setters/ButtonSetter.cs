/*
 * Applies selectable styling and click and hover sounds to a Unity Button.
 */
using UnityEngine.UI;

namespace QuateRel.Styling.Setters
{
  [UnityEngine.RequireComponent(typeof (Button))]
  public class ButtonSetter : SelectableSetter<Button>
  {
  }
}
