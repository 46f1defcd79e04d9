/*
 * Holds one TrackJointCollection for all registered tracks. Registering a track twice, or
 * unregistering one that is not registered, throws from that collection.
 */
using System.Collections.Generic;

namespace QuateRel.Tracks
{
	public class TrackJointManager : LazyManager<TrackJointManager>
	{
		public T GetConnectedTrack<T>(TrackJoint joint, Xyz position, UniqueList<T> result = null)
			where T : Track => _joints.GetConnectedTrack(joint, position, result);

		public void Register(Track track) => _joints.Add(track);
		public void Unregister(Track track) => _joints.Remove(track);

		private readonly TrackJointCollection _joints = new();
	}
}
