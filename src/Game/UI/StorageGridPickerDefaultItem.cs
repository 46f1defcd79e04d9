/*
 * Draws the auto entry of a storage grid picker: it toggles the Selected marker, sets the text to
 * the auto label and adds a hint tooltip.
 */
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class StorageGridPickerDefaultItem : GridPickerExDefaultValueItem
    {
        public override void Initialize(bool selected)
        {
            this.transform.Find<UnityEngine.CanvasRenderer>("IconContainer").transform.Find("Selected").SetActive(selected);
            this.transform.Find<UnityEngine.UI.Text>("Text").text = (string)S.StorageAuto;
            QuateRel.UI.Tooltip.For(this, (string)S.SelectedCargoAutoHint);
        }
    }
}
