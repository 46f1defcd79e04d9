/*
 * Reverses the direction of conveyor belt paths. Hovering picks the conveyor connection under the
 * mouse ray, and CaptureAll follows its path outward from both ends. Each reachable, mutable
 * conveyor path is collected into _paths and tinted. A world click flips every path captured in
 * the previous frame and notifies its track. Moving off conveyors releases and untints them.
 * _paths carries the highlight from one frame to the next.
 */
using System.Collections.Generic;
using System.Linq;
using QuateRel.Audio;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;
using QuateRel.UI;
using UnityEngine;

namespace QuateRel.Tools
{
	public class ConveyorFlipperTool : ITool
    {
        private readonly List<TrackPath> _paths = new List<TrackPath>();

        #region IToolBehavior members

        public void Activate()
        {
        }

        public bool Deactivate(bool soft)
        {
            ReleaseAll();
            return true;
        }

        public bool OnUpdate()
        {
            // Runs before hover detection, so the flip acts on the set captured and shown last
            // frame.
            if (InputHelper.WorldMouseDown)
                FlipAll();

            TrackPath path = null;

            var conveyor = VoxelRaycaster.GetBuilding<Conveyor>(Input.mousePosition, false);
            if (conveyor != null)
            {
                var connection = conveyor.GetConnection(Camera.main.ScreenPointToRay(Input.mousePosition));
                if (connection != null)
                    path = connection.Path;
            }

            if (path != null)
            {
                // Capture is only redone when the hovered path is outside the current set, so
                // moving along an already captured run keeps it as it is.
                if (!_paths.Contains(path))
                    CaptureAll(path);
            }
            else
                ReleaseAll();

            if (_paths.Count > 0)
                Manager<CursorManager>.Current.SetCursor(Cursors.Pointer);

            return false;
        }

        #endregion IToolBehavior members

        #region Utility methods

        private void CaptureAll(TrackPath path)
        {
            // Clears old tints before the new walk starts.
            ReleaseAll();
            // Walks outward from both ends of the hovered path.
            CaptureRecursive(true, path.Connection1);
            CaptureRecursive(true, path.Connection2);
        }

        private void CaptureRecursive(bool firstCall, TrackConnection connection)
        {
            var conveyor = connection.Track as Conveyor;
            if (conveyor == null)
                return;

            // Immutable conveyors stop the walk, and their paths are neither tinted nor flipped.
            if (conveyor.IsImmutable())
                return;

            var path = connection.Path;
            // Both starting calls land on the same path, so the second one finds it already
            // captured. firstCall lets that call keep walking from its own end. A revisit during
            // recursion returns here, which ends the walk on loops.
            if (!_paths.Contains(path))
            {
                _paths.Add(path);
                conveyor.SetBeltTint(path, GameColors.BuildAllowedTintColor);
            }
            else if (!firstCall)
                return;

            // Continues only through an end with exactly one outer connection, so branching ends
            // stop the run. Of that neighbour, only a candidate whose IsStart differs from this
            // end's is followed.
            if (connection.OuterConnections.Count == 1)
                foreach (var candidate in connection.OuterConnections)
                {
                    if (connection.IsStart != candidate.IsStart)
                        CaptureRecursive(false, candidate.InnerConnection);
                }
        }

        private void FlipAll()
        {
            // Copied first because ReleaseAll clears _paths.
            var tmp = _paths.ToList();
            ReleaseAll();

            foreach (var path in tmp)
            {
                path.IsFlipped = !path.IsFlipped;
                path.Track.OnPathFlipped();
            }

            // The click sound plays only when at least one path was flipped.
            if (tmp.Count > 0)
                Manager<SoundManager>.Current.PlayOnce(R.Audio.Click);
        }

        private void ReleaseAll()
        {
            foreach (var path in _paths)
            {
                if (path.Track is Conveyor conveyor)
                    conveyor.SetBeltTint(path);
            }

            _paths.Clear();
        }

        #endregion Utility methods
    }
}
