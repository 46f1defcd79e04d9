/*
 * Grows a city's road network one straight piece at a time. With no roads yet, it seeds the first
 * piece on the buildable grid-line cell nearest the city centre. Otherwise it picks an open joint
 * from the city's roads and rejects it if it already connects, runs beside another road or reaches
 * past the city radius. It then extends the joint with a flat piece or, on a one-step height
 * change, with a slope followed by a flat piece. TryBuildRoad abandons the new pieces if any
 * existing road they displace cannot be removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;

namespace QuateRel.Cities
{
	public class CityRoadSpawner : LazyManager<CityRoadSpawner>
	{
		/// <summary>
		/// Set in OnInitialize, and every placement below depends on it having been set.
		/// </summary>
		private int _roadAssetId;
		/// <summary>
		/// Reusable buffer for the overlap query in IsParallelToOtherRoad. The query fills at most
		/// 1024 hits.
		/// </summary>
		private readonly Collider[] _colliders = new Collider[1024];

		/// <summary>
		/// Repeats the single attempt up to attempts times. On success attempt holds the winning
		/// try, and after all tries fail it holds attempts + 1.
		/// </summary>
		public bool SpawnRoad(City city, CityRoadCollection cityRoads, QuickRandom random, int attempts, out int attempt)
		{
			for (attempt = 1; attempt <= attempts; attempt++)
			{
				if (SpawnRoad(city, cityRoads, random))
					return true;
			}
			return false;
		}
		public bool SpawnRoad(City city, CityRoadCollection cityRoads, QuickRandom random)
		{
			if (cityRoads.Count == 0)
			{
				using (var positions = PooledList<Xz>.Take())
				{
					var roadAsset = RoadManager.Current.GetAsset(_roadAssetId, BuildingRotation.Rotate0, RoadType.Straight);
					var roadAsset2 = RoadManager.Current.GetAsset(_roadAssetId, BuildingRotation.Rotate90, RoadType.Straight);
					// Scans a square reaching the larger grid dimension out from the centre on
					// both axes, so a grid size of 4 scans 9 by 9 cells. It keeps only the cells
					// on a grid line.
					var num = Mathf.Max(City.GridSize.X, City.GridSize.Z);
					for (int i = -num; i <= num; i++)
					{
						for (int j = -num; j <= num; j++)
						{
							var xz = city.Position + new Xz(i, j);
							if (city.IsOnGridX(xz.X) || city.IsOnGridZ(xz.Z))
								positions.Add(xz);
						}
					}

					// The comparer is a shared static, so Target must be set just before sorting.
					// Cells then come nearest first.
					XzDistanceComparer.Default.Target = city.Position;
					positions.Sort(XzDistanceComparer.Default);
					for (int i = 0; i < positions.Count; i++)
					{
						var xz = positions[i];
						// Cells on an X grid line get the unrotated piece, and all other cells get
						// the piece turned 90 degrees.
						var roadAsset3 = city.IsOnGridX(xz.X) ? roadAsset : roadAsset2;
						var size = roadAsset3.Size.WithY(0) / 2;
						// The cell is treated as the piece's centre, so the placement corner is
						// shifted back by half the horizontal size. The height is the terrain plus
						// one.
						var xz2 = new Xz(xz.X - size.X, xz.Z - size.Z);
						var xyz = new Xyz(xz2.X, Manager<WorldManager>.Current.GetHeight(xz2) + 1, xz2.Z);
						// Only the first buildable cell is tried, and its build result is returned
						// without falling back to farther cells.
						if (CanBuildHelper.CanBuildCityBuilding(xyz, roadAsset3.Size, city.Region))
							return RoadRebuilder.Current.TryBuildImmediately(Take(city, roadAsset3, xyz));
					}
				}
			}
			else
			{
				var trackJoint = cityRoads.GetTrackJoint(random);
				if (trackJoint == null)
					return false;

				// A connected joint adopts the neighbouring road into this city if that road has
				// none, but it still counts as no new road.
				if (trackJoint.IsConnected)
				{
					var road = TrackJointManager.Current.GetConnectedTrack<Road>(trackJoint, trackJoint.Track.Position, null);
					if ((road != null) && (road.City == null))
						road.City = city;
					return false;
				}

				if (IsParallelToOtherRoad(city, trackJoint))
					return false;

				var roadAsset = RoadManager.Current.GetAsset(_roadAssetId, GetRotation(trackJoint), RoadType.Straight);
				var roadAsset2 = roadAsset.Joints[0];
				// This is where the straight piece must sit so its first joint meets the open
				// joint.
				var otherTrackPosition = trackJoint.GetOtherTrackPosition(roadAsset2);

				// Measured horizontally from the city position.
				if (Xz.Distance(city.Position, (Xz)otherTrackPosition) > city.MaxRadius)
					return false;

				// 0 means the ground suits a flat piece, a magnitude of 1 calls for a slope, and
				// anything larger gives up.
				var flattenValue = GetFlattenValue(roadAsset, otherTrackPosition);
				if (flattenValue == 0)
				{
					if (!CanBuildHelper.CanBuildCityRoad(otherTrackPosition, roadAsset.Size, city.Region))
						return false;

					using (var roadsToBuild = PooledList<Road>.Take())
					{
						roadsToBuild.Add(Take(city, roadAsset, otherTrackPosition));
						return TryBuildRoad(roadsToBuild);
					}
				}
				else if (Mathf.Abs(flattenValue) < 2)
				{
					// A positive value means the ground under the new piece is higher. Otherwise
					// the slope is turned 180 degrees, and its inner and outer joints swap.
					var flag = flattenValue > 0;
					var rotation = GetRotation(trackJoint);
					if (!flag)
					{
						rotation = rotation.Add(BuildingRotation.Rotate180);
					}

					var roadAsset2nd = RoadManager.Current.GetAsset(_roadAssetId, rotation, RoadType.StraightSlopeInOut, withSurroundings: true);

					var innerJoint = roadAsset2nd.Joints[flag ? 0 : 1];
					var outerJoint = roadAsset2nd.Joints[flag ? 1 : 0];
					// The slope attaches to the open joint, and the flat piece attaches to the
					// slope's far joint. Both must be buildable before either is taken.
					var other = trackJoint.GetOtherTrackPosition(innerJoint);
					var other2 = outerJoint.GetOtherTrackPosition(other, roadAsset2);
					if (!CanBuildHelper.CanBuildCityRoad(other, roadAsset2nd.Size, city.Region) || !CanBuildHelper.CanBuildCityRoad(other2, roadAsset.Size, city.Region))
						return false;

					using (var roadsToBuild = PooledList<Road>.Take())
					{
						roadsToBuild.Add(Take(city, roadAsset2nd, other));
						roadsToBuild.Add(Take(city, roadAsset, other2));
						return TryBuildRoad(roadsToBuild);
					}
				}
			}

			return false;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_roadAssetId = Manager<AssetLibrary>.Current.GetAssetId("base/regular.road");
		}

		/// <summary>
		/// Over the piece's cells, takes the largest height difference (terrain plus one minus the
		/// piece height), with the first of equal magnitudes winning. It returns 0 when that
		/// difference is at most 1 and no more cells differ than match. Offsets 0, 0, 0, 1 give 1
		/// with a tally of -2, so the result is 0. Offsets 1, 1, 1, 0 give a tally of 2, so the
		/// result is 1.
		/// </summary>
		private int GetFlattenValue(Road roadAsset, Xyz position)
		{
			var num = 0;
			var num2 = 0;
			using (var positions = roadAsset.TakeXzPositions((Xz)position))
			{
				foreach (var xz in positions)
				{
					var num3 = Manager<WorldManager>.Current.GetHeight(xz) + 1 - position.Y;
					if (Mathf.Abs(num3) > Mathf.Abs(num))
						num = num3;
					num2 += (num3 != 0) ? 1 : -1;
				}
			}

			if ((Mathf.Abs(num) <= 1) && (num2 <= 0))
				return 0;

			return num;
		}

		/// <summary>
		/// Maps the joint's rounded horizontal direction to a rotation: +Z gives 0, +X gives 90, -Z
		/// gives 180 and -X gives 270. A diagonal or vertical direction throws.
		/// </summary>
		private BuildingRotation GetRotation(TrackJoint jointToConnect)
		{
			var xz = (Xz)Xyz.Round(jointToConnect.Direction);
			if (xz == new Xz(0, 1))
				return BuildingRotation.Rotate0;
			if (xz == new Xz(1, 0))
				return BuildingRotation.Rotate90;
			if (xz == new Xz(0, -1))
				return BuildingRotation.Rotate180;
			if (xz == new Xz(-1, 0))
				return BuildingRotation.Rotate270;
			throw new ArgumentOutOfRangeException();
		}

		/// <summary>
		/// Only non-connectable joints are tested. It queries a box ahead of the joint, about a
		/// grid cell long and two wide with a margin trimmed off. It reports true if a built road
		/// there has a connectable joint that IsOpposite reports against this one, offset sideways
		/// by more than 0.01.
		/// </summary>
		private bool IsParallelToOtherRoad(City city, TrackJoint joint)
		{
			if (!joint.Connectable)
			{
				var halfExtents = new Vector3((float)City.GridSize.X, 6f, (float)City.GridSize.Z);

				var forward = joint.Direction.Round().WithY(0f, true).normalized;

				var forwardHalfExtents = Vector3.Dot(halfExtents, forward);

				var up = Vector3.up;
				var upHalfExtents = Vector3.Dot(halfExtents, up);

				var right = Vector3.Cross(up, forward);
				var rightHalfExtents = Vector3.Dot(halfExtents, right);

				forwardHalfExtents -= 3f * Mathf.Sign(forwardHalfExtents);
				rightHalfExtents *= 2f;
				rightHalfExtents -= 3f * Mathf.Sign(rightHalfExtents);

				// Snaps the joint position to half units, then moves half the box length forward
				// so the box lies ahead of the joint.
				var position = (joint.Position * 2f).Round() / 2f + forward * Mathf.Abs(forwardHalfExtents / 2f);

				halfExtents = forward * forwardHalfExtents + up * upHalfExtents + right * rightHalfExtents - new Vector3(1f, 0f, 1f);

				var num = Physics.OverlapBoxNonAlloc(position, halfExtents / 2f, _colliders);
				for (int i = 0; i < num; i++)
				{
					var roadComponent = _colliders[i].GetComponent<Road>();
					if ((roadComponent != null) && roadComponent.IsBuilt)
					{
						foreach (var joint2 in roadComponent.Joints)
						{
							if (joint2.Connectable && joint2.IsOpposite(joint) &&
								(Mathf.Abs(Vector3.Dot(joint2.Position - joint.Position, right)) > 0.01f))
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Takes a road of the same asset, rotation, type and embankment from the manager, assigns
		/// the city and places it. Building happens separately.
		/// </summary>
		private Road Take(City city, Road roadAsset, Xyz position)
		{
			var road = RoadManager.Current.Take(roadAsset.AssetId, roadAsset.Rotation, roadAsset.Type, roadAsset.WithEmbankment);
			road.City = city;
			road.Place(position);

			return road;
		}

		/// <summary>
		/// Asks the rebuilder which existing roads the new pieces would replace. If any of them
		/// cannot be removed, the new pieces are removed and nothing changes. Otherwise the old
		/// roads go first, then each new piece flattens its ground and is built.
		/// </summary>
		private bool TryBuildRoad(List<Road> tracksToBuild)
		{
			using (var roadsToRebuild = PooledList<Road>.Take())
			{
				RoadRebuilder.Current.Rebuild(tracksToBuild, roadsToRebuild);

				foreach (var road in roadsToRebuild)
				{
					if (!road.CanBeRemovedSafe)
					{
						foreach (var tracksToBuilds in tracksToBuild)
							tracksToBuilds.Remove();
						return false;
					}
				}

				foreach (var road in roadsToRebuild)
				{
					road.Remove();
				}

				foreach (var road in tracksToBuild)
				{
					FlattenHelper.Flatten(road.Position, road.Size);
					road.Build(road.Position);
				}
			}

			return true;
		}

		/// <summary>
		/// Orders cells by squared distance to Target. Ties compare equal, and List.Sort is
		/// unstable, so their relative order is not fixed.
		/// </summary>
		private class XzDistanceComparer : IComparer<Xz>
		{
			public static XzDistanceComparer Default { get; } = new XzDistanceComparer();

			public Xz Target { get; set; }

			public int Compare(Xz x, Xz y) => Comparer<int>.Default.Compare(Xz.SquaredDistance(x, Target), Xz.SquaredDistance(y, Target));
		}
	}
}
