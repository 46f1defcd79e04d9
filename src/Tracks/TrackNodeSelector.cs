/*
 * Collects the unbranched chain of connections around a track's first connection in a canonical
 * order. It walks backward from the first connection, reverses those results and appends the
 * start, then walks forward unless the backward walk closed a loop. The whole chain is flipped
 * when its smallest connection, ordered by track id then index, does not have index 0. For loops,
 * the list is finally rotated to begin at the smallest loop-origin connection.
 */
namespace QuateRel.Tracks
{
	using System;
	using System.Collections.Generic;

	public abstract class TrackNodeSelector<TTrack>
		where TTrack : Track
	{
		public virtual void Select(TTrack track, List<TrackConnection> result)
		{
			var firstConnection = track.GetConnection(0);
			var minConnection = firstConnection;
			var isLoop = Select(firstConnection, false, ref minConnection, result);

			result.Reverse();
			result.Add(firstConnection);

			if (!isLoop)
			{
				// The forward walk appends after the start, so result reads from the backward end
				// to the forward end.
				Select(firstConnection, true, ref minConnection, result);
			}

			if (minConnection.Index != 0)
			{
				// Each connection is replaced by its InnerConnection and the order is reversed.
				// The chosen direction then depends on the minimum connection, not on which track
				// the selection started from.
				for (var i = 0; i < result.Count; i++)
				{
					result[i] = result[i].InnerConnection;
				}

				result.Reverse();
			}

			if (isLoop)
			{
				TrackConnection loopConnection = null;
				int loopConnectionIndex = 0;

				for (var i = 0; i < result.Count; i++)
				{
					var connection = result[i];
					
					if (IsLoopOrigin((TTrack)connection.Track))
					{
						if (loopConnection == null || Compare(connection, loopConnection))
						{
							loopConnection = connection;
							loopConnectionIndex = i;
						}
					}
				}

				// The list is rotated left by the origin's index. For example, with 5 items and
				// index 2 the order becomes 2, 3, 4, 0, 1. When no track is a loop origin the
				// index stays 0 and nothing rotates.
				if (loopConnectionIndex > 0)
				{
					using var tmp = PooledList<TrackConnection>.Take();

					for (int i = 0; i < result.Count; i++)
					{
						tmp.Add(result[(i + loopConnectionIndex) % result.Count]);
					}

					result.Clear();
					result.AddRange(tmp);
				}
			}
		}

		protected virtual bool IsLoopOrigin(TTrack track) => false;
		protected virtual bool IsValid(TTrack track) => true;

		/// <summary>
		/// Returns true when min orders before max, by track id first and then by connection index.
		/// </summary>
		private bool Compare(TrackConnection min, TrackConnection max)
		{
			var minId = min.Track.Id;
			var maxId = max.Track.Id;
			return minId < maxId || (minId == maxId && min.Index < max.Index);
		}

		private bool Select(TrackConnection connection, bool forward, ref TrackConnection minConnection, List<TrackConnection> result)
		{
			var track = (TTrack)connection.Track;

			// An invalid start track adds nothing and reports no loop.
			if (!IsValid(track))
			{
				return false;
			}

			var testConnection = connection;
			var testTrack = track;

			while (true)
			{
				var innerConnections = forward ? testConnection.InnerConnection.OuterConnections : testConnection.OuterConnections;

				// The walk stops at any junction: when the current connection does not have
				// exactly one neighbour, or that neighbour does not have exactly one outer
				// connection.
				if (innerConnections.Count != 1)
				{
					break;
				}

				var nextConnection = innerConnections[0];

				if (nextConnection.OuterConnections.Count != 1)
				{
					break;
				}

				testConnection = forward ? nextConnection : nextConnection.InnerConnection;
				testTrack = (TTrack)testConnection.Track;
				
				// Reaching the starting connection again means the chain is a closed loop. The
				// start itself is not appended a second time.
				if (testConnection == connection)
				{
					return true;
				}

				if (!IsValid(testTrack))
				{
					break;
				}
				else
				{
					result.Add(testConnection);

					if (Compare(testConnection, minConnection))
					{
						minConnection = testConnection;
					}
				}
			}

			return false;
		}
	}
}
