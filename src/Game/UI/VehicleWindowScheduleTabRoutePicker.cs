/*
 * Shows the vehicle's route name as a dropdown button; picking a route calls VehicleRoute.Set for
 * the vehicle. Initialize finds the child objects and must come first. Invalidate then sets the
 * enabled state and colors. Each frame, Update refreshes the name when it changes and shows the
 * fade only while the name text overflows.
 */
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class VehicleWindowScheduleTabRoutePicker : UnityEngine.MonoBehaviour
  {
    private UnityEngine.UI.Button _button;
    private UnityEngine.UI.Text _caretText;
    private UnityEngine.UI.Graphic _fade;
    private UnityEngine.UI.Text _nameText;
    private string _routeName;
    private VehicleWindowScheduleTab _scheduleTab;
    private QuateRel.UI.TooltipTarget _tooltipTarget;
    private QuateRel.Tracks.Vehicle _vehicle;

    public void Initialize(VehicleWindowScheduleTab scheduleTab)
    {
      this._vehicle = scheduleTab.Vehicle;
      this._scheduleTab = scheduleTab;
      this._nameText = this.transform.Find<UnityEngine.UI.Text>("NameWrapper/Name");
      this._fade = this.transform.Find<UnityEngine.UI.Graphic>("NameWrapper/Fade");
      this._caretText = this.transform.Find<UnityEngine.UI.Text>("Caret");
      this._button = this.GetComponent<UnityEngine.UI.Button>();
      VehicleRoutePicker.For(this, QuateRel.UI.PickerBehavior.DropdownToRight, this._vehicle.Type, new System.Action<QuateRel.Tracks.Tasks.VehicleRoute>(this.SetRoute));
      this._tooltipTarget = QuateRel.UI.Tooltip.For(this, () => (string) (this._scheduleTab.EditMode ? S.ContextMenuRenameRoute : S.PickRoute));
      this.Invalidate();
    }

    public void Invalidate()
    {
      // The picker button and its tooltip are enabled only outside edit mode.
      bool flag = !this._scheduleTab.EditMode;

      this._button.enabled = flag;
      this._tooltipTarget.enabled = flag;
      // The fade takes the route color, or the content background color without a route. With no
      // route, the name and caret also drop from white to half-transparent black.
      this._fade.color = this._vehicle.Route?.Color ?? QuateRel.UI.UIColors.Solid.ContentBackground;
      if (this._vehicle.Route != null)
      {
        this._nameText.color = UnityEngine.Color.white;
        this._caretText.color = UnityEngine.Color.white;
      }
      else
      {
        this._nameText.color = UnityEngine.Color.black.WithAlpha(0.5F);
        this._caretText.color = UnityEngine.Color.black.WithAlpha(0.5F);
      }
      this.InvalidateRouteName();
    }

    private void InvalidateRouteName()
    {
      QuateRel.Tracks.Tasks.VehicleRoute route = this._vehicle.Route;

      // A vehicle without a route shows the S.IndividualRoute text. _routeName keeps the raw route
      // name, which is null with no route, so Update can detect a rename.
      this._nameText.text = (route?.Name ?? (string) S.IndividualRoute).ToUpper();
      this._routeName = this._vehicle.Route?.Name;
    }

    private void SetRoute(QuateRel.Tracks.Tasks.VehicleRoute route)
    {
      QuateRel.Tracks.Tasks.VehicleRoute.Set(this._vehicle, route);
    }

    private void Update()
    {
      // Comparing against the cached name every frame lets a rename made elsewhere refresh the
      // label without a call to Invalidate.
      if (this._vehicle.Route?.Name != this._routeName)
        this.InvalidateRouteName();
      bool active = this._nameText.IsOverflowing();

      this._fade.SetActive(active);
    }
  }
}
