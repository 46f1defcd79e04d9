/*
 * Builds one schedule entry for a root task of a vehicle. Initialize stores the task and the
 * schedule tab, finds child objects by path, sets up the destination and track views, and adds a
 * behavior property view for station or depot tasks. It wires the remove button and the grip
 * handle only when the tab is in edit mode. Hover over the Content panel, reported by the pointer
 * handler, shows the remove button in edit mode. FillWithSubTasks is a separate call that needs
 * Initialize to have set the task and the SubTasks container first. Removal goes through
 * RouteHelper.PropagateRootTaskAction and then raises route and schedule change events.
 */
namespace QuateRel.Game.UI
{
  public class VehicleWindowScheduleTabRootTaskView : VehicleWindowScheduleTabTaskView<QuateRel.Tracks.Tasks.RootTask>
  {
    private QuateRel.UI.Panel _background;
    private VehicleWindowScheduleTabCurrentTaskIndicator _currentTaskIndicator;
    private VehicleWindowScheduleTabDestinationView _destinationView;
    private UnityEngine.Transform _propertiesContainer;
    private UnityEngine.UI.Button _removeButton;
    private VehicleWindowScheduleTab _scheduleTab;
    private UnityEngine.Transform _subTasksContainer;
    private QuateRel.Tracks.Tasks.RootTask _task;

    public override VehicleWindowScheduleTab ScheduleTab => _scheduleTab;

    public override QuateRel.Tracks.Tasks.RootTask Task => _task;

    /// <summary>
    /// Relies on the task being a VehicleStationTask and on Initialize having set
    /// _subTasksContainer. It adds one sub-task view per sub-task in list order, then the edit-mode
    /// footer, then dims the container for non-stop stations.
    /// </summary>
    public void FillWithSubTasks()
    {
      var subTasks = ((QuateRel.Tracks.Tasks.VehicleStationTask) this.Task).GetSubTasks();

      for (var i = 0; i < subTasks.Count; i++)
      {
        this.AddSubTaskItem(subTasks[i]);
      }
      // The footer is added after the loop so it stays the last child, below every sub-task row.
      if (this.ScheduleTab.EditMode)
      {
        this.AddFooterSubTaskItem();
      }
      this.DisableSubtasksIfNonStop();
    }

    /// <summary>
    /// Order matters here: _propertiesContainer must be found before AddPropertyView, and
    /// _background before the final Update call that sets its corners. _subTasksContainer is also
    /// set here, so FillWithSubTasks can only run afterwards.
    /// </summary>
    public void Initialize(QuateRel.Tracks.Tasks.RootTask task, VehicleWindowScheduleTab scheduleTab)
    {
      this._task = task;
      this._scheduleTab = scheduleTab;
      this._currentTaskIndicator = this.transform.Find<VehicleWindowScheduleTabCurrentTaskIndicator>("CurrentTaskIndicator");
      this._currentTaskIndicator.Initialize(this.Task);
      this._propertiesContainer = this.transform.Find("Content/Properties");
      this.InitializeDestinationAndTracks(task, scheduleTab);
      this._background = this.transform.Find<QuateRel.UI.Panel>("Content");
      var pointerEnterHandler = this._background.GetComponent<VehicleWindowScheduleTabRootTaskViewPointerEnterHandler>();
      // Hover events come from a handler component on the Content panel, so the remove button
      // reacts only while the pointer is over that panel.
      pointerEnterHandler.PointerEnter += new System.Action(this.OnPointerEnter);
      pointerEnterHandler.PointerExit += new System.Action(this.OnPointerExit);
      this._subTasksContainer = this.transform.Find("SubTasks");

      // A station task gets the station behavior property and a depot task the depot one; any
      // other root task gets no property view.
      if (task is QuateRel.Tracks.Tasks.VehicleStationTask)
      {
        this.AddPropertyView(R.Game.UI.VehicleWindow.ScheduleTab.StationBehaviorProperty.View);
      }
      else if (task is QuateRel.Tracks.Tasks.VehicleDepotTask)
      {
        this.AddPropertyView(R.Game.UI.VehicleWindow.ScheduleTab.DepotBehaviorProperty.View);
      }
      this._removeButton = this.transform.Find<UnityEngine.UI.Button>("Content/RemoveButton");
      // Hidden until hover; OnPointerEnter shows it only in edit mode, and OnPointerExit hides it
      // again.
      this._removeButton.SetActive(false);
      QuateRel.UI.Tooltip.For(this._removeButton, S.VehicleWindowScheduleRemoveOrder);
      var gripHandle = this.transform.Find<VehicleWindowScheduleTabGripHandle<QuateRel.Tracks.Tasks.RootTask>>("Content/GripHandle");

      // Outside edit mode the remove button gets no click listener and the grip handle is hidden,
      // so the entry cannot be removed or dragged.
      if (scheduleTab.EditMode)
      {
        this._removeButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.RemoveTaskFromSchedule));
        gripHandle.Initialize(this);
        QuateRel.UI.Tooltip.For(gripHandle, S.DragToReorder);
      }
      else
      {
        gripHandle.SetActive(false);
      }
      // Called directly so the panel corners are right from the start.
      this.Update();
    }

    private void AddFooterSubTaskItem()
    {
      UnityEngine.Object.Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.VehicleWindowScheduleTabAddSubTaskView, this._subTasksContainer).Initialize(this._scheduleTab, (QuateRel.Tracks.Tasks.VehicleStationTask) this.Task);
    }

    /// <summary>
    /// Instantiates the prefab unparented and lets its Initialize decide whether there is anything
    /// to show. If so, the view is moved under Properties with worldPositionStays false, keeping
    /// its local layout; if not, it is destroyed. The cast to T matches the task type checks made
    /// in Initialize.
    /// </summary>
    private void AddPropertyView<T>(VehicleWindowScheduleTabRootTaskPropertyView<T> propertyPrefab) where T : QuateRel.Tracks.Tasks.RootTask
    {
      VehicleWindowScheduleTabRootTaskPropertyView<T> view = UnityEngine.Object.Instantiate(propertyPrefab);

      if (view.Initialize((T) this.Task, this.ScheduleTab.EditMode))
      {
        view.transform.SetParent(this._propertiesContainer, false);
      }
      else
      {
        UnityEngine.Object.Destroy(view.gameObject);
      }
    }

    private void AddSubTaskItem(QuateRel.Tracks.Tasks.SubTask subTask)
    {
      UnityEngine.Object.Instantiate(R.Game.UI.VehicleWindow.ScheduleTab.VehicleWindowScheduleTabSubTaskView, this._subTasksContainer).Initialize(subTask, this);
    }

    /// <summary>
    /// The CanvasGroup sits on the whole sub-task container, so halving the alpha and turning off
    /// interactable dims and locks every sub-task row and the footer together.
    /// </summary>
    private void DisableSubtasksIfNonStop()
    {
      if (((QuateRel.Tracks.Tasks.VehicleStationTask) this.Task).Behavior == QuateRel.Tracks.Tasks.VehicleStationTaskBehavior.NonStop)
      {
        var canvasGroup = this._subTasksContainer.gameObject.AddComponent<UnityEngine.CanvasGroup>();

        canvasGroup.alpha = 0.5F;
        canvasGroup.interactable = false;
      }
    }

    /// <summary>
    /// Track selection is shown only for a station task whose location is not dead, whose station
    /// has more than one platform, and which is either in edit mode or has AnyTrack unset. Example:
    /// a two-platform station with AnyTrack true shows tracks in edit mode but hides them
    /// otherwise. Non-station tasks hide the track view, and the destination view is told whether
    /// tracks are shown.
    /// </summary>
    private void InitializeDestinationAndTracks(QuateRel.Tracks.Tasks.RootTask task, VehicleWindowScheduleTab scheduleTab)
    {
      bool editMode = scheduleTab.EditMode;
      bool hasTracks = false;
      var trackView = this.transform.Find<VehicleWindowScheduleTabTracksView>("Content/DestinationWrapper/Tracks");

      if (task is QuateRel.Tracks.Tasks.VehicleStationTask stationTask)
      {
        var location = stationTask.Destination.Location;

        hasTracks = !location.IsDead && location.VehicleStation.Platforms.Length > 1 && (editMode || !stationTask.Destination.AnyTrack);
        trackView.SetActive(hasTracks);
        if (hasTracks)
        {
          trackView.Initialize(stationTask, editMode);
        }
      }
      else
      {
        trackView.SetActive(false);
      }
      this._destinationView = this.transform.Find<VehicleWindowScheduleTabDestinationView>("Content/DestinationWrapper/Destination");
      this._destinationView.Initialize(this.Task, hasTracks, editMode);
    }

    private void OnPointerEnter()
    {
      if (!this.ScheduleTab.EditMode)
        return;
      this._removeButton.SetActive(true);
    }

    private void OnPointerExit()
    {
      this._removeButton.SetActive(false);
    }

    /// <summary>
    /// The lambda removes each task it is given from that task's own vehicle schedule. Afterwards a
    /// route-changed event is raised only when the vehicle has a route, while the root-schedule
    /// event is raised in every case.
    /// </summary>
    private void RemoveTaskFromSchedule()
    {
      RouteHelper.PropagateRootTaskAction(this.Task, task => task.Vehicle.Schedule.RemoveTask(task));

      QuateRel.Tracks.Vehicle vehicle = this.Task.Vehicle;

      if (vehicle.Route != null)
        LazyManager<QuateRel.Tracks.Tasks.VehicleRouteManager>.Current.RaiseRouteChangedEvent(vehicle, vehicle.Route);
      LazyManager<QuateRel.Tracks.VehicleManager>.Current.RaiseRootScheduleChangedEvent(vehicle);
    }

    /// <summary>
    /// All corners are rounded when nothing hangs below the entry: a non-station task, or a station
    /// task with no sub-tasks outside edit mode. Otherwise only the top corners are rounded,
    /// because sub-task rows or the edit-mode footer sit underneath. Example: a station with 0
    /// sub-tasks in edit mode gets only top corners, because FillWithSubTasks adds the footer.
    /// </summary>
    private void Update()
    {
      QuateRel.UI.Panel panel = this._background;
      var stationTask = this.Task as QuateRel.Tracks.Tasks.VehicleStationTask;
      QuateRel.UI.PanelCorners corners;

      if (stationTask == null || stationTask.GetSubTasks().Count <= 0 && !this.ScheduleTab.EditMode)
        corners = QuateRel.UI.PanelCorners.All;
      else
        corners = QuateRel.UI.PanelCorners.TopLeft | QuateRel.UI.PanelCorners.TopRight;
      panel.EnabledCorners = corners;
    }
  }
}
