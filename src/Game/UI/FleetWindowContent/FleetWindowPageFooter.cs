/*
 * Drives the footer of a fleet window page: it shows either a total-count view or a selected-count
 * view, plus a row of bulk actions over the page's selected vehicles. Initialize must run first;
 * it finds child objects by path, wires buttons, pickers and tooltips, and subscribes to the
 * page's selection changes and the current company's color changes. The count text refreshes only
 * on selection changes, while LateUpdate re-evaluates the action buttons every frame from the live
 * vehicle state. Each action walks the page's SelectedItems and acts only on the vehicles whose
 * state fits that action.
 */
using QuateRel.Tracks;

namespace QuateRel.Game.UI.FleetWindowContent
{
	/// <summary>
	/// Passed as this to VehicleDepotHelper.AddContextMenu, which makes it the parent of the
	/// send-to-depot button's context menu.
	/// </summary>
	public class FleetWindowPageFooter : UnityEngine.MonoBehaviour, QuateRel.Tracks.IVehicleDepotContextMenuParent
	{
		private UnityEngine.CanvasGroup _actionsView;
		private UnityEngine.CanvasGroup _cancelReleaseVehiclesView;
		private UnityEngine.CanvasGroup _cancelSendToDepotView;
		private UnityEngine.UI.Button _deselectAllButton;
		private UnityEngine.Transform _nothingSelectedView;
		private QuateRel.Game.UI.FleetWindowContent.FleetWindowPage _page;
		private UnityEngine.CanvasGroup _releaseVehiclesView;
		private UnityEngine.UI.Text _selectedCountText;
		private UnityEngine.Transform _selectedView;
		private UnityEngine.CanvasGroup _sendToDepotView;
		private UnityEngine.UI.Text _totalCountText;
		/// <summary>
		/// CancelDepotPickerTool clears both this property and the UI manager's active tool, but
		/// only when this property is non-null.
		/// </summary>
		public QuateRel.UI.ITool Tool { get; set; }
		/// <summary>
		/// Appends to the caller's list without clearing it, taking only selected vehicles that are
		/// outside the depot and not wrecked; InvalidateActions uses the same test to enable
		/// send-to-depot. This method is also handed to the service-interval picker as its vehicle
		/// source.
		/// </summary>
		public void GetVehicles(System.Collections.Generic.List<QuateRel.Tracks.Vehicle> vehicles)
		{
			QuateRel.ImmutableUniqueList<QuateRel.Tracks.Vehicle> selectedItems = _page.Selection.SelectedItems;
			for (int i = 0; i < selectedItems.Count; i++)
			{
				QuateRel.Tracks.Vehicle vehicle = selectedItems[i];
				if (!vehicle.IsInDepot && !vehicle.IsWrecked)
				{
					vehicles.Add(vehicle);
				}
			}
		}
		public void Initialize(QuateRel.Game.UI.FleetWindowContent.FleetWindowPage page)
		{
			_page = page;
			// The prefab must contain these child paths; the lookups below assume each one exists.
			_selectedView = base.transform.Find("Selected");
			_nothingSelectedView = base.transform.Find("NothingSelected");
			_selectedCountText = _selectedView.Find<UnityEngine.UI.Text>("SelectedCount");
			_totalCountText = _nothingSelectedView.Find<UnityEngine.UI.Text>("TotalCount");
			base.transform.Find<UnityEngine.UI.Text>("NothingSelected/Hint").text = S.FleetWindowSelectHint;
			_actionsView = base.transform.Find<UnityEngine.CanvasGroup>("Actions");
			UnityEngine.UI.Button button = base.transform.Find<UnityEngine.UI.Button>("Actions/SetRoute");
			VehicleRoutePicker.For(button, QuateRel.UI.PickerBehavior.OverlayToLeft, page.VehicleType, SetRoute);
			QuateRel.UI.Tooltip.For(button, S.AssignRoute);
			UnityEngine.UI.Button button2 = base.transform.Find<UnityEngine.UI.Button>("Actions/SetServiceInterval");
			QuateRel.Game.UI.VehicleWear.VehicleWearServiceIntervalPicker.For(button2, GetVehicles);
			QuateRel.UI.Tooltip.For(button2, S.VehicleWearSetServiceInterval);
			_releaseVehiclesView = base.transform.Find<UnityEngine.CanvasGroup>("Actions/ReleaseVehicles");
			UnityEngine.UI.Button button3 = base.transform.Find<UnityEngine.UI.Button>("Actions/ReleaseVehicles");
			button3.onClick.AddListener(new UnityEngine.Events.UnityAction(ReleaseVehicles));
			QuateRel.UI.Tooltip.For(button3, VehicleLocalizationHelper.GetReleaseFromDepotString(page.VehicleType));
			_cancelReleaseVehiclesView = base.transform.Find<UnityEngine.CanvasGroup>("Actions/CancelReleaseVehicles");
			UnityEngine.UI.Button button4 = base.transform.Find<UnityEngine.UI.Button>("Actions/CancelReleaseVehicles");
			button4.onClick.AddListener(new UnityEngine.Events.UnityAction(CancelReleaseVehicles));
			QuateRel.UI.Tooltip.For(button4, VehicleLocalizationHelper.GetCancelReleasingFromDepotString(page.VehicleType));
			_sendToDepotView = base.transform.Find<UnityEngine.CanvasGroup>("Actions/SendToDepot");
			UnityEngine.UI.Button button5 = base.transform.Find<UnityEngine.UI.Button>("Actions/SendToDepot");
			QuateRel.Tracks.VehicleDepotHelper.AddContextMenu(this, button5);
			QuateRel.UI.Tooltip.For(button5, VehicleLocalizationHelper.GetSendToDepotString(page.VehicleType));
			_cancelSendToDepotView = base.transform.Find<UnityEngine.CanvasGroup>("Actions/CancelSendToDepot");
			UnityEngine.UI.Button button6 = base.transform.Find<UnityEngine.UI.Button>("Actions/CancelSendToDepot");
			button6.onClick.AddListener(new UnityEngine.Events.UnityAction(CancelSendToDepot));
			QuateRel.UI.Tooltip.For(button6, VehicleLocalizationHelper.GetCancelSendingToDepotString(page.VehicleType));
			// Subscribed before the direct OnPageSelectionChanged call below, so the count view is
			// correct at once and stays in sync afterwards.
			page.SelectionChanged += OnPageSelectionChanged;
			_deselectAllButton = _selectedView.Find<UnityEngine.UI.Button>("Check/ButtonSelected");
			_deselectAllButton.targetGraphic.color = Company.Current.Color;
			_deselectAllButton.onClick.AddListener(new UnityEngine.Events.UnityAction(OnCheckButtonClick));
			QuateRel.UI.Tooltip.For(_deselectAllButton, S.Deselect);
			OnPageSelectionChanged();
			Company.Current.ColorChanged += OnCompanyColorChanged;
			// Removes the color handler when the page's window closes, so color changes stop
			// updating this footer's button after that.
			page.Window.Closed += delegate()
			{
				Company.Current.ColorChanged -= OnCompanyColorChanged;
			}
			;
		}
		public void OnPageDeselect()
		{
			CancelDepotPickerTool();
		}
		/// <summary>
		/// Returns true only when a tool was active and has been cleared.
		/// </summary>
		private bool CancelDepotPickerTool()
		{
			if (Tool != null)
			{
				QuateRel.UI.UIManager.Current.SetTool(null, false);
				Tool = null;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Disables only vehicles that are in the depot and still enabled, with no horn, which
		/// undoes a pending release.
		/// </summary>
		private void CancelReleaseVehicles()
		{
			QuateRel.ImmutableUniqueList<QuateRel.Tracks.Vehicle> selectedItems = _page.Selection.SelectedItems;
			for (int i = 0; i < selectedItems.Count; i++)
			{
				QuateRel.Tracks.Vehicle vehicle = selectedItems[i];
				if (vehicle.IsInDepot && vehicle.IsEnabled)
				{
					vehicle.SetIsEnabled(false, QuateRel.Tracks.HornMode.None);
				}
			}
		}
		/// <summary>
		/// Removes the override task only from vehicles that VehicleDepotHelper reports as heading
		/// to the depot.
		/// </summary>
		private void CancelSendToDepot()
		{
			QuateRel.ImmutableUniqueList<QuateRel.Tracks.Vehicle> selectedItems = _page.Selection.SelectedItems;
			for (int i = 0; i < selectedItems.Count; i++)
			{
				QuateRel.Tracks.Vehicle vehicle = selectedItems[i];
				if (QuateRel.Tracks.VehicleDepotHelper.IsGoingToDepot(vehicle))
				{
					vehicle.Schedule.RemoveOverrideTask();
				}
			}
		}
		private void GoToNothingSelectedState()
		{
			_nothingSelectedView.SetActive(true);
			_selectedView.SetActive(false);
			// The localized total string is upper-cased and then formatted with the page's total
			// vehicle count.
			_totalCountText.text = VehicleLocalizationHelper.GetVehiclesTotalString(_page.VehicleType).ToUpper().Format(_page.TotalVehiclesCount);
		}
		private void GoToSelectedState()
		{
			_nothingSelectedView.SetActive(false);
			_selectedView.SetActive(true);
			// With one vehicle selected this shows its upper-cased name; with three it formats
			// NVehiclesSelected with 3.
			_selectedCountText.text = ((_page.Selection.SelectedItems.Count == 1) ? _page.Selection.SelectedItems[0].Name.ToUpper() : S.NVehiclesSelected.ToUpper().Format(_page.Selection.SelectedItems.Count));
		}
		private void InvalidateActions()
		{
			// Flags, in order: any vehicle in the depot; any outside the depot and not wrecked;
			// any in the depot and enabled, meaning a release is pending; any heading to the
			// depot.
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			bool flag4 = false;
			QuateRel.ImmutableUniqueList<QuateRel.Tracks.Vehicle> selectedItems = _page.Selection.SelectedItems;
			bool flag5 = selectedItems.Count > 0;
			for (int i = 0; i < selectedItems.Count; i++)
			{
				QuateRel.Tracks.Vehicle vehicle = selectedItems[i];
				flag |= vehicle.IsInDepot;
				flag2 |= (!vehicle.IsInDepot && !vehicle.IsWrecked);
				flag4 |= QuateRel.Tracks.VehicleDepotHelper.IsGoingToDepot(vehicle);
				flag3 |= (vehicle.IsInDepot && vehicle.IsEnabled);
			}
			_actionsView.interactable = flag5;
			// With an empty selection the whole action row is dimmed and not interactable, so the
			// per-view states below, forced on by !flag5, have no effect.
			_actionsView.alpha = (flag5 ? 1f : 0.3f);
			SetViewState(_sendToDepotView, flag2 || !flag5);
			SetViewState(_releaseVehiclesView, flag || !flag5);
			SetViewState(_cancelSendToDepotView, flag4 || !flag5);
			SetViewState(_cancelReleaseVehiclesView, flag3 || !flag5);
			// Each cancel button replaces its action button once any selected vehicle is in that
			// pending state. For example, if one of two selected vehicles is heading to the depot,
			// CancelSendToDepot is shown and SendToDepot is hidden.
			_sendToDepotView.SetActive(!flag4 || !flag5);
			_releaseVehiclesView.SetActive(!flag3 || !flag5);
			_cancelSendToDepotView.SetActive(flag4 && flag5);
			_cancelReleaseVehiclesView.SetActive(flag3 && flag5);
		}
		/// <summary>
		/// Runs every frame because a vehicle's depot, enabled and wreck state can change without
		/// any change to the selection.
		/// </summary>
		private void LateUpdate()
		{
			InvalidateActions();
		}
		private void OnCheckButtonClick()
		{
			_page.Selection.DeselectAll();
		}
		private void OnCompanyColorChanged()
		{
			_deselectAllButton.targetGraphic.color = Company.Current.Color;
		}
		private void OnPageSelectionChanged()
		{
			if (_page.Selection.SelectedItems.Count == 0)
			{
				GoToNothingSelectedState();
				return;
			}
			GoToSelectedState();
		}
		/// <summary>
		/// Enables every disabled selected vehicle. Only the first one sounds a long horn and the
		/// rest sound a short one, so three disabled vehicles get Long, Short, Short.
		/// </summary>
		private void ReleaseVehicles()
		{
			bool flag = false;
			QuateRel.ImmutableUniqueList<QuateRel.Tracks.Vehicle> selectedItems = _page.Selection.SelectedItems;
			for (int i = 0; i < selectedItems.Count; i++)
			{
				QuateRel.Tracks.Vehicle vehicle = selectedItems[i];
				if (!vehicle.IsEnabled)
				{
					vehicle.SetIsEnabled(true, flag ? QuateRel.Tracks.HornMode.Short : QuateRel.Tracks.HornMode.Long);
					flag = true;
				}
			}
		}
		/// <summary>
		/// Called by the route picker; it assigns the chosen route to each selected vehicle in
		/// turn.
		/// </summary>
		private void SetRoute(QuateRel.Tracks.Tasks.VehicleRoute route)
		{
			QuateRel.ImmutableUniqueList<QuateRel.Tracks.Vehicle> selectedItems = _page.Selection.SelectedItems;
			for (int i = 0; i < selectedItems.Count; i++)
			{
				QuateRel.Tracks.Tasks.VehicleRoute.Set(selectedItems[i], route);
			}
		}
		/// <summary>
		/// Uses the same 0.3 alpha dimming as the whole action row, so a disabled button looks the
		/// same as the disabled row.
		/// </summary>
		private void SetViewState(UnityEngine.CanvasGroup view, bool interactable)
		{
			view.interactable = interactable;
			view.alpha = (interactable ? 1f : 0.3f);
		}
	}
}
