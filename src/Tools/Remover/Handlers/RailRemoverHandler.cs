/*
 * Ties the track remover logic to rails. It matches Rail components and passes both lists,
 * unchanged, to RailRebuilder.Current for rebuilding or immediate removal.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tools.Remover.Handlers {
    public class RailRemoverHandler : TrackRemoverHandler<Rail> {
        public override bool Match(Component target) => target is Rail;

        protected override void Rebuild(List<Rail> tracksToBuild, List<Rail> tracksToRemove) =>
            RailRebuilder.Current.Rebuild(tracksToBuild, tracksToRemove);

        protected override bool TryRemoveImmediately(List<Rail> targets) =>
            RailRebuilder.Current.TryRemoveImmediately(targets);
    }
}
