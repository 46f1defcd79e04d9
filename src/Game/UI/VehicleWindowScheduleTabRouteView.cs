/*
 * Draws the route header of a vehicle's schedule tab and switches its buttons between view and
 * edit mode. Initialize finds the child objects, wires Done to leave edit mode and Edit to enter
 * it, hooks up the rename, unlink, save and traverse-order buttons, then calls Invalidate.
 * Invalidate caches the current route and calls GoToState, which styles the header for a linked or
 * individual route and refreshes the route picker. Each frame, Update calls Invalidate again when
 * the vehicle's route object changes, and refreshes the traverse-order button.
 */
using System;
using System.Collections.Generic;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
  public class VehicleWindowScheduleTabRouteView : UnityEngine.MonoBehaviour
  {
    private UnityEngine.UI.Button _doneButton;
    private VehicleWindowScheduleTabEditButton _editButton;
    private UnityEngine.UI.Graphic _fill;
    private UnityEngine.UI.Button _renameButton;
    private QuateRel.Tracks.Tasks.VehicleRoute _route;
    private VehicleWindowScheduleTabRoutePicker _routePicker;
    private UnityEngine.UI.Button _saveButton;
    private VehicleWindowScheduleTab _scheduleTab;
    private UnityEngine.Transform _shadow;
    private UnityEngine.Transform _stroke;
    private UnityEngine.UI.Button _traverseOrderButton;
    private UnityEngine.UI.Text _traverseOrderButtonText;
    private UnityEngine.UI.Button _unlinkButton;
    private QuateRel.Tracks.Vehicle _vehicle;

    public void Initialize(VehicleWindowScheduleTab scheduleTab)
    {
      this._vehicle = scheduleTab.Vehicle;
      this._scheduleTab = scheduleTab;
      this._shadow = this.transform.Find("Shadow");
      this._fill = this.transform.Find<UnityEngine.UI.Graphic>("Content/Fill");
      this._stroke = this.transform.Find("Content/Stroke");
      this.SetupTraverseOrderButton();
      this._routePicker = this.transform.Find<VehicleWindowScheduleTabRoutePicker>("Content/RoutePickerWrapper/RoutePicker");
      this._routePicker.Initialize(scheduleTab);
      this._doneButton = this.transform.Find<UnityEngine.UI.Button>("DoneButton");
      this._doneButton.transform.Find<UnityEngine.UI.Text>("Text").text = S.VehicleWindowScheduleOkButton.ToUpper();
      this._doneButton.onClick.AddListener((() =>
      {
        scheduleTab.EditMode = false;
      }));
      this._editButton = this.transform.Find<VehicleWindowScheduleTabEditButton>("EditButton");
      this._editButton.Initialize(this._scheduleTab, () => scheduleTab.EditMode = true);
      this._renameButton = this.transform.Find<UnityEngine.UI.Button>("Content/Actions/RenameButton");
      this._renameButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.Rename));
      QuateRel.UI.Tooltip.For(this._renameButton, S.ContextMenuRenameRoute);
      this._unlinkButton = this.transform.Find<UnityEngine.UI.Button>("Content/Actions/UnlinkButton");
      this._unlinkButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.Unlink));
      QuateRel.UI.Tooltip.For(this._unlinkButton, S.VehicleWindowScheduleUnlinkButtonTooltip);
      this._saveButton = this.transform.Find<UnityEngine.UI.Button>("Content/Actions/SaveButton");
      this._saveButton.transform.Find<UnityEngine.UI.Text>("Text").text = S.VehicleWindowScheduleSaveButton.ToUpper();
      this._saveButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.Save));
      QuateRel.UI.Tooltip.For(this._saveButton, S.SaveRoute);
      // Comes last because GoToState touches every button and the route picker found above,
      // including _traverseOrderButtonText from SetupTraverseOrderButton.
      this.Invalidate();
    }

    public void Invalidate()
    {
      this._route = this._vehicle.Route;
      this.GoToState(this._scheduleTab.EditMode);
    }

    /// <summary>
    /// Opens a name dialog prefilled with the manager's suggested name, and a blank or whitespace
    /// answer falls back to that suggestion. On confirm, it creates a route from this vehicle and
    /// leaves edit mode.
    /// </summary>
    public void Save()
    {
      string suggestedName = LazyManager<QuateRel.Tracks.Tasks.VehicleRouteManager>.Current.GetSuggestedName(this._vehicle);

      QuateRel.UI.Windows.InputDialog.ShowFor(S.ChooseName, suggestedName, (Action<string>) (name =>
      {
        if (string.IsNullOrWhiteSpace(name))
          name = suggestedName;
        LazyManager<QuateRel.Tracks.Tasks.VehicleRouteManager>.Current.Create(name, this._vehicle);
        this._scheduleTab.EditMode = false;
      })).AddButton(S.Cancel, null, true);
    }

    /// <summary>
    /// Only Default and BackAndForth have icons; any other order value throws
    /// InvalidEnumArgumentException.
    /// </summary>
    private QuateRel.UI.FontIcon GetTraverseOrderIcon()
    {
      switch (this._vehicle.Schedule.TraverseOrder)
      {
        case QuateRel.Tracks.VehicleScheduleTraverseOrder.Default:
          return QuateRel.UI.FontIcon.FaSolid("\uF160");
        case QuateRel.Tracks.VehicleScheduleTraverseOrder.BackAndForth:
          return QuateRel.UI.FontIcon.Ketizoloto("\uE963");
        default:
          throw new System.ComponentModel.InvalidEnumArgumentException();
      }
    }

    /// <summary>
    /// With a route, the header is filled in the route color with a shadow, rename and unlink
    /// appear only in edit mode, and save is hidden. Without one, only a stroke outline shows, the
    /// traverse text is greyed, and save appears in edit mode. Edit and Done are always shown
    /// opposite each other, and the edit button is refreshed only when it becomes visible.
    /// </summary>
    private void GoToState(bool editMode)
    {
      QuateRel.Tracks.Tasks.VehicleRoute route = this._vehicle.Route;

      if (route != null)
      {
        this._fill.color = route.Color;
        this._shadow.SetActive(true);
        this._fill.SetActive(true);
        this._stroke.SetActive(false);
        this._traverseOrderButtonText.color = UnityEngine.Color.white;
        this._renameButton.SetActive(editMode);
        this._unlinkButton.SetActive(editMode);
        this._saveButton.SetActive(false);
      }
      else
      {
        this._shadow.SetActive(false);
        this._fill.SetActive(false);
        this._stroke.SetActive(true);
        this._traverseOrderButtonText.color = UnityEngine.Color.black.WithAlpha(0.5F);
        this._renameButton.SetActive(false);
        this._unlinkButton.SetActive(false);
        this._saveButton.SetActive(editMode);
      }
      this._editButton.SetActive(!editMode);
      this._doneButton.SetActive(editMode);
      if (!editMode)
        this._editButton.Invalidate();
      this._routePicker.Invalidate();
    }

    private void Rename()
    {
      RouteHelper.RenameRoute(this._vehicle.Route);
    }

    private void SetupTraverseOrderButton()
    {
      this._traverseOrderButtonText = this.transform.Find<UnityEngine.UI.Text>("Content/TraverseOrderButton");
      this._traverseOrderButton = this._traverseOrderButtonText.GetComponent<UnityEngine.UI.Button>();
      this._traverseOrderButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.ShowTraverseOderPicker));
      // The tooltip text comes from a callback that reads the current schedule. It gives the order
      // name in bold, and for BackAndForth a second subtle line chosen by TraverseOrderInversed.
      QuateRel.UI.Tooltip.For(this._traverseOrderButton, () =>
      {
        QuateRel.Tracks.VehicleScheduleTraverseOrder vehicleScheduleTraverseOrder = this._vehicle.Schedule.TraverseOrder;
        var stringList = new List<string>
        {
          S.VehicleWindowScheduleTabRouteView2.Format(vehicleScheduleTraverseOrder.GetDisplayName().ToString().Boldify())
        };

        if (vehicleScheduleTraverseOrder == QuateRel.Tracks.VehicleScheduleTraverseOrder.BackAndForth)
        {
          DisplayString displayString = this._vehicle.Schedule.TraverseOrderInversed ? S.VehicleWindowScheduleTabRouteView4 : S.VehicleWindowScheduleTabRouteView3;

          stringList.Add(displayString.ToString().Colorify(QuateRel.UI.UIColors.Popup.SubtleText));
        }
        return stringList.JoinToString("\n");
      });
    }

    private void ShowTraverseOderPicker()
    {
      VehicleWindowScheduleTabTraverseOrderPicker.Pick(this._traverseOrderButtonText.GetComponent<UnityEngine.RectTransform>(), this._vehicle);
    }

    private void Unlink()
    {
      // Calls Unset on the current route; any resulting change of the vehicle's Route is picked up
      // by Update, not by this method.
      this._vehicle.Route.Unset(this._vehicle);
    }

    private void Update()
    {
      // A reference comparison with the cached route, so linking, unlinking or switching routes
      // each trigger a full Invalidate.
      if (this._route != this._vehicle.Route)
        this.Invalidate();
      // Outside edit mode the button shows only for a non-default order and cannot be clicked; in
      // edit mode it is always shown and clickable.
      this._traverseOrderButton.SetActive(this._scheduleTab.EditMode || this._vehicle.Schedule.TraverseOrder != QuateRel.Tracks.VehicleScheduleTraverseOrder.Default);
      this._traverseOrderButton.interactable = this._scheduleTab.EditMode;
      this._traverseOrderButtonText.SetFontIcon(this.GetTraverseOrderIcon());
    }
  }
}
