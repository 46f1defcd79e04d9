/*
 * Ties the track remover logic to conveyors. It matches Conveyor components and passes the lists
 * of tracks to build and to remove, unchanged, to ConveyorRebuilder.Current for rebuilding or
 * immediate removal.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Tools.Remover.Handlers {
    public class ConveyorRemoverHandler : TrackRemoverHandler<Conveyor> {
        public override bool Match(Component target) => target is Conveyor;

        protected override void Rebuild(List<Conveyor> tracksToBuild, List<Conveyor> tracksToRemove) =>
            ConveyorRebuilder.Current.Rebuild(tracksToBuild, tracksToRemove);

        protected override bool TryRemoveImmediately(List<Conveyor> targets) =>
            ConveyorRebuilder.Current.TryRemoveImmediately(targets);
    }
}
