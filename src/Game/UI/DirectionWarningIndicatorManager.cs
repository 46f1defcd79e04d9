using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Game.UI
{
    /// <summary>
    /// Shows a warning marker where two conveyors run head-on into each other: a conveyor end
    /// into which cargo flows, joined only to other ends into which cargo also flows. Conveyors
    /// whose connections changed are marked dirty and checked again at the end of the frame.
    /// </summary>
    public class DirectionWarningIndicatorManager : LazyManager<DirectionWarningIndicatorManager>
    {
        private readonly HashSet<Conveyor> _dirty = new HashSet<Conveyor>();
        private readonly List<Conveyor> _toInvalidate = new List<Conveyor>();

        public void MarkDirty(Conveyor conveyor)
        {
            _dirty.Add(conveyor);
        }

        protected override void OnLateUpdate()
        {
            if (_dirty.Count == 0)
            {
                return;
            }

            // Copied first: invalidating may mark neighbours dirty for the next frame.
            _toInvalidate.AddRange(_dirty);
            _dirty.Clear();
            foreach (var conveyor in _toInvalidate)
            {
                // A conveyor destroyed since it was marked is still visited, so its markers go
                // with it.
                if ((object)conveyor != null)
                {
                    Invalidate(conveyor);
                }
            }

            _toInvalidate.Clear();
        }

        /// <summary>
        /// Cargo flows out of a path at its end connection, the one that is not a start. An end
        /// whose every neighbour at that point is also an end is a head-on meeting.
        /// </summary>
        private static bool IsHeadOn(ConveyorConnection connection)
        {
            if (connection.IsStart || connection.OuterConnectionCount == 0)
            {
                return false;
            }

            for (var i = 0; i < connection.OuterConnectionCount; i++)
            {
                if (connection.GetOuterConnection(i).IsStart)
                {
                    return false;
                }
            }

            return true;
        }

        private static void Invalidate(Conveyor conveyor)
        {
            for (var i = 0; i < conveyor.ConnectionCount; i++)
            {
                var connection = conveyor.GetConnection(i);
                var show = conveyor.IsBuilt && !conveyor.IsDestroyed && IsHeadOn(connection);
                if (show && connection.DirectionWarningIndicator == null)
                {
                    var indicator = Object.Instantiate(R.Game.UI.DirectionWarningIndicator);
                    indicator.transform.position = connection.Position;
                    connection.DirectionWarningIndicator = indicator;
                }
                else if (!show && connection.DirectionWarningIndicator != null)
                {
                    Object.Destroy(connection.DirectionWarningIndicator.gameObject);
                    connection.DirectionWarningIndicator = null;
                }
            }
        }
    }
}
