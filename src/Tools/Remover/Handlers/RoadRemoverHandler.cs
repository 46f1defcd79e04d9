/*
 * Ties the track remover logic to roads. It matches Road components and passes both lists,
 * unchanged, to RoadRebuilder.Current for rebuilding or immediate removal.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tools.Remover.Handlers {
    public class RoadRemoverHandler : TrackRemoverHandler<Road> {
        public override bool Match(Component target) => target is Road;

        protected override void Rebuild(List<Road> tracksToBuild, List<Road> tracksToRemove) =>
            RoadRebuilder.Current.Rebuild(tracksToBuild, tracksToRemove);

        protected override bool TryRemoveImmediately(List<Road> targets) =>
            RoadRebuilder.Current.TryRemoveImmediately(targets);
    }
}
