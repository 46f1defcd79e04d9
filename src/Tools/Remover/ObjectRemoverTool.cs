/*
 * Drives the remover tool every frame as a three-state machine: Picking, WaitingForConfirmation
 * and Executing. Each update untints and clears the last selection, then picks a target while in
 * Picking. The matching handler adds related targets, and the tool prices and checks the whole
 * set. A click either opens a confirmation dialog, whose accept callback switches to Executing, or
 * goes straight to Executing. Execution removes the targets when ToolHelper.Execute returns true
 * and then always returns to Picking. While the dialog is open the same target is kept, so it
 * stays highlighted.
 */
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Tools.Remover {
    public class ObjectRemoverTool : ITool {
        private Dialog _confirmationDialog;
        private IRemoverHandler _handler;
        private State _state;
        private Component _target;
        private readonly UniqueList<Component> _targets = new UniqueList<Component>();
        
        /// <summary>
        /// Only registers hotkey hints for the precise and greedy removal keys. Deactivate clears
        /// the panel again.
        /// </summary>
        public void Activate() {
            LazyManager<HotkeyPanel>.Current.Add(S.PreciseMode).AddKey(Manager<Settings>.Current.PreciseRemovingKey);
            LazyManager<HotkeyPanel>.Current.Add(S.GreedyMode).AddKey(Manager<Settings>.Current.GreedyRemovingKey);
        }

        /// <summary>
        /// A soft deactivation while a dialog is open only closes the dialog and returns false.
        /// Otherwise the tint, selection, handler, hint and hotkeys are all dropped.
        /// </summary>
        public bool Deactivate(bool soft) {
            if (soft && _confirmationDialog != null) {
                _confirmationDialog.Close();
                return false;
            }
            
            _handler?.SetTint(_targets, default);
            _targets.Clear();
            _handler = null;
            ToolHintManager.Current.Hide();
            LazyManager<HotkeyPanel>.Current.Clear();
            return true;
        }

        public bool OnUpdate() {
            if (_state == State.WaitingForConfirmation) {
                // If the target was destroyed while the dialog was open, the dialog is closed and
                // picking resumes. Picking also resumes if the dialog reference is already null.
                if (_confirmationDialog != null && _target == null) {
                    _confirmationDialog.Close();
                    _confirmationDialog = null;
                    _state = State.Picking;
                }
                else if (_confirmationDialog == null) {
                    _confirmationDialog = null;
                    _state = State.Picking;
                }
            }
            
            // Tint and list are reset every frame, so objects that are no longer selected lose
            // their highlight before the new set is built.
            _handler?.SetTint(_targets, default);
            _targets.Clear();
            
            if (_state == State.Picking) {
                _target = PickTarget();
            }
            
            if (_target != null) {
                CursorManager.Current.SetCursor(Cursors.Pointer);
                _handler = RemoverHandlerManager.Current.GetHandler(_target);
                _targets.Add(_target);
                _handler.PickAdditionalTargets(_target, _targets);
                var position = _handler.GetTooltipWorldPosition(_target);
                var price = _handler.GetRemovePrice(_targets);
                var canRemove = _handler.CanRemove(_targets, out var reason);
                var enoughMoney = Company.Current.HasEnoughMoney(price);
                var success = canRemove && enoughMoney;
                // Hints appear only while picking. A blocked removal shows its reason before a
                // lack of money does, and a zero price hides the hint.
                if (_state == State.Picking) {
                    if (!canRemove) {
                        ToolHintManager.Current.ShowError(position, S.CanNotRemove, reason);
                    }
                    else if (!enoughMoney) {
                        ToolHintManager.Current.ShowError(position, price, S.NotEnoughMoney);
                    }
                    else if (price != 0) {
                        ToolHintManager.Current.Show(position, price);
                    }
                    else {
                        ToolHintManager.Current.Hide();
                    }
                }
                
                _handler.SetTint(_targets, GameColors.RemoveTintColor);
                if (_state == State.Picking && InputHelper.WorldMouseDown) {
                    // Confirmation is asked only for an allowed, affordable removal. A failing
                    // click goes straight to Executing, so ToolHelper.Execute receives success as
                    // false.
                    if (success && _handler.RequiresConfirmation(_target, out var confirmationMessage)) {
                        _state = State.WaitingForConfirmation;
                        _confirmationDialog = Dialog.ShowConfirmation(confirmationMessage, () => _state = State.Executing);
                    }
                    else {
                        _state = State.Executing;
                    }

                    ToolHintManager.Current.Hide();
                }
                if (_state == State.Executing) {
                    if (ToolHelper.Execute(success, price, BudgetItem.Buildings, position, _handler.GetRemoveSound(_target), R.Audio.BuildBlocked)) {
                        _handler.Remove(_targets);
                        _targets.Clear();
                    }

                    _state = State.Picking;
                }
            }
            else {
                ToolHintManager.Current.Hide();
            }

            return false;
        }

        private Component GetTarget() {
            var signal = ObjectRaycaster.Get<RailSignal>();
            if (signal != null) {
                return signal;
            }
            // Rail signals are looked up first, so they win over any other removable object under
            // the cursor.
            return (Component)ObjectRaycaster.Get<IRemoverTarget>();
        }

        private Component PickTarget() {
            if (InputHelper.OverUI) {
                return null;
            }
            var target = GetTarget();
            // A building is replaced by its Root. For a bridge or tunnel root, its first Track
            // child is used instead, so the track handler deals with it. The root stays if no
            // child is a track.
            if (target is Building building) {
                var root = building.Root;
                target = root;
                if (root is TrackBridge or TrackTunnel) {
                    for (var i = 0; i < root.ChildrenCount; i++) {
                        if (root.GetChild(i) is Track track) {
                            target = track;
                            break;
                        }
                    }
                }
            }

            return target;
        }

        private enum State {
            Picking,
            WaitingForConfirmation,
            Executing
        }
    }
}
