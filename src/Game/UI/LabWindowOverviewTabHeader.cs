/*
 * Drives a lab's header, both at the top of the lab window and as a list row made by
 * CreateAsListItem. Each frame, Invalidate compares the lab's enabled flag, state, research,
 * completion and completed days with cached copies. It redraws the title, progress text,
 * appearance and status only when one of them differs. The progress value and title interactivity
 * are set every frame. A list row opens the lab's building window on click, and the full header
 * opens the research picker from its title.
 */
using System;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Buildings;
using QuateRel.Researches;
using QuateRel.UI;

namespace QuateRel.Game.UI {
    public class LabWindowOverviewTabHeader : DeviceWindowOverviewTabHeaderBase {
        /// <summary>
        /// True for list rows; keeps the title from being clickable there.
        /// </summary>
        private bool _isListItem;
        private Lab _lab;
        /// <summary>
        /// These cached lab values, down to _labState, exist only to detect changes in Invalidate.
        /// </summary>
        private bool _labIsEnabled;
        private Research _labResearch;
        private int _labResearchCompletedDays;
        private bool _labResearchIsCompleted;
        private LabState _labState;

        public static LabWindowOverviewTabHeader CreateAsListItem(Lab lab, Transform parent) {
            var header = CreateInternal<LabWindowOverviewTabHeader>(parent);
            header.Initialize(lab, true);
            return header;
        }

        public void Initialize(Lab lab) {
            Initialize(lab, false);
        }

        protected override bool GetIsEnabled() {
            return _lab.IsEnabled;
        }

        protected override void OnToggle(bool enabled) {
            _lab.IsEnabled = enabled;
        }

        protected void Update() {
            Invalidate(false);
        }

        /// <summary>
        /// No research gives no progress appearance; Idle and WaitingForResources share the idle
        /// look. Reads the cached state, which Invalidate updates before calling this.
        /// </summary>
        private ProgressAppearance GetProgressAppearance() {
            if (_lab.Research == null) {
                return ProgressAppearance.None;
            }

            switch (_labState) {
                case LabState.Idle:
                case LabState.WaitingForResources:
                    return ProgressAppearance.Idle;
                case LabState.Researching:
                    return ProgressAppearance.InProgress;
            }

            return ProgressAppearance.None;
        }

        /// <summary>
        /// For an idle lab with a research, completed takes precedence over paused, and an enabled
        /// idle lab reports in progress.
        /// </summary>
        private DisplayString GetIdleProgressText() {
            if (LazyManager<ResearchManager>.Current.IsCompleted(_lab.Research)) {
                return S.LabResearchCompletedState;
            }

            if (!_lab.IsEnabled) {
                return S.LabResearchPausedState;
            }

            return S.LabResearchInProgressState;
        }

        private DisplayString GetProgressText() {
            if (_lab.Research == null) {
                return null;
            }

            switch (_lab.State) {
                case LabState.Idle:
                    return GetIdleProgressText();
                case LabState.WaitingForResources:
                    return S.LabWaitingForResourcesState;
                case LabState.Researching:
                    return S.LabResearchInProgressState;
            }

            // Any LabState value other than the three handled throws InvalidEnumArgumentException.
            throw new InvalidEnumArgumentException();
        }

        private (string, Color?) GetStatus() {
            // With a research, S.ResearchCompletedFormat is filled with the completed days, then
            // the research's total days; without one, the idle label is used.
            var status = _lab.Research != null ? string.Format(S.ResearchCompletedFormat, LazyManager<ResearchManager>.Current.GetCompletedDays(_lab.Research), _lab.Research.Days) : (string)S.LabIdleState;
            // A completed research gets the positive text color; otherwise no color is passed.
            var color = _lab.Research != null && LazyManager<ResearchManager>.Current.IsCompleted(_lab.Research) ? UIColors.Solid.PositiveText : (Color?)null;
            return (status, color);
        }

        private void Initialize(Lab lab, bool listItem) {
            _isListItem = listItem;
            InitializeInternal(lab, listItem ? Appearance.ListItem : Appearance.Default);

            // Invalidate below reads _lab and _labResearch, so both are assigned before it runs.
            _lab = lab;
            _labResearch = lab.Research;

            SetToggleVisibility(true);
            Invalidate(true);

            if (listItem) {
                SetClickHandler(() => LazyManager<BuildingUIManager>.Current.ShowWindow(lab, false));
            }
            else {
                SetTitleClickHandler(() => ResearchPickerWindow.ShowUnique(lab, lab.Research));
            }
        }

        private void Invalidate(bool force) {
            var isEnabledChanged = Helper.Set(ref _labIsEnabled, _lab.IsEnabled) || force;
            var stateChanged = Helper.Set(ref _labState, _lab.State) || force;
            var researchChanged = Helper.Set(ref _labResearch, _lab.Research) || force;
            // Without a research these fall back to false and 0, so removing a research counts as
            // a change whenever the old values differed.
            var isCompletedChanged = Helper.Set(ref _labResearchIsCompleted, _lab.Research != null ? LazyManager<ResearchManager>.Current.IsCompleted(_lab.Research) : false) || force;
            var completedDaysChanged = Helper.Set(ref _labResearchCompletedDays, _lab.Research != null ? LazyManager<ResearchManager>.Current.GetCompletedDays(_lab.Research) : 0) || force;

            if (isEnabledChanged || stateChanged || researchChanged || isCompletedChanged || completedDaysChanged) {
                // The title falls back to the lab's own name when no research is set.
                SetTitle(_lab.Research?.DisplayName ?? _lab.DisplayName);
                SetProgressText(GetProgressText());
                SetProgressAppearance(GetProgressAppearance());
            }

            if (researchChanged || completedDaysChanged) {
                var (title, color) = GetStatus();
                SetStatus(title, color);
            }

            // Set every frame, not gated by the change flags; 0 without a research.
            SetProgress(_lab.Research != null ? _lab.Progress : 0);
            SetTitleInteractable(_lab.Research != null && !_isListItem);
        }
    }
}
