/*
 * Lets the player remove cargo sitting on conveyors. On every frame OnUpdate clears the previous
 * highlight and raycasts for a conveyor. It then builds the set of conveyors to act on and
 * collects the cargo linked from their connections' obstacle chains into _targets, which are
 * tinted and counted in a hint. A world click despawns the set left in _targets by the previous
 * frame before that set is rebuilt, so the click acts on what the player saw highlighted.
 * Deactivation removes the tints, the hint and the hotkey entries.
 */
using QuateRel.Audio;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;
using QuateRel.UI;
using UnityEngine;

namespace QuateRel.Tools
{
	public class ConveyorCleanerTool : ITool
    {
        /// <summary>
        /// Scratch list of conveyors for one pick; PickTargets fills it and empties it again before
        /// returning.
        /// </summary>
        private readonly UniqueList<Conveyor> _conveyors = new UniqueList<Conveyor>();
        /// <summary>
        /// Cargo highlighted during the current frame; it is kept until the next frame so that a
        /// click can despawn exactly what was shown.
        /// </summary>
        private readonly UniqueList<ConveyorCargo> _targets = new UniqueList<ConveyorCargo>();

        #region IToolBehavior members

        public void Activate()
        {
            // Lists the two modifier keys that PickTargets reads, one for hovered-only removal and
            // one passed as the greedy flag to chunk selection.
            LazyManager<Game.UI.HotkeyPanel>.Current.Add(S.PreciseMode).AddKey(Manager<Settings>.Current.PreciseRemovingKey);
            LazyManager<Game.UI.HotkeyPanel>.Current.Add(S.GreedyMode).AddKey(Manager<Settings>.Current.GreedyRemovingKey);
        }

        public bool Deactivate(bool soft)
        {
            // Resetting before hiding the hint removes the last frame's cargo tints, which would
            // otherwise stay on the cargo.
            Reset();
            LazyManager<ToolHintManager>.Current.Hide();
            LazyManager<Game.UI.HotkeyPanel>.Current.Clear();
            return true;
        }

        public bool OnUpdate()
        {
            // Has to run before Reset, which empties _targets, so the click acts on the previous
            // frame's highlighted set.
            if (InputHelper.WorldMouseDown)
                Clear();

            Reset();
            // Builds a fresh target set under the cursor; the hint shows only when at least one
            // cargo item was found.
            if (PickTargets(out var hintPosition))
            {
                SetTint(GameColors.RemoveTintColor);
                // With three cargo items collected, the hint text is formatted with 3.
                LazyManager<ToolHintManager>.Current.Show(hintPosition, S.ConveyorCleanerToolHint.Format(_targets.Count));

                if (!InputHelper.OverUI)
                    Manager<CursorManager>.Current.SetCursor(Cursors.Pointer);
            }
            else
                LazyManager<ToolHintManager>.Current.Hide();

            return false;
        }

        #endregion IToolBehavior members

        #region Utility methods

        private void Clear()
        {
            // Returning early means no demolition sound plays when nothing was highlighted.
            if (_targets.Count == 0)
                return;

            for (var i = 0; i < _targets.Count; i++)
            {
                var target = _targets[i];
                // Null entries are skipped both here and in SetTint.
                if (target == null)
                    continue;

                Manager<ConveyorCargoManager>.Current.Despawn(target);
            }

            // Emptied after despawning so that the Reset that follows does not try to tint
            // despawned cargo.
            _targets.Clear();
            Manager<SoundManager>.Current.PlayOnce(R.Audio.DemolitionSmall);
        }

        private bool PickTargets(out Vector3 hintPosition)
        {
            var target = ObjectRaycaster.Get<Conveyor>();
            if (target != null)
            {
                // With the precise key held, only the hovered conveyor is used. Otherwise
                // TrackChunkSelectionHelper fills _conveyors using the cleaner's node selector,
                // and passes whether the greedy key is held.
                if (LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.PreciseRemovingKey))
                    _conveyors.Add(target);
                else
                    TrackChunkSelectionHelper.Select(target, _conveyors, ConveyorCleanerToolTrackNodeSelector.Current, LazyManager<InputManager>.Current.GetKey(Manager<Settings>.Current.GreedyRemovingKey));

                for (var i = 0; i < _conveyors.Count; i++)
                {
                    var conveyor = _conveyors[i];

                    for (var j = 0; j < conveyor.ConnectionCount; j++)
                    {
                        var connection = conveyor.GetConnection(j);

                        // Each connection holds a chain of cargo linked through NextObstacle; the
                        // walk adds items until the link is null.
                        var o = connection.FirstObstacle;
                        while (o != null)
                        {
                            _targets.Add(o);
                            o = o.NextObstacle;
                        }
                    }
                }

                // Cleared so the next pick starts from an empty conveyor list.
                _conveyors.Clear();
                // A hovered conveyor that carries no cargo still returns false, so the hint is
                // hidden and no tint is applied.
                if (_targets.Count > 0)
                {
                    hintPosition = target.HintPosition;
                    return true;
                }
            }

            hintPosition = default(Vector3);
            return false;
        }

        private void Reset()
        {
            // The order matters here: SetTint goes through _targets, so it has to run before the
            // list is cleared.
            SetTint(null);
            _targets.Clear();
        }

        private void SetTint(Color? color)
        {
            for (var i = 0; i < _targets.Count; i++)
            {
                if (_targets[i] != null)
                    _targets[i].SetTint(color);
            }
        }

        #endregion Utility methods
    }
}
