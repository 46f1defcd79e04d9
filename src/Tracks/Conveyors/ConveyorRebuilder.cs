/*
 * Reshapes conveyors to fit their neighbours. Invalidate turns the set of connected sides into a
 * 4-bit key and looks up the type and relative rotation that key calls for. If either differs from
 * the current track, it replaces the track with a new one. CopyIsFlipped then flips the new
 * track's paths so their direction agrees with the old track or with adjacent conveyors.
 * OnInitialize fills both lookup tables and must run before any Invalidate call.
 */
using System.Collections.Generic;

namespace QuateRel.Tracks.Conveyors
{
	public class ConveyorRebuilder : TrackRebuilder<ConveyorRebuilder, Conveyor>
	{
		protected override void Invalidate(Conveyor track)
		{
			// Immutable tracks and StraightSlope, StraightShort and StraightExtraShort are never
			// replaced, and they fall through to the joint loop at the end.
			if (track.RebuildMode != RebuildMode.Immutable && IsRebuildable(track))
			{
				// A built track that shares its position with an unbuilt track waiting in the
				// invalidation queue is removed instead of rebuilt.
				if (IsDuplicate(track))
				{
					Remove(track);
					return;
				}
				var joints = track.Joints;
				// Bit n is set when joint n has a neighbour. For example, neighbours at the -z and
				// +z joints give 1|4 = 5, which maps to a Straight with no added rotation.
				var key = 0;
				var connectedTrack = GetConnectedTrack(track, joints[0]);
				var connectedTrack2 = GetConnectedTrack(track, joints[1]);
				var connectedTrack3 = GetConnectedTrack(track, joints[2]);
				var connectedTrack4 = GetConnectedTrack(track, joints[3]);
				if (connectedTrack != null)
				{
					key |= 1;
				}
				if (connectedTrack2 != null)
				{
					key |= 2;
				}
				if (connectedTrack3 != null)
				{
					key |= 4;
				}
				if (connectedTrack4 != null)
				{
					key |= 8;
				}
				var replaceInstruction = _replaceInstructions[key];
				// The instruction's rotation is added to the current rotation, so table entries
				// are relative to the track's present orientation.
				var rotation2 = track.Rotation.Add(replaceInstruction.Rotation);
				var type = replaceInstruction.Type;
				// When type and rotation are unchanged, the track already fits and nothing is
				// replaced.
				if (track.Rotation != rotation2 || track.Type != type)
				{
					var conveyor = LazyManager<ConveyorManager>.Current.Take(track.AssetId, rotation2, type, track.WithEmbankment);
					conveyor.BuildTime = track.BuildTime;
					conveyor.RebuildMode = track.RebuildMode;
					conveyor.RebuildIndex = track.RebuildIndex;
					conveyor.City = track.City;
					conveyor.Company = track.Company;
					// The new track is placed and built while the old one still exists, so
					// CopyIsFlipped can read the old track's connections before Remove.
					conveyor.Place(track.Position, true);
					Build(conveyor);
					CopyIsFlipped(conveyor, track, connectedTrack, connectedTrack2, connectedTrack3, connectedTrack4);
					Remove(track);
				}
				return;
			}
			foreach (var item in track.Joints)
			{
				GetConnectedTrack(track, item);
			}
		}

		protected override void OnInitialize()
		{
			// All 16 keys get an entry. No neighbours gives a Straight, one gives a Cap, two
			// opposite ones give a Straight, two adjacent ones give a TurnRight, three give a
			// TJunction and four give an XJunction.
			_replaceInstructions[0] = new(BuildingRotation.Rotate0, ConveyorType.Straight);
			_replaceInstructions[1] = new(BuildingRotation.Rotate0, ConveyorType.Cap);
			_replaceInstructions[2] = new(BuildingRotation.Rotate90, ConveyorType.Cap);
			_replaceInstructions[4] = new(BuildingRotation.Rotate180, ConveyorType.Cap);
			_replaceInstructions[8] = new(BuildingRotation.Rotate270, ConveyorType.Cap);
			_replaceInstructions[10] = new(BuildingRotation.Rotate90, ConveyorType.Straight);
			_replaceInstructions[5] = new(BuildingRotation.Rotate0, ConveyorType.Straight);
			_replaceInstructions[9] = new(BuildingRotation.Rotate0, ConveyorType.TurnRight);
			_replaceInstructions[3] = new(BuildingRotation.Rotate90, ConveyorType.TurnRight);
			_replaceInstructions[6] = new(BuildingRotation.Rotate180, ConveyorType.TurnRight);
			_replaceInstructions[12] = new(BuildingRotation.Rotate270, ConveyorType.TurnRight);
			_replaceInstructions[14] = new(BuildingRotation.Rotate0, ConveyorType.TJunction);
			_replaceInstructions[13] = new(BuildingRotation.Rotate90, ConveyorType.TJunction);
			_replaceInstructions[11] = new(BuildingRotation.Rotate180, ConveyorType.TJunction);
			_replaceInstructions[7] = new(BuildingRotation.Rotate270, ConveyorType.TJunction);
			_replaceInstructions[15] = new(BuildingRotation.Rotate0, ConveyorType.XJunction);
			InitializeConnectionConverter();
		}

		/// <summary>
		/// For each side i, subtracting a track's rotation modulo 4 gives that track's local joint
		/// index. For example, side 1 on a track with rotation value 3 gives (1 - 3 + 4) % 4 = 2.
		/// </summary>
		private void CopyIsFlipped(Conveyor newTrack, Conveyor oldTrack, Conveyor connectedTrack1, Conveyor connectedTrack2, Conveyor connectedTrack3, Conveyor connectedTrack4)
		{
			// The neighbours were gathered from the old track's joints, so they are indexed with
			// the old track's local index.
			Conveyor GetConveyorByIndex(int index) => index switch
			{
				0 => connectedTrack1,
				1 => connectedTrack2,
				2 => connectedTrack3,
				_ => connectedTrack4,
			};

			if (_connectionConverters.TryGetValue(newTrack.Type, out var array))
			{
				// Records the paths already flipped, so a path reached from both of its ends is
				// toggled only once.
				var pooledHashSet = PooledHashSet<TrackPath>.Take();
				for (var i = 0; i < 4; i++)
				{
					var num = (i - (int)newTrack.Rotation + 4) % 4;
					if (!array[num].HasValue)
					{
						continue;
					}
					var num2 = (i - (int)oldTrack.Rotation + 4) % 4;
					var connection = newTrack.GetConnection(array[num].Value);
					if (_connectionConverters.TryGetValue(oldTrack.Type, out var array2) && array2[num2].HasValue)
					{
						var connection2 = oldTrack.GetConnection(array2[num2].Value);
						// Where the old track had a connection on this side, the new path takes
						// the old path's start/end orientation there.
						if (connection.IsStart != connection2.IsStart && pooledHashSet.Add(connection.Path))
						{
							connection.Path.IsFlipped = !connection.Path.IsFlipped;
						}
					}
					else if (GetConveyorByIndex(num2) is var conveyor && conveyor != null && _connectionConverters.TryGetValue(conveyor.Type, out var array3))
					{
						// Using +6 instead of +4 shifts two more sides, picking the neighbour's
						// joint opposite side i, which is the joint facing this track.
						var num3 = (i - (int)conveyor.Rotation + 6) % 4;
						if (array3[num3].HasValue)
						{
							var connection3 = conveyor.GetConnection(array3[num3].Value);
							// Facing ends must pair a start with an end, so equal IsStart values
							// mean the new path runs the wrong way.
							if (connection.IsStart == connection3.IsStart && pooledHashSet.Add(connection.Path))
							{
								connection.Path.IsFlipped = !connection.Path.IsFlipped;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Each array maps a local joint index to a connection index, matching ConveyorManager's
		/// joint tables. StraightShort and StraightExtraShort have no entry, so CopyIsFlipped skips
		/// them.
		/// </summary>
		private void InitializeConnectionConverter()
		{
			SetConnectionConverter(ConveyorType.Cap, 0, null, 1, null);
			SetConnectionConverter(ConveyorType.Straight, 0, null, 1, null);
			SetConnectionConverter(ConveyorType.StraightSlope, 0, null, 1, null);
			SetConnectionConverter(ConveyorType.TurnRight, 0, null, null, 1);
			SetConnectionConverter(ConveyorType.TJunction, null, 0, 2, 4);
			SetConnectionConverter(ConveyorType.XJunction, 0, 2, 4, 6);
		}

		private bool IsDuplicate(Conveyor track)
		{
			if (track.IsBuilt)
			{
				for (var i = 0; i < _tracksToInvalidate.Count; i++)
				{
					var conveyor = _tracksToInvalidate[i];
					if (conveyor.Position == track.Position && !conveyor.IsBuilt)
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool IsRebuildable(Conveyor conveyor)
		{
			return conveyor.Type == ConveyorType.Cap || conveyor.Type == ConveyorType.Straight || conveyor.Type == ConveyorType.TurnRight || conveyor.Type == ConveyorType.TJunction || conveyor.Type == ConveyorType.XJunction;
		}

		private void SetConnectionConverter(ConveyorType conveyorType, int? value1, int? value2, int? value3, int? value4)
		{
			_connectionConverters[conveyorType] = new int?[]
			{
				value1,
				value2,
				value3,
				value4
			};
		}

		private readonly Dictionary<ConveyorType, int?[]> _connectionConverters = new();
		/// <summary>
		/// Indexed by the 4-bit neighbour key.
		/// </summary>
		private readonly ReplaceInstruction[] _replaceInstructions = new ReplaceInstruction[16];

		private struct ReplaceInstruction
		{
			public BuildingRotation Rotation;
			public ConveyorType Type;

			public ReplaceInstruction(BuildingRotation rotation, ConveyorType type)
			{
				Rotation = rotation;
				Type = type;
			}
		}
	}
}
