/*
 * Indexes track joints by their world position snapped to a half-unit grid, so that joints of
 * different tracks meeting at one point share a bucket. Add and Remove keep the buckets in step
 * with a set of registered tracks. Both lookups compute the same snapped key from a joint's
 * position and scan that bucket for a joint that has the same asset id, is opposite, and where at
 * least one side is connectable. Bucket lists come from a pool and are also kept in a side list,
 * so Clear can dispose every one of them.
 */
namespace QuateRel.Tracks
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class TrackJointCollection
	{
		public void Add(Track track)
		{
			// A duplicate track throws before any bucket is touched, so a track's joints are never
			// indexed twice.
			if (!_tracks.Add(track))
			{
				throw new InvalidOperationException("Can't add twice.");
			}

			foreach (var joint in track.Joints)
			{
				// The key is the track position plus the joint's local offset. Remove recomputes
				// it the same way, so a track's position must not change between Add and Remove or
				// its joints will not be found.
				var key = GetKey(track.Position + joint.LocalPosition);

				if (!_joints.TryGetValue(key, out PooledList<TrackJoint> joints))
				{
					// The first joint at a key gets a pooled list through Take, which also records
					// it for disposal in Clear.
					_joints[key] = joints = Take();
				}

				joints.Add(joint);
			}
		}

		public void Clear()
		{
			_tracks.Clear();
			_joints.Clear();

			// The dictionary is emptied before the lists are disposed, so no bucket is left
			// pointing at a disposed list.
			foreach (var joints in _pooledLists)
			{
				joints.Dispose();
			}

			_pooledLists.Clear();
		}

		public TrackJoint GetConnectedJoint(TrackJoint joint, Xyz position)
		{
			var key = GetKey(joint.GetPosition(position));

			// This returns the first joint in the bucket that passes all three checks, or null if
			// there is no bucket at that key or nothing in it matches.
			if (_joints.TryGetValue(key, out PooledList<TrackJoint> joints))
			{
				foreach (var otherJoint in joints)
				{
					if (joint.Track.AssetId == otherJoint.Track.AssetId)
					{
						if (joint.Connectable || otherJoint.Connectable)
						{
							if (joint.IsOpposite(otherJoint))
							{
								return otherJoint;
							}
						}
					}
				}
			}

			return null;
		}

		public T GetConnectedTrack<T>(TrackJoint joint, Xyz position, UniqueList<T> result = null)
			where T : Track
		{
			var key = GetKey(joint.GetPosition(position));
			var firstTrack = default(T);

			if (_joints.TryGetValue(key, out PooledList<TrackJoint> joints))
			{
				foreach (var otherJoint in joints)
				{
					if (joint.Track.AssetId == otherJoint.Track.AssetId)
					{
						if (joint.Connectable || otherJoint.Connectable)
						{
							if (joint.IsOpposite(otherJoint))
							{
								// The cast throws InvalidCastException if the matching track is
								// not a T.
								var track = (T)otherJoint.Track;

								if (firstTrack == null)
								{
									firstTrack = track;
								}

								// The first match is the return value, and every match is also
								// appended to result when one is given.
								result?.Add(track);
							}
						}
					}
				}
			}

			return firstTrack;
		}

		public void Remove(Track track)
		{
			// A track that was never added, or was already removed, throws here. A joint missing
			// from its bucket throws below.
			if (!_tracks.Remove(track))
			{
				throw new InvalidOperationException("Can't remove twice.");
			}

			foreach (var joint in track.Joints)
			{
				if (!_joints.TryGetValue(GetKey(track.Position + joint.LocalPosition), out PooledList<TrackJoint> joints))
				{
					throw new InvalidOperationException();
				}

				// A bucket emptied here stays in the dictionary until Clear.
				if (!joints.Remove(joint))
				{
					throw new InvalidOperationException();
				}
			}
		}

		/// <summary>
		/// The position is doubled, rounded and halved. For example, (1.3, 0, 2.76) becomes (2.6,
		/// 0, 5.52), rounds to (3, 0, 6), and gives the key (1.5, 0, 3). Small float differences at
		/// a shared endpoint therefore yield equal keys.
		/// </summary>
		private Vector3 GetKey(Vector3 position) => ((position * 2).Round() / 2);

		private PooledList<TrackJoint> Take()
		{
			var pooledList = PooledList<TrackJoint>.Take();
			_pooledLists.Add(pooledList);
			return pooledList;
		}

		private readonly Dictionary<Vector3, PooledList<TrackJoint>> _joints = new();
		private readonly List<PooledList<TrackJoint>> _pooledLists = new();
		private readonly HashSet<Track> _tracks = new();
	}
}
