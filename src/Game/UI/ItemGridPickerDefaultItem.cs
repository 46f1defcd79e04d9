/*
 * The grid picker's default-value entry, always labelled with the reset-filter text, whatever the
 * selected flag says.
 */
using UnityEngine.UI;
using QuateRel;

namespace QuateRel.Game.UI
{
  public class ItemGridPickerDefaultItem : GridPickerExDefaultValueItem
  {
    public override void Initialize(bool selected) => this.transform.Find<Text>("Text").text = (string) S.ResetFilter;
  }
}
