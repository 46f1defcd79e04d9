/*
 * Toggles rail electrification for the rail under the cursor, or for the rails found from it.
 * Activation requests white mode and tints every rail by its current mode, and Deactivate undoes
 * both. When the hovered rail changes, the old targets get their default tint back and the new set
 * and its total price are computed. Releasing the mouse switches all targets to the mode after the
 * first target's mode, if the cost can be paid.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.UI;

namespace QuateRel.Tools
{
    public class RailElectrificationTool : ITool
    {
        /// <summary>
        /// The summed ElectrificationPrice of _targets, recomputed only when the hovered rail
        /// changes.
        /// </summary>
        private double _cost;
        private Rail _rail;
        /// <summary>
        /// The rails the next click will change. The tool sets their tint while selected and
        /// restores it in ClearSelection.
        /// </summary>
        private readonly UniqueList<Rail> _targets = new UniqueList<Rail>();

        public void Activate()
        {
            LazyManager<WhiteMode>.Current.Request();
            var all = LazyManager<BuildingManager>.Current.GetAll<Rail>();
            for (var i = 0; i < all.Count; i++)
            {
                SetDefaultTint(all[i]);
            }
        }

        public bool Deactivate(bool soft)
        {
            ClearSelection();
            var all = LazyManager<BuildingManager>.Current.GetAll<Rail>();
            for (var i = 0; i < all.Count; i++)
            {
                all[i].SetTint(null);
            }

            LazyManager<WhiteMode>.Current.Release();
            LazyManager<ToolHintManager>.Current.Hide();
            return true;
        }

        public bool OnUpdate()
        {
            var railUnderCursor = ObjectRaycaster.Get<Rail>();
            // All selection, cost and hint work runs only on this change, not every frame.
            var railChanged = _rail != railUnderCursor;
            if (railChanged)
            {
                ClearSelection();
                if (railUnderCursor != null)
                {
                    // Shift limits the target to the hovered rail, instead of the set the node
                    // selector builds.
                    if (InputHelper.Shift)
                    {
                        _targets.Add(railUnderCursor);
                    }
                    else
                    {
                        Select(railUnderCursor);
                    }
                }

                _rail = railUnderCursor;
                _cost = 0.0;
                for (var i = 0; i < _targets.Count; i++)
                {
                    _cost += _targets[i].ElectrificationPrice;
                }

                if (_targets.Count > 0)
                {
                    LazyManager<ToolHintManager>.Current.ShowLegacy(GetTooltipWorldPosition(), _cost);
                }
                else
                {
                    LazyManager<ToolHintManager>.Current.Hide();
                }
            }

            if (_targets.Count > 0)
            {
                // The next mode cycles through three values from the first target's mode, so a
                // value of 2 wraps to 0. All targets get this same mode.
                var railElectrificationMode = (RailElectrificationMode) ((int) (_targets[0].ElectrificationMode + 1) % 3);
                if (InputHelper.WorldMouseUp)
                {
                    if (_targets.Count > 0 && ToolHelper.Execute(_cost, BudgetItem.Buildings, GetTooltipWorldPosition(),
                            R.Audio.BuildSmall.Value, R.Audio.BuildBlocked.Value))
                    {
                        for (var j = 0; j < _targets.Count; j++)
                        {
                            _targets[j].ElectrificationMode = railElectrificationMode;
                        }
                    }

                    // Clearing _rail makes the next update treat the same rail as new. That
                    // rebuilds the targets and restores tints and cost from the updated modes.
                    _rail = null;
                }
                else if (railChanged)
                {
                    // Preview tint shows the mode the click would apply: blocked for None, allowed
                    // otherwise.
                    var tintColor = GetTintColor(railElectrificationMode);
                    for (var k = 0; k < _targets.Count; k++)
                    {
                        _targets[k].SetTint(tintColor, true);
                    }
                }
            }

            return false;
        }

        private void ClearSelection()
        {
            for (var i = 0; i < _targets.Count; i++)
            {
                SetDefaultTint(_targets[i]);
            }

            _targets.Clear();
        }

        private Color GetTintColor(RailElectrificationMode electrificationMode)
        {
            if (electrificationMode != RailElectrificationMode.None)
            {
                return GameColors.BuildAllowedTintColor;
            }

            return GameColors.BuildBlockedTintColor;
        }

        private Vector3 GetTooltipWorldPosition()
        {
            // Without a hovered rail, the hint is placed at the zero vector.
            if (!(_rail != null))
            {
                return default;
            }

            return _rail.transform.position + new Vector3(0f, 2f, 0f);
        }

        private void Select(Rail rail)
        {
            using var pooledList = PooledList<TrackConnection>.Take();
            // The selector fills the pooled list with track connections, and the track of each is
            // cast to Rail. The list returns to the pool when the method exits.
            RailElectrificationTrackNodeSelector.Current.Select(rail,
                pooledList);
            foreach (var trackConnection in pooledList)
            {
                _targets.Add((Rail) trackConnection.Track);
            }
        }

        private void SetDefaultTint(Rail rail)
        {
            rail.SetTint(GetTintColor(rail.ElectrificationMode), false);
        }
    }
}
