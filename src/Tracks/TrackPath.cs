/*
 * A single curve through a track between two connections, together with the units currently on it.
 * Initialize must be called before the other members and throws if any argument is null. Evaluate
 * maps t from 0 to 1 onto the curve in local space, reversed when IsFlipped is set, then into
 * world space through the track's EvaluateMatrix. InverseEvaluate finds the nearest t by sampling.
 */
namespace QuateRel.Tracks
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class TrackPath
	{
		public int Index { get; private set; }
		public bool IsFlipped { get => _isFlipped; set => _isFlipped = value; }
		public TrackConnection Connection1 { get; private set; }
		public TrackConnection Connection2 { get; private set; }

		public Curve Curve {
			get => _curve;
			private set => _curve = value;
		}

		public int UnitCount => _units.Count;

		public Track Track {
			get => _track;
			private set => _track = value;
		}

		public virtual void AddUnit(TrackUnit unit)
		{
			// AddUnit and RemoveUnit adjust the track's UnitCount together with the list.
			_units.Add(unit);
			Track.UnitCount++;
		}

		public bool ContainsUnit(TrackUnit unit)
		{
			return _units.Contains(unit);
		}

		public void DrawGizmos(Color color1, Color color2)
		{
			Curve.DrawGizmos(Track.transform, color1, color2, Track.CurveOffset);
		}

		public Vector3 Evaluate(float t)
		{
			// When flipped, t is mirrored. For example, t = 0.25 samples the curve at 0.75.
			return _track.EvaluateMatrix.MultiplyPoint3x4(_curve.EvaluateLocal(_isFlipped ? 1 - t : t));
		}

		public TrackUnit GetUnit(int index)
		{
			return _units[index];
		}

		public void Initialize(int index, Track track, Curve curve, TrackConnection connection1, TrackConnection connection2)
		{
			if (track == null || curve == null || connection1 == null || connection2 == null)
			{
				throw new ArgumentNullException();
			}

			Index = index;
			Track = track;
			Curve = curve;
			Connection1 = connection1;
			Connection2 = connection2;
		}

		public float InverseEvaluate(Vector3 worldPoint)
		{
			var minDistance = float.MaxValue;
			var minT = 0f;

			// The curve is sampled every 0.02 along t, about 51 points, and the t of the closest
			// sample is returned. Results are therefore only as fine as 0.02, and because of <= a
			// tie picks the later sample.
			for (var t = 0f; t <= 1f; t += .02f)
			{
				var distance = Vector3.Distance(worldPoint, Evaluate(t));

				if (distance <= minDistance)
				{
					minDistance = distance;
					minT = t;
				}
			}

			return minT;
		}

		public virtual void RemoveUnit(TrackUnit unit)
		{
			_units.Remove(unit);
			Track.UnitCount--;
		}

		private Curve _curve;
		private bool _isFlipped;
		private Track _track;
		private readonly List<TrackUnit> _units = new(2);
	}
}
