/*
 * Drives all checkboxes of one recipe instance as a single toggle with hidden, unchecked and
 * checked states. Hovering reveals an unchecked group and leaving hides it again unless
 * AlwaysVisible is set; a press toggles checked. The static _globalChecked, shared by every group,
 * holds the value set by the last press until pointer up, so moving over other groups while held
 * applies that same value to each one entered. All changes go through GoToState, which forwards
 * the state to each checkbox and raises OnCheckedValueChanged only when Checked actually changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using QuateRel.Audio;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleEditorWindowViews
{
    public class VehicleUnitCheckboxGroup : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler,
        IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        /// <summary>
        /// Null when no press is in progress; true or false while the pointer is held after a press
        /// that checked or unchecked.
        /// </summary>
        private static bool? _globalChecked;
        private readonly List<VehicleUnitCheckbox> _checkboxes = new List<VehicleUnitCheckbox>();
        private State _currentState;
        private bool _alwaysVisible;
        private bool _cursorIsOver;

        public bool Checked
        {
            get { return _currentState == State.Checked; }
            set
            {
                if (value)
                {
                    GoToState(State.Checked);
                }
                else
                {
                    GoToUncheckedOrHiddenState();
                }
            }
        }

        public bool AlwaysVisible
        {
            get { return _alwaysVisible; }
            set
            {
                if (_alwaysVisible != value)
                {
                    _alwaysVisible = value;
                    // A checked group stays checked; otherwise visibility is resolved again from
                    // the new setting.
                    if (_currentState != State.Checked)
                    {
                        GoToUncheckedOrHiddenState();
                    }
                }
            }
        }

        public Action<bool> OnCheckedValueChanged { get; set; }

        public VehicleRecipeInstance RecipeInstance { get; set; }

        public void Add(VehicleUnitCheckbox checkbox)
        {
            _checkboxes.Add(checkbox);
        }

        private void GoToState(State state)
        {
            if (state == _currentState)
            {
                return;
            }

            // Remembered so the callback fires only when the checked value changes, not on moves
            // between hidden and unchecked.
            var @checked = Checked;
            foreach (var vehicleUnitCheckbox in _checkboxes)
            {
                switch (state)
                {
                    case State.Hidden:
                        vehicleUnitCheckbox.GoToHiddenState();
                        break;
                    case State.Unchecked:
                        vehicleUnitCheckbox.GoToUncheckedState();
                        break;
                    case State.Checked:
                        vehicleUnitCheckbox.GoToCheckedState();
                        break;
                }
            }

            _currentState = state;
            if (@checked != Checked)
            {
                OnCheckedValueChanged?.Invoke(Checked);
            }
        }

        private void GoToUncheckedOrHiddenState()
        {
            // Unchecked stays visible while hovered or always visible; otherwise the group hides.
            if (_alwaysVisible || _cursorIsOver)
            {
                GoToState(State.Unchecked);
                return;
            }

            GoToState(State.Hidden);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _cursorIsOver = true;
            // While a press is held, entering this group copies the pressed value instead of only
            // revealing it.
            if (_globalChecked.HasValue)
            {
                GoToState(_globalChecked.Value ? State.Checked : State.Unchecked);
                return;
            }

            if (_currentState == State.Hidden)
            {
                GoToState(State.Unchecked);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _cursorIsOver = false;
            // Only the unchecked look hides on exit; a checked group stays visible.
            if (_currentState == State.Unchecked && !_alwaysVisible)
            {
                GoToState(State.Hidden);
            }
        }

        public void SetInstantStateTransition(bool enabled)
        {
            foreach (var vehicleUnitCheckbox in _checkboxes)
            {
                vehicleUnitCheckbox.InstantStateTransition = enabled;
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            switch (_currentState)
            {
                case State.Hidden:
                case State.Unchecked:
                    _globalChecked = true;
                    GoToState(State.Checked);
                    break;
                case State.Checked:
                    _globalChecked = false;
                    GoToUncheckedOrHiddenState();
                    break;
            }

            Manager<SoundManager>.Current.PlayOnce(R.Audio.SoftClick);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // Release ends the shared value, so the next hover only reveals a group.
            _globalChecked = null;
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public enum State
        {
            /// <summary>
            /// Hidden is the enum's default value, so a new group starts in the Hidden state.
            /// </summary>
            Hidden,
            Unchecked,
            Checked
        }
    }
}
