/*
 * Describes one joint of a track: its local offset, direction, optional connection index, and
 * whether it can connect.
 */
namespace QuateRel.Tracks
{
	using UnityEngine;

	public class TrackJointInfo
	{
		public TrackJointInfo(Vector3 localPosition, Vector3 direction, int? connectionIndex = default, bool? connectable = default)
		{
			LocalPosition = localPosition;
			Direction = direction;
			ConnectionIndex = connectionIndex;
			// Unless set explicitly, Connectable follows whether a connection index was given. For
			// example, new(pos, dir, 2) is connectable and new(pos, dir) is not.
			Connectable = connectable ?? connectionIndex != null;
		}

		public bool Connectable { get; private set; }
		public int? ConnectionIndex { get; private set; }
		public Vector3 Direction { get; private set; }
		public Vector3 LocalPosition { get; private set; }
	}
}
