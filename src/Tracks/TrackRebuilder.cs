/*
 * Plans a batch of track builds and removals, then optionally applies it. Planning looks up joints
 * of built tracks through TrackJointManager, and joints of tracks being built in this batch
 * through a temporary TrackJointCollection. It collects neighbouring tracks for the subclass's
 * Invalidate, which may plan further builds or removals through Build and Remove.
 * TryRebuildImmediately applies the plan: if any planned removal is not safe it removes the
 * planned builds and returns false; otherwise it removes first and then builds. Per-batch state is
 * cleared in a finally block.
 */
namespace QuateRel.Tracks
{
	using QuateRel.Buildings;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Assertions;

	public abstract class TrackRebuilder<T, TTrack> : LazyManager<T>
		where T : TrackRebuilder<T, TTrack>, new()
		where TTrack : Track
	{
		public void Rebuild(List<TTrack> tracksToBuild, List<TTrack> tracksToRemove)
		{
			// The inputs are copied into pooled lists, and the caller's lists are cleared so they
			// can receive the planned output.
			using var t1 = PooledList<TTrack>.Take();
			using var t2 = PooledList<TTrack>.Take();

			t1.AddRange(tracksToBuild);
			t2.AddRange(tracksToRemove);

			tracksToBuild.Clear();
			tracksToRemove.Clear();

			Rebuild(t1, t2, tracksToBuild, tracksToRemove);
		}

		public bool TryBuildImmediately(TTrack trackToBuild, BuildStrategy buildStrategy = null)
		{
			using var tracksToBuild = PooledList<TTrack>.Take();
			using var tracksToRemove = PooledList<TTrack>.Take();

			tracksToBuild.Add(trackToBuild);

			return TryRebuildImmediately(tracksToBuild, tracksToRemove, buildStrategy);
		}

		public bool TryRebuildImmediately(List<TTrack> tracksToBuild, List<TTrack> tracksToRemove, BuildStrategy buildStrategy = null)
		{
			// After this call the two lists hold the planned result, which may include tracks
			// added during invalidation.
			Rebuild(tracksToBuild, tracksToRemove);

			foreach (var track in tracksToRemove)
			{
				if (!track.CanBeRemovedSafe)
				{
					foreach (var otherTrack in tracksToBuild)
					{
						// Only the planned builds have Remove(true) called. Nothing in
						// tracksToRemove is touched.
						otherTrack.Remove(true);
					}

					return false;
				}
			}

			foreach (var track in tracksToRemove)
			{
				track.Remove(true);
			}

			foreach (var track in tracksToBuild)
			{
				track.Build(track.Position, buildStrategy);
			}

			return true;
		}

		public bool TryRemoveImmediately(List<TTrack> tracksToRemove, BuildStrategy buildStrategy = null)
		{
			using var tracksToBuild = PooledList<TTrack>.Take();
			// An empty build list makes this a removal-only rebuild.
			return TryRebuildImmediately(tracksToBuild, tracksToRemove, buildStrategy);
		}

		protected readonly TrackJointCollection _joints = new();
		protected readonly HashSet<TTrack> _removedTracks = new();

		protected readonly UniqueList<TTrack> _tracksToInvalidate = new();
		/// <summary>
		/// During Rebuild these point at the caller's output lists, and they are not reset
		/// afterwards.
		/// </summary>
		protected List<TTrack> _outputTracksToBuild = new();
		protected List<TTrack> _outputTracksToRemove = new();

		protected void Build(TTrack track)
		{
			if (track.IsBuilt)
			{
				throw new InvalidOperationException("Track already built.");
			}

			// The joints are indexed so that later lookups in the same batch find this unbuilt
			// track.
			_joints.Add(track);
			_outputTracksToBuild.Add(track);
		}

		protected void BuildAndInvalidate(TTrack track)
		{
			Build(track);
			_tracksToInvalidate.Add(track);
		}

		protected TTrack GetConnectedTrack(TTrack track, TrackJoint joint, bool? invalidateConnectedTracks = null)
		{
			using var connectedTracks = PooledUniqueList<TTrack>.Take();

			TrackJointManager.Current.GetConnectedTrack(joint, track.Position, connectedTracks);
			TTrack builtConnectedTrack = default;

			for (int i = 0; i < connectedTracks.Count; i++)
			{
				var connectedTrack = connectedTracks[i];

				if (connectedTrack == null || !connectedTrack.IsBuilt)
				{
					throw new InvalidOperationException();
				}

				// The first built neighbour that is not being removed in this batch wins. Any
				// neighbour that is null or not built throws above.
				if (!_removedTracks.Contains(connectedTrack))
				{
					// Found an outer track.
					builtConnectedTrack = connectedTrack;
					break;
				}
			}

			// When no flag is given, all neighbours are invalidated only for an unbuilt track,
			// which covers new builds. Removals pass true.
			if (invalidateConnectedTracks ?? !track.IsBuilt)
			{
				for (int i = 0; i < connectedTracks.Count; i++)
				{
					_tracksToInvalidate.Add(connectedTracks[i]);
				}
			}

			if (builtConnectedTrack != null)
			{
				return builtConnectedTrack;
			}

			// With no surviving built neighbour, a joint of a track planned in this batch is
			// tried, and null is returned if there is none.
			var connectedJoint = _joints.GetConnectedJoint(joint, track.Position);

			if (connectedJoint != null)
			{
				// Found a joint being built now.
				return (TTrack)connectedJoint.Track;
			}
			else
			{
				return null;
			}
		}

		protected bool IsRemoved(TTrack track)
		{
			return _removedTracks.Contains(track);
		}

		protected void Rebuild(List<TTrack> inputTracksToBuild, List<TTrack> inputTracksToRemove, List<TTrack> outputTracksToBuild, List<TTrack> outputTracksToRemove)
		{
			try
			{
				_outputTracksToBuild = outputTracksToBuild;
				_outputTracksToRemove = outputTracksToRemove;

				// Build selected tracks.
				foreach (var track in inputTracksToBuild)
				{
					// Builds go first, so their joints are indexed before the removals look for
					// neighbours.
					BuildAndInvalidate(track);
				}

				// Remove selected tracks.
				foreach (var track in inputTracksToRemove)
				{
					foreach (var joint in track.Joints)
					{
						// This call is made only for its side effect of queuing every neighbour of
						// the removed track for invalidation.
						GetConnectedTrack(track, joint, true);
					}

					Remove(track);
				}

				// Invalidate affected tracks.
				for (var i = 0; i < _tracksToInvalidate.Count; i++)
				{
					// The loop uses an index so that tracks queued by Invalidate itself are
					// processed too.
					var track = _tracksToInvalidate[i];

					// Could have changed since then.
					if (!IsRemoved(track))
					{
						Invalidate(track);
					}
				}
			}
			finally
			{
				// Clear disposes the batch's pooled joint lists.
				_joints.Clear();
				_tracksToInvalidate.Clear();
				_removedTracks.Clear();
			}
		}

		protected void Remove(TTrack track)
		{
			// Removing a track twice only logs a warning.
			if (!_removedTracks.Add(track))
			{
				Debug.LogWarning("Already removed.");
				return;
			}

			if (!track.IsBuilt)
			{
				// An unbuilt track was planned in this batch, so it is unindexed and dropped from
				// the build output instead of being queued for removal.
				_joints.Remove(track);

				if (!_outputTracksToBuild.Remove(track))
				{
					Debug.LogWarning("Nothing to remove.");
				}

				track.Remove(true);
			}
			else
			{
				// A built track is only queued here. TryRebuildImmediately performs the actual
				// removal.
				_outputTracksToRemove.Add(track);
			}
		}

		protected abstract void Invalidate(TTrack wrapper);
	}
}
