/*
 * Keeps a per-type table of conveyor geometry and tracks which conveyors exist, with junction
 * conveyors also listed on their own. OnInitialize fills the table once for each type, and the
 * Get* accessors read from it. A ConveyorType that was never added there makes them throw
 * KeyNotFoundException. The overrides let the TrackManager base create and classify conveyors, and
 * OnReleasing clears a conveyor's flip state. RegisterConveyor and UnregisterConveyor must be
 * called in pairs, and a repeated call in either direction throws.
 */
using System;
using System.Collections.Generic;

namespace QuateRel.Tracks.Conveyors
{
	public class ConveyorManager : TrackManager<ConveyorManager, Conveyor, ConveyorType>
	{
		public TrackJointInfo[] GetJoints(ConveyorType conveyorType) => _info[conveyorType].Joints;

		public ImmutableList<Conveyor> GetJunctions() => _junctions.ToImmutableList();

		public Curve GetLofterCurve(ConveyorType conveyorType) => _info[conveyorType].LofterCurve;

		public Curve[] GetPathCurves(ConveyorType conveyorType) => _info[conveyorType].PathCurves;

		public bool GetResetDirectionY(ConveyorType conveyorType) => _info[conveyorType].ResetDirectionY;

		public Xyz GetSize(ConveyorType conveyorType) => _info[conveyorType].Size;

		public void RegisterConveyor(Conveyor conveyor)
		{
			// The junction list is only touched after the main list has accepted the conveyor, so
			// a conveyor rejected as a duplicate never reaches _junctions.
			if (!_conveyors.Add(conveyor))
			{
				throw new InvalidOperationException("Can't register conveyor twice.");
			}
			// IsJunction must report the same value here and in UnregisterConveyor, or _junctions
			// falls out of step with _conveyors.
			if (conveyor.IsJunction && !_junctions.Add(conveyor))
			{
				throw new InvalidOperationException("Can't register conveyor junction twice.");
			}
		}

		public void UnregisterConveyor(Conveyor conveyor)
		{
			if (!_conveyors.QuickRemove(conveyor))
			{
				throw new InvalidOperationException("Can't unregister conveyor twice.");
			}
			if (conveyor.IsJunction && !_junctions.QuickRemove(conveyor))
			{
				throw new InvalidOperationException("Can't unregister conveyor junction twice.");
			}
		}

		/// <summary>
		/// Sets the type first, which supplies mesh, curves and size, then the rotation, then a
		/// placement at the default position. Callers that need a real position call Place again.
		/// </summary>
		protected override Conveyor GetAssetInternal(int assetId, BuildingRotation rotation, ConveyorType trackType, bool withEmbankment)
		{
			var conveyor = Manager<AssetLibrary>.Current.Instantiate<Conveyor>(assetId, Parent);
			conveyor.SetType(trackType, withEmbankment);
			conveyor.Rotate(rotation, true);
			conveyor.Place(default, true);
			return conveyor;
		}

		protected override ConveyorType GetTrackType(Conveyor track) => track.Type;

		protected override bool GetWithEmbankment(Conveyor track) => track.WithEmbankment;

		/// <summary>
		/// Every joint array lists its sides in the same order: -z, -x, +z, +x. ConveyorRebuilder
		/// relies on this order for its 4-bit neighbour key. A connectionIndex ties a joint to a
		/// path end, and joints without one carry no path end.
		/// </summary>
		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Straight runs from the -z joint (connection 0) to the +z joint (connection 1), and
			// its side joints have no connection index.
			_info.Add(ConveyorType.Straight, new()
			{
				Size = new(1, 1, 1),
				LofterCurve = R.Curves.Conveyors.Straight,
				PathCurves = new Curve[] { R.Curves.Conveyors.Straight },
				Joints = new TrackJointInfo[]
				{
					new(localPosition: new(0, 0, -0.5f), direction: new(0, 0, -1), connectionIndex: 0),
					new(localPosition: new(-0.5f, 0, 0), direction: new(-1, 0, 0)),
					new(localPosition: new(0, 0, 0.5f), direction: new(0, 0, 1), connectionIndex: 1),
					new(localPosition: new(0.5f, 0, 0), direction: new(1, 0, 0))
				}
			});
			_info.Add(ConveyorType.StraightShort, new()
			{
				Size = new(1, 1, 1),
				LofterCurve = R.Curves.Conveyors.StraightShort,
				PathCurves = new Curve[] { R.Curves.Conveyors.StraightShort },
				Joints = new TrackJointInfo[]
				{
					new(localPosition: new(0, 0, -0.5f), direction: new(0, 0, -1), connectionIndex: 0)
				}
			});
			_info.Add(ConveyorType.StraightExtraShort, new()
			{
				Size = new(1, 1, 1),
				LofterCurve = R.Curves.Conveyors.StraightExtraShort,
				PathCurves = new Curve[] { R.Curves.Conveyors.StraightExtraShort },
				Joints = new TrackJointInfo[]
				{
					new(localPosition: new(0, 0, -0.5f), direction: new(0, 0, -1), connectionIndex: 0)
				}
			});
			// The slope is two cells tall, and its exit joint sits one unit higher at +z.
			// ResetDirectionY is set only for this type.
			_info.Add(ConveyorType.StraightSlope, new()
			{
				Size = new(1, 2, 1),
				LofterCurve = R.Curves.Conveyors.StraightSlope,
				PathCurves = new Curve[] { R.Curves.Conveyors.StraightSlope },
				Joints = new TrackJointInfo[]
				{
					new(localPosition: new(0, 0, -0.5f), direction: new(0, 0, -1), connectionIndex: 0),
					new(localPosition: new(0, 1, 0.5f), direction: new(0, 0, 1), connectionIndex: 1)
				},
				ResetDirectionY = true
			});
			// TurnRight links the -z joint (connection 0) to the +x joint (connection 1).
			_info.Add(ConveyorType.TurnRight, new()
			{
				Size = new(1, 1, 1),
				LofterCurve = R.Curves.Conveyors.TurnRight,
				PathCurves = new Curve[] { R.Curves.Conveyors.TurnRight },
				Joints = new TrackJointInfo[]
				{
					new(localPosition: new(0, 0, -0.5f), direction: new(0, 0, -1), connectionIndex: 0),
					new(localPosition: new(-0.5f, 0, 0), direction: new(-1, 0, 0)),
					new(localPosition: new(0, 0, 0.5f), direction: new(0, 0, 1)),
					new(localPosition: new(0.5f, 0, 0), direction: new(1, 0, 0), connectionIndex: 1)
				}
			});
			// Junctions and Cap have no lofter curve, so ConveyorSharedData looks their meshes up
			// in its prebuilt dictionaries. The T has three paths, with connection indices 0, 2
			// and 4 on the -x, +z and +x joints, and leaves the -z joint unconnected.
			_info.Add(ConveyorType.TJunction, new()
			{
				Size = new(1, 1, 1),
				LofterCurve = null,
				PathCurves = new Curve[] { R.Curves.Conveyors.TJunction1, R.Curves.Conveyors.TJunction2, R.Curves.Conveyors.TJunction3 },
				Joints = new TrackJointInfo[]
				{
					new(localPosition: new(0, 0, -0.5f), direction: new(0, 0, -1), null),
					new(localPosition: new(-0.5f, 0, 0), direction: new(-1, 0, 0), connectionIndex: 0),
					new(localPosition: new(0, 0, 0.5f), direction: new(0, 0, 1), connectionIndex: 2),
					new(localPosition: new(0.5f, 0, 0), direction: new(1, 0, 0), connectionIndex: 4)
				}
			});
			// Four paths, with connection indices stepping by two per side.
			_info.Add(ConveyorType.XJunction, new()
			{
				Size = new(1, 1, 1),
				LofterCurve = null,
				PathCurves = new Curve[] { R.Curves.Conveyors.XJunction1, R.Curves.Conveyors.XJunction2, R.Curves.Conveyors.XJunction3, R.Curves.Conveyors.XJunction4 },
				Joints = new TrackJointInfo[]
				{
					new(localPosition: new(0, 0, -0.5f), direction: new(0, 0, -1), connectionIndex: 0),
					new(localPosition: new(-0.5f, 0, 0), direction: new(-1, 0, 0), connectionIndex: 2),
					new(localPosition: new(0, 0, 0.5f), direction: new(0, 0, 1), connectionIndex: 4),
					new(localPosition: new(0.5f, 0, 0), direction: new(1, 0, 0), connectionIndex: 6)
				}
			});
			// The +z joint has no connection index but is marked connectable.
			_info.Add(ConveyorType.Cap, new()
			{
				Size = new(1, 1, 1),
				LofterCurve = null,
				PathCurves = new Curve[] { R.Curves.Conveyors.StraightCap },
				Joints = new TrackJointInfo[]
				{
					new(localPosition: new(0, 0, -0.5f), direction: new(0, 0, -1), connectionIndex: 0),
					new(localPosition: new(-0.5f, 0, 0), direction: new(-1, 0, 0)),
					new(localPosition: new(0, 0, 0.5f), direction: new(0, 0, 1), connectable: true),
					new(localPosition: new(0.5f, 0, 0), direction: new(1, 0, 0))
				}
			});
		}

		/// <summary>
		/// Runs after the base release, so a conveyor taken again later does not keep its previous
		/// flip state.
		/// </summary>
		protected override void OnReleasing(Conveyor track)
		{
			base.OnReleasing(track);
			track.SetIsFlipped(false);
		}

		private readonly UniqueList<Conveyor> _conveyors = new();
		private readonly Dictionary<ConveyorType, ConveyorInfo> _info = new();
		private readonly UniqueList<Conveyor> _junctions = new();

		/// <summary>
		/// Instances are shared, so GetJoints and GetPathCurves return the same array objects to
		/// every caller of a type.
		/// </summary>
		private class ConveyorInfo
		{
			public TrackJointInfo[] Joints;
			public Curve LofterCurve;
			public Curve[] PathCurves;
			public bool ResetDirectionY;
			public Xyz Size;
		}
	}
}
