/*
 * Registry of rail geometry per RailType: the lofting curve and grid size of each of the 14
 * registered types, plus joints derived lazily from each curve's ends. It also builds rail
 * instances from assets. GetSize, GetLofterCurve and GetJoints index the table filled in
 * OnInitialize. They work only after initialization and throw KeyNotFoundException for a type not
 * listed there, such as Unknown.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Lofting;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tracks.Rails
{
	public class RailManager : TrackManager<RailManager, Rail, RailType>
	{
		private readonly Dictionary<RailType, RailInfo> _info = new Dictionary<RailType, RailInfo>();

		/// <summary>
		/// Built once per rail type on first request by the factory set in OnInitialize.
		/// </summary>
		private readonly LazyDictionary<RailType, TrackJointInfo[]> _joints = new LazyDictionary<RailType, TrackJointInfo[]>();

		protected override void OnInitialize()
		{
			base.OnInitialize();
			this._joints.ValueFactory = delegate(RailType railType)
			{
				Curve lofterCurve = this.GetLofterCurve(railType);
				TrackJointInfo jointBack;
				// The back joint sits at the curve start and points against the starting tangent;
				// the front joint sits at the end and points along the ending tangent. Index 0 or
				// 1 is attached to each.
				Vector3 point = lofterCurve.EvaluateLocal(0f);
				Vector3 front = lofterCurve.EvaluateTangent(0f).WithY(0f, true);
				// The tangent is flattened, snapped by Round and normalized again, since snapping
				// can change its length.
				front = front.normalized.Round();
				jointBack = new TrackJointInfo(point, -front.normalized, new int?(0), null);
				TrackJointInfo jointFront;
				Vector3 point2 = lofterCurve.EvaluateLocal(1f);
				front = lofterCurve.EvaluateTangent(1f).WithY(0f, true);
				front = front.normalized.Round();
				jointFront = new TrackJointInfo(point2, front.normalized, new int?(1), null);
				return new TrackJointInfo[]
				{
					jointBack,
					jointFront
				};
			};
			this._info.Add(RailType.Straight, new RailInfo
			{
				LofterCurve = R.Curves.Rails.Straight,
				Size = new Xyz(2, 3, 1)
			});
			this._info.Add(RailType.StraightSlope, new RailInfo
			{
				LofterCurve = R.Curves.Rails.StraightSlope,
				Size = new Xyz(2, 4, 2)
			});
			this._info.Add(RailType.StraightSlopeIn, new RailInfo
			{
				LofterCurve = R.Curves.Rails.StraightSlopeIn,
				Size = new Xyz(2, 4, 3)
			});
			this._info.Add(RailType.StraightSlopeOut, new RailInfo
			{
				LofterCurve = R.Curves.Rails.StraightSlopeOut,
				Size = new Xyz(2, 4, 3)
			});
			this._info.Add(RailType.StraightSlopeInOut, new RailInfo
			{
				LofterCurve = R.Curves.Rails.StraightSlopeInOut,
				Size = new Xyz(2, 4, 4)
			});
			this._info.Add(RailType.StraightCap, new RailInfo
			{
				LofterCurve = R.Curves.Rails.StraightCap,
				Size = new Xyz(2, 3, 1)
			});
			this._info.Add(RailType.Diagonal, new RailInfo
			{
				LofterCurve = R.Curves.Rails.Diagonal,
				Size = new Xyz(3, 3, 3)
			});
			this._info.Add(RailType.DiagonalSlope, new RailInfo
			{
				LofterCurve = R.Curves.Rails.DiagonalSlope,
				Size = new Xyz(4, 4, 4)
			});
			this._info.Add(RailType.DiagonalSlopeIn, new RailInfo
			{
				LofterCurve = R.Curves.Rails.DiagonalSlopeIn,
				Size = new Xyz(5, 4, 5)
			});
			this._info.Add(RailType.DiagonalSlopeOut, new RailInfo
			{
				LofterCurve = R.Curves.Rails.DiagonalSlopeOut,
				Size = new Xyz(5, 4, 5)
			});
			this._info.Add(RailType.DiagonalSlopeInOut, new RailInfo
			{
				LofterCurve = R.Curves.Rails.DiagonalSlopeInOut,
				Size = new Xyz(6, 4, 6)
			});
			this._info.Add(RailType.DiagonalCap, new RailInfo
			{
				LofterCurve = R.Curves.Rails.DiagonalCap,
				Size = new Xyz(3, 3, 3)
			});
			this._info.Add(RailType.TurnRight, new RailInfo
			{
				LofterCurve = R.Curves.Rails.TurnRight,
				Size = new Xyz(3, 3, 4)
			});
			this._info.Add(RailType.TurnLeft, new RailInfo
			{
				LofterCurve = R.Curves.Rails.TurnLeft,
				Size = new Xyz(3, 3, 4)
			});
		}

		public Xyz GetSize(RailType railType)
		{
			return this._info[railType].Size;
		}

		public Curve GetLofterCurve(RailType railType)
		{
			return this._info[railType].LofterCurve;
		}

		public Curve[] GetPathCurves(RailType railType)
		{
			Curve lofterCurve = this.GetLofterCurve(railType);
			// Uses Unity's null check, so a destroyed or unassigned curve yields an empty array.
			if (!(lofterCurve != null))
			{
				return new Curve[0];
			}
			return new Curve[] { lofterCurve };
		}

		public TrackJointInfo[] GetJoints(RailType railType)
		{
			return this._joints[railType];
		}

		protected override Rail GetAssetInternal(int assetId, BuildingRotation rotation, RailType trackType, bool withEmbankment)
		{
			// The new rail is given its type and rotation, then placed at the grid origin; the
			// caller moves it afterwards.
			Rail rail = Manager<AssetLibrary>.Current.Instantiate<Rail>(assetId, base.Parent);
			rail.SetType(trackType, withEmbankment);
			rail.Rotate(rotation, true);
			rail.Place(default(Xyz), true);
			return rail;
		}

		protected override RailType GetTrackType(Rail track)
		{
			return track.Type;
		}

		protected override bool GetWithEmbankment(Rail track)
		{
			return track.WithEmbankment;
		}

		protected override void OnReleasing(Rail track)
		{
			base.OnReleasing(track);
			// Clears DisallowSignals on release, so the flag does not stay on this instance once
			// it is released.
			track.DisallowSignals = false;
		}

		private class RailInfo
		{
			public Curve LofterCurve;

			public Xyz Size;
		}
	}
}
