/*
 * Fills one picker row with an icon, an upper-cased name and a description, and runs the given
 * callback on each click of the row's Button.
 */
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class VehicleWindowScheduleTabSubTasksPickerItem : UnityEngine.MonoBehaviour
  {
    public void Initialize(QuateRel.UI.FontIcon icon, DisplayString name, DisplayString description, System.Action callback)
    {
      this.transform.Find<Text>("Icon").SetFontIcon(icon);
      this.transform.Find<Text>("Wrapper/Name").text = ((string) name).ToUpper();
      this.transform.Find<Text>("Wrapper/Description").text = (string) description;
      this.GetComponent<Button>().onClick.AddListener(() => callback());
    }
  }
}
