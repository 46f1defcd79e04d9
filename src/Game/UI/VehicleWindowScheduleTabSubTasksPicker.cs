/*
 * A popup of sub-task choices with a clear overlay behind it. Each item added through AddItem is
 * instantiated into ContentContainer in call order, and on click it runs its callback and then
 * closes the popup.
 */
namespace QuateRel.Game.UI
{
  public class VehicleWindowScheduleTabSubTasksPicker : QuateRel.UI.ScrollablePopup
  {
    public void AddItem(QuateRel.UI.FontIcon icon, DisplayString name, DisplayString description, System.Action callback)
    {
      this.InstantiateItem().Initialize(icon, name, description, (System.Action) (() => this.WrapCallback(callback)));
    }

    protected override void Prepare()
    {
      base.Prepare();
      this.Background = QuateRel.UI.UIColors.Solid.HeroBackground;
      QuateRel.UI.Windows.Overlay.ShowFor(this, UnityEngine.Color.clear, true);
    }

    private VehicleWindowScheduleTabSubTasksPickerItem InstantiateItem()
    {
      return UnityEngine.Object.Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.VehicleWindowScheduleTabSubTasksPickerItem, this.ContentContainer);
    }

    private void WrapCallback(System.Action callback)
    {
      callback();
      this.Close();
    }
  }
}
