/*
 * Selects the run of connected rails to electrify together. Select stores the start rail's
 * electrification mode before running the base selection, and IsValid accepts only rails with that
 * same mode. Turns are marked as loop origins. The mode lives in a field of the single shared
 * instance, so it only holds for the Select call in progress.
 */
using System.Collections.Generic;
using QuateRel;

namespace QuateRel.Tracks.Rails
{
	public class RailElectrificationTrackNodeSelector : TrackNodeSelector<Rail>
	{
		public static RailElectrificationTrackNodeSelector Current { get; private set; } = new RailElectrificationTrackNodeSelector();

		private RailElectrificationMode _electrificationMode;

		public override void Select(Rail track, List<TrackConnection> result)
		{
			this._electrificationMode = track.ElectrificationMode;
			base.Select(track, result);
		}

		protected override bool IsLoopOrigin(Rail track)
		{
			return track.Type == RailType.TurnRight || track.Type == RailType.TurnLeft;
		}

		protected override bool IsValid(Rail track)
		{
			return track.ElectrificationMode == this._electrificationMode;
		}
	}
}
