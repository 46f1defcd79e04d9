/*
 * Shows which destination tracks a station task targets and, in edit mode, lets the user change
 * them through a track-toggle tool. A click installs the tool, and each track toggle refreshes the
 * indicator. When the tool deactivates, Apply writes the chosen platforms back to the task, and
 * closing the frame clears a tool this view started.
 */
using JetBrains.Annotations;
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Localization;
using QuateRel.Tracks;
using QuateRel.Tracks.Tasks;
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    [UsedImplicitly]
    public class VehicleWindowScheduleTabTracksView : MonoBehaviour, IFrameCloseHandler
    {
        private Transform _indicator;
        private VehicleStationTask _task;
        private VehicleStationDestinationTracksToggleTool _tool;

        public void Initialize(VehicleStationTask task, bool editMode)
        {
            _task = task ?? throw new ArgumentNullException(nameof(task));

            _indicator = transform.Find("Icon/Indicator");
            // The indicator marks a restricted track selection and is hidden when any track is
            // allowed.
            _indicator.SetActive(!_task.Destination.AnyTrack);

            var button = GetComponent<Button>();
            button.interactable = editMode;
            if (editMode)
            {
                gameObject.AddComponent<ClickableDecorator>();

                button.onClick.AddListener(OnClick);
            }

            Tooltip.For(this, GetTooltipText());
        }

        public void OnFrameClose()
        {
            if (_tool != null) UIManager.Current.SetTool(null);
        }

        private void Apply()
        {
            // Runs from the tool's OnDeactivating and reads the platforms from UIManager's current
            // tool. Clearing _tool lets a later click start a new tool.
            var tool = (VehicleStationDestinationTracksToggleTool)UIManager.Current.Tool;
            _task.SetDestination(new VehicleStationDestination(_task.Destination.Location, tool.Platforms), true);
            _tool = null;
        }

        private string GetTooltipText()
        {
            var destination = _task.Destination;
            var selectedTracks = destination.GetSelectedPlatformIndexes().Count;
            // For example, two of five platforms selected fills the NOfTracksSelected text with 2
            // and 5.
            return destination.AnyTrack
                ? S.AnyTrack
                : string.Format(S.NOfTracksSelected, selectedTracks, destination.Location.VehicleStation.Platforms.Length);
        }

        private void OnClick()
        {
            // Ignores clicks while this view's tool is already active.
            if (_tool != null) return;
            var tool = new VehicleStationDestinationTracksToggleTool(_task.Destination);
            tool.OnDeactivating += Apply;
            tool.OnToggleTrack += OnToggleTrack;
            UIManager.Current.SetTool(tool);
            _tool = tool;
        }

        private void OnToggleTrack()
        {
            _indicator.SetActive(_tool.Platforms != null);
        }
    }
}
