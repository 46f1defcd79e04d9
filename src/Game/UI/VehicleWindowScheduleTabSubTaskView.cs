/*
 * Renders one sub-task row of a vehicle schedule: its type icon and name, a current-task
 * indicator, any property views that apply, and in edit mode a remove button and a drag grip.
 * Initialize must run first, because it resolves every child element and takes the schedule tab
 * from the root task view before anything reads EditMode. Each frame, Update reshapes the row's
 * corners and separator from the Dragging flag and from the row's position among its siblings.
 * Pointer enter and exit show and hide the remove button.
 */
using JetBrains.Annotations;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class VehicleWindowScheduleTabSubTaskView : VehicleWindowScheduleTabTaskView<SubTask>,
        IPointerEnterHandler, IPointerExitHandler
    {
        private Panel _background;
        private VehicleWindowScheduleTabCurrentTaskIndicator _currentTaskIndicator;
        private Transform _propertiesContainer;
        private Button _removeButton;
        private VehicleWindowScheduleTab _scheduleTab;
        private Graphic _separator;
        private SubTask _task;

        public VehicleWindowScheduleTabRootTaskView RootTaskView { get; private set; }

        public override VehicleWindowScheduleTab ScheduleTab => _scheduleTab;

        public override SubTask Task => _task;

        /// <summary>
        /// Both arguments are required, and the order below matters: the property views and the
        /// edit-mode branch read Task and _scheduleTab, which are set first.
        /// </summary>
        public void Initialize([NotNull] SubTask task,
            [NotNull] VehicleWindowScheduleTabRootTaskView rootTaskView)
        {
            if (task == null) throw new ArgumentNullException(nameof(task));
            if (rootTaskView == null) throw new ArgumentNullException(nameof(rootTaskView));

            _task = task;
            RootTaskView = rootTaskView;
            _scheduleTab = rootTaskView.ScheduleTab;

            _currentTaskIndicator = transform.Find<VehicleWindowScheduleTabCurrentTaskIndicator>(
                "CurrentTaskIndicator");
            _currentTaskIndicator.Initialize(Task);

            _separator = transform.Find<Graphic>("Separator");

            _background = transform.Find<Panel>("Content");

            _propertiesContainer = transform.Find("Content/Properties");

            TryAddPropertyView(R.Game.UI.VehicleWindow.ScheduleTab.
                VehicleWindowScheduleTabUnitsPropertyView);

            TryAddPropertyView(R.Game.UI.VehicleWindow.ScheduleTab.
                VehicleWindowScheduleTabFullPropertyView);

            TryAddPropertyView(R.Game.UI.VehicleWindow.ScheduleTab.
                VehicleWindowScheduleTabRefitPropertyView);

            TryAddPropertyView(R.Game.UI.VehicleWindow.ScheduleTab.
                VehicleWindowScheduleTabDelayPropertyView);

            _removeButton = transform.Find<Button>("RemoveButton");
            // The remove button starts hidden and appears only on hover in edit mode.
            _removeButton.SetActive(false);

            Tooltip.For(_removeButton, S.VehicleWindowScheduleRemoveOrder);

            var gripHandle = transform.Find<VehicleWindowScheduleTabGripHandle<SubTask>>("GripHandle");
            // Outside edit mode, neither the remove listener nor the grip handle is wired, and
            // both stay hidden.
            if (_scheduleTab.EditMode)
            {
                _removeButton.onClick.AddListener(RemoveTaskFromSchedule);

                gripHandle.Initialize(this);

                Tooltip.For(gripHandle, S.DragToReorder);
            }
            else
            {
                _removeButton.SetActive(false);
                gripHandle.SetActive(false);
            }

            SetupTaskType();

            // Called once here so the corners and separator are correct before the first frame.
            Update();
        }

        public void OnPointerEnter([NotNull] PointerEventData eventData)
        {
            if (ScheduleTab.EditMode) _removeButton.SetActive();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _removeButton.SetActive(false);
        }

        protected void Update()
        {
            // A dragged row gets all corners; otherwise only the last sibling rounds its bottom.
            // For example, with three rows, sibling index 2 gets Bottom and indexes 0 and 1 get
            // None.
            _background.EnabledCorners =
                Dragging
                    ? PanelCorners.All
                    : transform.GetSiblingIndex() == transform.parent.childCount - 1
                        ? PanelCorners.Bottom
                        : PanelCorners.None;

            // The separator is hidden while the row is being dragged.
            _separator.color = Dragging ? Color.clear : UIColors.Solid.Separator.Color;
        }

        private void RemoveTaskFromSchedule()
        {
            RouteHelper.PropagateSubTaskAction(Task, t => t.ParentTask.RemoveSubTask(t));
        }

        private void SetupTaskType()
        {
            // The appearance is looked up by the task's exact runtime type.
            var taskAppearance = VehicleTaskAppearances.GetAll()[Task.GetType()];

            var icon = transform.Find<Text>("Content/TaskType/Icon");
            var name = transform.Find<Text>("Content/TaskType/Name");

            icon.SetFontIcon(taskAppearance.Icon.Value);
            name.text = taskAppearance.DisplayName.ToUpper();

            Tooltip.For(name, default(FontIcon?), taskAppearance.DisplayName, taskAppearance.Description);
        }

        private void TryAddPropertyView<T>(VehicleWindowScheduleTabSubTaskPropertyView<T> propertyPrefab)
            where T : SubTask
        {
            // Skips property views whose type T this task is not an instance of. The view's own
            // Initialize decides whether it applies, and a rejected instance is destroyed so that
            // no empty row remains.
            if (!typeof(T).IsAssignableFrom(Task.GetType())) return;
            var propertyView = Instantiate(propertyPrefab);
            if (propertyView.Initialize((T)Task, _scheduleTab.EditMode))
            {
                propertyView.transform.SetParent(_propertiesContainer, false);
            }
            else
            {
                Destroy(propertyView.gameObject);
            }
        }
    }
}
