/*
 * A point on a track connection, given as a connection, an index and a parameter that ToWorldPoint
 * passes to Connection.Evaluate.
 */
namespace QuateRel.Tracks
{
	using UnityEngine;

	public struct TrackPosition
	{
		public TrackConnection Connection;
		public int ConnectionIndex;
		public float Position;

		public TrackPosition(TrackConnection connection, float position)
		{
			Connection = connection;
			// The two-argument form fixes ConnectionIndex at 0.
			ConnectionIndex = 0;
			Position = position;
		}

		public TrackPosition(TrackConnection connection, int connectionIndex, float position)
		{
			Connection = connection;
			ConnectionIndex = connectionIndex;
			Position = position;
		}

		public Vector3 ToWorldPoint()
		{
			return Connection.Evaluate(Position);
		}
	}
}
